/*
 * Moves a rigidbody back and forth between p1 and p2, speeding up from rest on each leg and
 * reversing once within enddist of the target. The endpoints are resolved on the first FixedUpdate
 * after Awake or Main, so p2 can be given as an offset from the starting position.
 */
using UnityEngine;
[System.Serializable]
public class PHBackForth : MonoBehaviour {
	public Vector3 p1;
	public Vector3 p2;
	public bool p1objpos=true;
	public bool p2isoffset=true;
	public float spd=5;
	public float moveto;
	public float spdinc=.4f;
	public float gspd;
	public float enddist=.5f;
	public int ridey;
	public string condition;

	public int every;
	public int setted;
	public virtual void Awake () {
		setted=0;
		ridey=0;
		every=0;
	}

	public virtual void FixedUpdate () {
		if(setted==0){
			if(p1objpos){
				p1 = transform.position;
				moveto=2;
			}
			// A start of (3,2,0) with p2 set to (10,0,0) gives an endpoint of (13,2,0).
			if(p2isoffset)
				p2=transform.position+p2;
			setted=1;
		}
		every++;if(every>50)every=0;
		// A condition of one character or less starts motion at once. Otherwise motion stays off
		// while ridey is 0.
		if(condition.Length<=1)ridey=1;
		if(ridey>=1){
			// gspd grows by spdinc per second up to spd. Each step covers gspd*deltaTime of the
			// remaining distance, so the platform starts slowly and slows again near the target.
			if(!(gspd>=spd))gspd+=spdinc*Time.deltaTime;
			if(!(Vector3.Distance(transform.position,p1)<=enddist)&&moveto==(1.000000))rigidbody.MovePosition(Vector3.Lerp(transform.position,p1,gspd*Time.deltaTime));
			// On arrival the target switches and gspd drops to 0, so every leg starts from rest.
			if(!(Vector3.Distance(transform.position,p1)>enddist)&&moveto==(1.000000)){moveto=2; gspd=0;}
			if(!(Vector3.Distance(transform.position,p2)<=enddist)&&moveto==(2.000000))rigidbody.MovePosition(Vector3.Lerp(transform.position,p2,gspd*Time.deltaTime));
			if(!(Vector3.Distance(transform.position,p2)>enddist)&&moveto==(2.000000)){moveto=1; gspd=0;}
		}
	}
	
	/// <summary>
	/// Setting setted to 0 makes the next FixedUpdate resolve the endpoints again. With p1objpos,
	/// that resolution overrides moveto to 2.
	/// </summary>
	virtual public void Main () {
		moveto=1;
		gspd=0;
		ridey=0;
		every=0;
		setted=0;
	}

}
