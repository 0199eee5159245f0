/*
 * Gives parallax by placing the object each LateUpdate at the camera position divided by sx or sy
 * plus an offset. An axis whose divisor is 0 is left untouched.
 */
using UnityEngine;

[System.Serializable]
public class Parastat : MonoBehaviour {
	
	public int sx;
	public int sy;
	public int yoff;
	public int xoff;
	
	public virtual void LateUpdate () {
		if(sx!=0){
			Vector3 pos = transform.position;
			// With sx 4, camera x 40 and xoff 2, the object sits at x 12.
			pos.x = M.MainCamera.position.x/sx+xoff;
			transform.position = pos;
		}
		if(sy!=0){
			Vector3 pos = transform.position;
			pos.y = M.MainCamera.position.y/sy+yoff;
			transform.position = pos;
		}
	}
	virtual public void Main () {}
}
