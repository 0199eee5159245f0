/*
 * Each frame, a grounded player within 1.6 units sets M.dtext to texty and M.bgtimer to 6, if
 * M.diag is 0 and M.bgtimer is under 4.
 */
using UnityEngine;

[System.Serializable]
public class Sign : MonoBehaviour {
	public string texty = "Oh hey there! Read me okay!!";

public void Update () { 
   
    if (M.motor.grounded) {
      float dist = Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y));
      if (dist < 1.6f) if (M.diag == 0) if (M.bgtimer < 4) {
          M.dtext = texty;
          M.bgtimer = 6;
      }
    }
    
}

public void Main () {

}
}
