/*
 * Spins the object at eulerAngleVelocity degrees per second. It rotates through the rigidbody in
 * FixedUpdate when one exists, and through the transform in Update otherwise.
 */
using UnityEngine;

[System.Serializable]
public class PHRotate : MonoBehaviour {

	public Vector3 eulerAngleVelocity=new Vector3(20,0,0);
	public int rig;
	
	public virtual void Awake () {
		if(rigidbody!=null)rig=1;
	}
	public virtual void Update () {
		if(rig==0)transform.Rotate(eulerAngleVelocity*Time.deltaTime);							
	}
	public virtual void FixedUpdate () {
		if(rig==1){
			// The per-step rotation is multiplied on the right, so it turns about the body's local
			// axes.
			Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity*Time.deltaTime); 
			rigidbody.MoveRotation (rigidbody.rotation *deltaRotation); 
		}		
	}
	virtual public void Main () { }


}
