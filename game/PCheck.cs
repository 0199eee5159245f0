/*
 * Moves this object between its start point and a point yoff higher, based on a percentage
 * computed once in Awake from M.bellcount and M.GetAllCoins. Below minbells it eases back to the
 * start. At or above minbells, it rises while the player is within 7 units of the start and sinks
 * otherwise.
 */
using UnityEngine;
[System.Serializable]
public class PCheck : MonoBehaviour {
	public int minbells=25;
	public float yoff=6;
	public Vector3 p1;
	public Vector3 p2;
	public Vector3 olock;
	public int per;
	
	
	public virtual void Awake () {
		p1=transform.position;
		p2=p1;
		p2.y+=yoff;
		olock = transform.position;
		// 20 bells and 40 coins give (40+20)/172*100 = 34.88, which is truncated to 34.
		per = (int)((M.bellcount*2+M.GetAllCoins()/2)/172f*100);
	}
	public virtual void Update () {
		// Debug mode forces the percentage to 90, above the default threshold.
		if(M.debug==1)per=90;
		if(per<minbells)
		{
			transform.position=Vector3.Lerp(transform.position,p1,10*Time.deltaTime);
		}
		if(per>=minbells)
		if(!(M.Dist(M.player.position,olock)>7))
		{
			transform.position=Vector3.Lerp(transform.position,p2,5*Time.deltaTime);
		}
		if(per>=minbells)
		if(!(M.Dist(M.player.position,olock)<=7))
		{
			transform.position=Vector3.Lerp(transform.position,p1,5*Time.deltaTime);
		}
	}
	virtual public void Main () {}
}
