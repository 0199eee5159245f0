/*
 * Plays music 10 and loads the end scene once the player passes x 371.
 */
using UnityEngine;

// jump to end 
[System.Serializable]
public class ToEnd : MonoBehaviour
{
  public void Update ()
  {
  if(M.player.position.x > 371)
    {
	 M.PlayMusic(10);
	 
	 Application.LoadLevel("end");
	}
   }
   public void Main (){}
}
