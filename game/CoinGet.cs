using System;
using UnityEngine;

[Serializable]
public class CoinGet : MonoBehaviour
{
    public virtual void Update()
    {
        // During the window from 0.2 to 1.2 seconds after load, an already collected coin removes
        // itself; slots are CurrentLevel * 20 + id, so level 2, id 5 reads slot 45.
        if (Time.timeSinceLevelLoad > 0.2f && Time.timeSinceLevelLoad < 1.2f && M.coins[checked(M.CurrentLevel * 20 + this.id)] >= 1)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        // Pickup radius is about 1.3 units, measured in x and y only.
        if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(this.transform.position.x, this.transform.position.y)) < 1.29999995231628)
        {
            // Marking the slot makes the check above destroy this coin on later loads.
            M.coins[checked(M.CurrentLevel * 20 + this.id)] = 1;
            M.Effect("poof1", this.transform.position, 0);
            PlaySFX.Play(M.player, "coin1");
            M.money = checked(M.money + 1);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }

    public CoinGet()
    {
    }

    public int id;
}
