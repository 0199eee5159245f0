using UnityEngine;

[System.Serializable]
public class PlaySFX : MonoBehaviour {
	/// <summary>
	/// Plays the clip named snd from the "SFX" resources (Control's Awake loads them) at the
	/// position of where. A name with no clip plays nothing.
	/// </summary>
	public static void Play(Transform where, string snd){
		var clip = Resources.Load("SFX/"+snd) as AudioClip;
		if(clip)AudioSource.PlayClipAtPoint(clip, where.position);
	}
}
