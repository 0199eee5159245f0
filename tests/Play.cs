// Helpers for the tests: build scenes with the start's builders, hold buttons, step frames.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Play()
	{
		PlayerPrefs.path = prefs;
		Scenes.Register();
		Input.buttons.Clear();
		Input.keys.Clear();
		Input.mouse = false;
		Input.touches = new Touch[0];
		Application.platform = RuntimePlatform.LinuxPlayer;
		UnityEngine.Random.seed = 1;
	}

	public void Dispose()
	{
		foreach (var f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(prefs) + "*")) File.Delete(f);
	}

	/// <summary>Builds a level scene with the start's builder, then the test's own objects.</summary>
	protected static void Level(string name, Action extra = null)
	{
		Engine.Register(name, () => { Scenes.Level(name); extra?.Invoke(); });
		Engine.Start(name);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Step(1 / 60f);
	}

	protected static void Hold(string button, int frames)
	{
		Input.buttons.Add(button);
		Frames(frames);
		Input.buttons.Remove(button);
	}

	protected static GameObject Box(string name, Vector3 at, Vector3 size)
	{
		var go = new GameObject(name);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}
}
