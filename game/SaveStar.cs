/*
 * Saves the game with a sound when the player comes within 1.5 units, then spins with a decaying
 * speed. t1 acts as a cooldown.
 */
using UnityEngine;
[System.Serializable]
public class SaveStar : MonoBehaviour {
	public float t1;
	public float rot;

	public virtual void Update () {
		if(!(t1>0))if(!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y))>=1.5f))
		{
			// t1 only drains at 10 per second while the player is farther than 1.5 units. Another
			// save therefore needs the player away for 1.5 seconds first.
			t1=15;
			rot=30;
			PlaySFX.Play(M.player,"coin1");
			M.Save();
		}
		if(!(t1<=0))if(!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y))<=1.5f))t1-=10*Time.deltaTime;
		// rot decays by 30 per second from 30 to a floor of 3, giving a spin of 60*rot degrees per
		// second.
		if(!(rot<=3))
		{
			rot-=Time.deltaTime*30;
			transform.Rotate(0,0,60*rot*Time.deltaTime);
		}
		if(!(rot>=3))rot=3;
	}
	virtual public void Main () {
		t1=10;
		rot=3;
	}

}
