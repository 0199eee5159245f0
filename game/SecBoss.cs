/*
 * Runs a boss fight from one Update: a one-time trigger, a rightward advance with a contact zone,
 * damage from explosions, a defeat countdown, an attack state machine and a constant squash. cmov
 * picks the attack, ai1 and ai2 time it, wtim holds both the post-hit pause and the defeat
 * countdown, and t1 paces effects. Awake must run first to cache the named scene parts.
 */
using UnityEngine;

[System.Serializable]
public class SecBoss : MonoBehaviour {
	public Transform shot1;
	public Transform shot2;
	public Vector3 size;
	public float bf;
	public float bfd;
	public Transform kitty;
	public Transform mouth;
	public Transform eye;
	public Transform hand;
	public float ai1;
	public float ai2;
	public float cmov;
	public float wtim;
	public float t1;

public void Awake () {
	// Base scale that the squash at the end of Update offsets from.
	size = transform.localScale;
	kitty = GameObject.Find("kitty").transform;
	mouth = GameObject.Find("Mouth").transform;
	eye = GameObject.Find("Eye").transform;
	hand = GameObject.Find("Hand").transform;
	mouth.renderer.enabled = false;
	eye.renderer.enabled = false;
}


public void Update () {
	// Sets boss4 to 1, so this fires once; the fight block below needs boss4 to equal 2.
	if (M.player.position.x > 250 && M.GetVal("boss4") <= 0 && Time.timeSinceLevelLoad > 0.5f){
		M.customcam = 2;
		M.SetVal("boss4",1);
		M.diag = 130;
		M.dtimer = 90;
		M.BossHp = 5;
	}
	
	if (M.GetVal("boss4") == 2){
	
		M.shake = 3;

		if (M.BossHp > 0){
			kitty.position = Vector3.Lerp(kitty.position,new Vector3(M.player.position.x,M.player.position.y + 5.6f,kitty.position.z),0.6f * Time.deltaTime);
		}else{
			kitty.position = Vector3.Lerp(kitty.position,new Vector3(M.player.position.x,M.player.position.y + 2.8f,kitty.position.z),0.8f * Time.deltaTime);
		}
		
		// Both are hidden each frame; the active attack state re-enables its part further down in
		// the same frame.
		eye.renderer.enabled = false;
		mouth.renderer.enabled = false;
		
	
		if (M.BossHp > 0) transform.position = new Vector3(transform.position.x + 2 * Time.deltaTime, transform.position.y, transform.position.z);
		
		if (M.BossHp > 0) if (M.player.position.x > transform.position.x) if (M.player.position.x <= transform.position.x + 12.7f) M.hurt = 1;
		
		// Keeps the player within 34 units right of the boss.
		if (M.player.position.x > transform.position.x + 34) M.player.position = new Vector3(transform.position.x + 34, M.player.position.y, M.player.position.z);
	
	
		//hurt
		if (wtim > 0) wtim -= Time.deltaTime * 5;
		// An explosion right of x + 15.4 costs one hit point, then wtim = 7 blocks further hits
		// for about 1.4 s as it decays at 5 per second.
		if (M.explode >= 1) if (wtim <= 0) if (M.epos.x > transform.position.x + 16.2f - 0.8f) {
			M.BossHp -= 1;
			wtim = 7;
		}
		
		t1 += 10 * Time.deltaTime;
		
		// Fires about every 0.1 s; the inner check limits effects to the post-hit window, not the
		// defeat countdown.
		if (wtim > 0) if (t1 > 1) {
			t1 = 0;
			if (wtim > 0) if (wtim < 10) {
				PlaySFX.Play(M.player, "ouch1");
				M.Effect("whack1",new Vector3(transform.position.x + 10 + Random.Range(-5,5),transform.position.y + Random.Range(-5,5),transform.position.z),0);
				M.Effect("poofbig",new Vector3(transform.position.x + 10 + Random.Range(-5,5),transform.position.y + Random.Range(-5,5),transform.position.z),0);
			}
		}
		
		//botch
		if (M.BossHp <= 0){
			// Runs once: wtim is 7 or less after the last hit, and 192 stays above 10 until the
			// level loads.
			if (wtim < 10){
				wtim = 192;
				hand.position = new Vector3(-100, hand.position.y, hand.position.z);
			}
			eye.renderer.enabled = false;
			mouth.renderer.enabled = false;
			ai1 = 0;
			// cmov 8 matches no attack state.
			cmov = 8;
			
			transform.renderer.enabled = true;
			
			// Counting down at 5 per second from 192: flicker below 180, hidden below 160, lines
			// shown at 150-152 and 130-132, and below 108, about 16.8 s in, the level changes.
			if (wtim > 10) if (wtim < 180) if (t1 > 0.4f) transform.renderer.enabled = false;
			
			if (wtim > 10) if (wtim < 152) kitty.Rotate(0,0,100 * Time.deltaTime);
			
			if (wtim > 10) if (wtim < 160) transform.renderer.enabled = false;
			
			if (wtim > 150) if (wtim < 152) {
				M.bgtimer = 120;
				M.dtext = "Kittey:\nYey!! You did it!! Congrats!";
				M.Animate(kitty.gameObject,0.3f,0.3f,"jumping");
			}
			
			if (wtim > 130) if (wtim < 132) {
				M.bgtimer = 120;
				M.dtext = "Kittey:\nUm. Could you... pop my bubble please, Herbman? Thunks!!";
			}
			
			if (wtim > 10) if (wtim < 108){
				M.PlayMusic(10);
				Application.LoadLevel("end2");
			}
		}
		
		if (cmov == 0){
			ai1 += Time.deltaTime * 10;
			// After 4.1 s, rounding a float in 0.6 to 5 picks attack 1 to 5.
			if (ai1 > 41) {
				ai1 = 0;
				cmov = Mathf.RoundToInt(Random.Range(0.6f,5f));
				ai2 = 0;
			}
		}
		
		if (cmov == 1){
			eye.renderer.enabled = true;
			ai1 += Time.deltaTime * 10;
			if (ai1 > 7) {
				ai1 = 0;
				cmov = 0;
				
				Transform shot = (Transform)Instantiate(shot1, eye.transform.position, eye.transform.rotation);
				shot.localScale = new Vector3(2.5f,2.5f,2.5f);
			
				Shoot st = (Shoot)shot.GetComponent("Shoot");
				st.spd = 7;
				st.dist = 2;
				st.angle = M.FindAngle(eye.transform.position.x,eye.transform.position.y,M.player.position.x,M.player.position.y);
				
				PlaySFX.Play(M.player, "magic3");
			}
		}
		
		if (cmov == 2){
			mouth.renderer.enabled = true;
			ai1 += Time.deltaTime * 10;
			if (ai1 > 7) {
				ai1 = 0;
				cmov = 0;
				
				Instantiate(shot2, mouth.transform.position, mouth.transform.rotation);
				
				PlaySFX.Play(M.player, "ouch1");
			}
		}
		
		if (cmov == 3){
			// ai1 jumps past each one-unit window so each part fires once per 3 s cycle; two
			// cycles end the attack.
			ai1 += Time.deltaTime * 7;
			if (ai1 > 3) if (ai1 < 6) eye.renderer.enabled = true;
			if (ai1 > 6) if (ai1 < 7) {
				ai1 = 8;
				Shot(eye);
			}
			
			if (ai1 > 10) if (ai1 < 16) mouth.renderer.enabled = true;
			
			if (ai1 > 16) if (ai1 < 17) {
				ai1 = 18;
				Shot(mouth);
			}
			
			if (ai1 > 21){
				ai2 += 1;
				ai1 = 0;
			}
			
			if (ai2 > 1){
				ai1 = 0;
				cmov = 0;
				ai2 = 0;
			}
		}
		
		if (cmov == 4 || cmov == 5 || cmov == 6 || cmov == 7){
			ai1 += Time.deltaTime * 10;
			
			// At 10 per second: track the player's height until 50, jitter until 55, hold until
			// 60, lunge to x + 17 until 68, retract to x - 5, back to idle after 80.
			if (ai1 > 1) if (ai1 < 50)  hand.position = Vector3.Lerp(hand.position,new Vector3(transform.position.x + 5,M.player.position.y,hand.position.z),1 * Time.deltaTime);
			
			if (ai1 >= 50) if (ai1 < 55) hand.position = Vector3.Lerp(hand.position,new Vector3(transform.position.x + 5 + Random.Range(-1.5f,1.5f),hand.position.y,hand.position.z),9 * Time.deltaTime);
			
			if (ai1 >= 60) if (ai1 < 68) hand.position = Vector3.Lerp(hand.position,new Vector3(transform.position.x + 17,hand.position.y,hand.position.z),3 * Time.deltaTime);
			if (ai1 >= 68) hand.position = Vector3.Lerp(hand.position,new Vector3(transform.position.x - 5,hand.position.y,hand.position.z),2 * Time.deltaTime);
			
			if (ai1 > 80){
				ai1 = 0;
				cmov = 0;
				ai2 = 0;
			}
		}
	}

	// bf swings between -2 and 2 at 5 per second, even outside the fight.
	if (bfd == 0) bf -= 5 * Time.deltaTime;
	if (bfd == 1) bf += 5 * Time.deltaTime;
	
	if (bfd == 0) if (bf < -2) bfd = 1;
	
	if (bfd == 1) if (bf > 2) bfd = 0;
	
	// At bf = 2, height gains and width loses 2/14 of a unit.
	transform.localScale = new Vector3(transform.localScale.x, size.y + bf / 14.0f, transform.localScale.z);
	
	transform.localScale = new Vector3(size.x - bf / 14.0f, transform.localScale.y, transform.localScale.z);
	
}


/// <summary>
/// Fixed angle 0, bigger and faster than the aimed eye shot.
/// </summary>
public void Shot(Transform who){
	Transform shot = (Transform)Instantiate(shot1, who.transform.position, who.transform.rotation);
	shot.localScale = new Vector3(2.9f,2.9f,2.9f);

	Shoot st = (Shoot)shot.GetComponent("Shoot");
	st.spd = 9;
	st.dist = 2.5f;
	st.angle = 0;
	
	PlaySFX.Play(M.player, "magic3");
}

public void Main(){
	bf = 0;
	bfd = 0;
	ai1 = 0;
	ai2 = 0;
	cmov = 0;
	wtim = 0;
	t1 = 0;
}
}
