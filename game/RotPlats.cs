/*
 * Copies positions from up to eight source transforms onto their paired targets every Update, so
 * each target follows its source's position. Rotation and scale of the targets are left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class RotPlats : MonoBehaviour {
	public Transform p1;
	public Transform p2;
	public Transform p3;
	public Transform p4;
	public Transform p5;
	public Transform p6;
	public Transform p7;
	public Transform p8;
	public Transform p1p;
	public Transform p2p;
	public Transform p3p;
	public Transform p4p;
	public Transform p5p;
	public Transform p6p;
	public Transform p7p;
	public Transform p8p;

	public virtual void Awake () {
	}
	public virtual void Update () {
		// A pair with either end unassigned is skipped, so any subset of the eight pairs can be
		// used.
		if(p1!=null)if(p1p!=null)p1p.position=p1.position;
		if(p2!=null)if(p2p!=null)p2p.position=p2.position;
		if(p3!=null)if(p3p!=null)p3p.position=p3.position;
		if(p4!=null)if(p4p!=null)p4p.position=p4.position;
		if(p5!=null)if(p5p!=null)p5p.position=p5.position;
		if(p6!=null)if(p6p!=null)p6p.position=p6.position;
		if(p7!=null)if(p7p!=null)p7p.position=p7.position;
		if(p8!=null)if(p8p!=null)p8p.position=p8.position;
	}
	virtual public void Main () {}

}
