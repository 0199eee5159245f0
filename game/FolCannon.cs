/*
 * Sets act to 1 only while the player's x is above 188 and at most 316.
 */
using UnityEngine;

[System.Serializable]
public class FolCannon : MonoBehaviour
{
    public int act;

    public void Update ()
    {
        if (M.player.position.x > 188) act = 1;
        else act = 0;

        if (M.player.position.x > 316) act = 0;
    }

    public void Main ()
    {
        act = 0;
    }
}
