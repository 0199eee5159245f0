/*
 * Holds thirteen music clips and puts one on M.musey when M.mwish differs from M.MusicState, then
 * restarts looping playback.
 */
using UnityEngine;

[System.Serializable]
public class MusPlayScript : MonoBehaviour {
	
	public AudioClip mus1;
	public AudioClip mus2;
	public AudioClip mus3;
	public AudioClip mus4;
	public AudioClip mus5;
	public AudioClip mus6;
	public AudioClip mus7;
	public AudioClip mus8;
	public AudioClip mus9;
	public AudioClip mus10;
	public AudioClip mus11;
	public AudioClip mus12;
	public AudioClip mus13;
	
	void Update(){
		// The clip is switched only when the requested track changes. MusicState is updated first, so
		// this runs once per request.
		if(M.mwish != M.MusicState){
			
			M.MusicState = M.mwish;
			// Stops playback first so that the clip swap and Play restart the track from its
			// beginning.
			M.musey.Stop();

			// Values 1 to 13 select mus1 to mus13. Any other value keeps the previous clip, which
			// then plays again from the start.
			if(M.mwish == 1)M.musey.audio.clip = mus1;
			if(M.mwish == 2)M.musey.audio.clip = mus2;
			if(M.mwish == 3)M.musey.audio.clip = mus3;
			if(M.mwish == 4)M.musey.audio.clip = mus4;
			if(M.mwish == 5)M.musey.audio.clip = mus5;
			if(M.mwish == 6)M.musey.audio.clip = mus6;
			if(M.mwish == 7)M.musey.audio.clip = mus7;
			if(M.mwish == 8)M.musey.audio.clip = mus8;
			if(M.mwish == 9)M.musey.audio.clip = mus9;
			if(M.mwish == 10)M.musey.audio.clip = mus10;
			if(M.mwish == 11)M.musey.audio.clip = mus11;
			if(M.mwish == 12)M.musey.audio.clip = mus12;
			if(M.mwish == 13)M.musey.audio.clip = mus13;
			
			M.musey.loop = true;
			M.musey.Play();
			
		}
	}
	
	public void Awake () {

	}
}
