/*
 * Sends the player to the map scene once they come within 20 units of this object and cross it in
 * the direction named by dir. Before loading, Lvl updates the LevelCleared fields on M and
 * M.FromLevel is set to was.
 */
using UnityEngine;

[System.Serializable]
public class Leave : MonoBehaviour {
	public string dir = "right";
	public int was = 1;
	public int next = 2;
	void Update () {
		// Only x and y count toward the 20-unit range. A dir value other than the four strings
		// below matches no branch, so the player can never leave through it.
		if(Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < 20){
				if(dir == "right"){
					if(M.player.position.x > transform.position.x){
						Lvl(was,next);
						M.FromLevel = was;
						Application.LoadLevel("map");
					}
				}
				if(dir == "left"){
					if(M.player.position.x < transform.position.x){
						Lvl(was,next);
						M.FromLevel = was;
						Application.LoadLevel("map");
					}
				}
				if(dir == "up"){
					if(M.player.position.y > transform.position.y){
						Lvl(was,next);
						M.FromLevel = was;
						Application.LoadLevel("map");
					}
				}
				if(dir == "down"){
					if(M.player.position.y < transform.position.y){
						Lvl(was,next);
						M.FromLevel = was;
						Application.LoadLevel("map");
					}
				}
		}
	}
	/// <summary>
	/// First marks level wwas with 2 when nnext is positive, then lifts level nnext to 1 unless it
	/// already holds more than 1. Example: Lvl(1,2) sets LevelCleared1 to 2 and turns a 0 in
	/// LevelCleared2 into 1, while a 2 there stays 2. Numbers outside 1 to 9 match nothing.
	/// </summary>
	public void Lvl(int wwas,int nnext){
		if(nnext > 0){
			if(wwas == 1)M.LevelCleared1 = 2;
			if(wwas == 2)M.LevelCleared2 = 2;
			if(wwas == 3)M.LevelCleared3 = 2;
			if(wwas == 4)M.LevelCleared4 = 2;
			if(wwas == 5)M.LevelCleared5 = 2;
			if(wwas == 6)M.LevelCleared6 = 2;
			if(wwas == 7)M.LevelCleared7 = 2;
			if(wwas == 8)M.LevelCleared8 = 2;
			if(wwas == 9)M.LevelCleared9 = 2;
		}
		if(nnext == 1 && M.LevelCleared1 <= 1)M.LevelCleared1 = 1;
		if(nnext == 2 && M.LevelCleared2 <= 1)M.LevelCleared2 = 1;
		if(nnext == 3 && M.LevelCleared3 <= 1)M.LevelCleared3 = 1;
		if(nnext == 4 && M.LevelCleared4 <= 1)M.LevelCleared4 = 1;
		if(nnext == 5 && M.LevelCleared5 <= 1)M.LevelCleared5 = 1;
		if(nnext == 6 && M.LevelCleared6 <= 1)M.LevelCleared6 = 1;
		if(nnext == 7 && M.LevelCleared7 <= 1)M.LevelCleared7 = 1;
		if(nnext == 8 && M.LevelCleared8 <= 1)M.LevelCleared8 = 1;
		if(nnext == 9 && M.LevelCleared9 <= 1)M.LevelCleared9 = 1;
	}
}
