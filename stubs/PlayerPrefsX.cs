// Stand-in for PlayerPrefsX, a community helper that keeps arrays and vectors in PlayerPrefs.
// Each value is one PlayerPrefs string: the items joined by a separator.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	const char sep = '\u001f';

	public static void SetIntArray(string key, int[] array) => PlayerPrefs.SetString(key, string.Join(sep, array));
	public static int[] GetIntArray(string key) => Split(key).Select(int.Parse).ToArray();
	public static void SetStringArray(string key, string[] array) => PlayerPrefs.SetString(key, array.Length + ":" + string.Join(sep, array));
	public static string[] GetStringArray(string key)
	{
		var s = PlayerPrefs.GetString(key);
		int colon = s.IndexOf(':');
		return colon < 1 || s.Substring(0, colon) == "0" ? new string[0] : s.Substring(colon + 1).Split(sep);
	}
	public static void SetVector3(string key, Vector3 v) => SetFloats(key, v.x, v.y, v.z);
	public static Vector3 GetVector3(string key)
	{
		var f = Split(key).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return f.Length == 3 ? new Vector3(f[0], f[1], f[2]) : Vector3.zero;
	}

	static void SetFloats(string key, params float[] f) =>
		PlayerPrefs.SetString(key, string.Join(sep, f.Select(x => x.ToString("R", System.Globalization.CultureInfo.InvariantCulture))));
	static string[] Split(string key)
	{
		var s = PlayerPrefs.GetString(key);
		return s == "" ? new string[0] : s.Split(sep);
	}
}
