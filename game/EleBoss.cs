/*
 * Runs a boss fight as a state machine on cmov, gated by the saved value boss1 read and written
 * through M.GetVal and M.SetVal. Awake caches facing rotations for the child model and finds the
 * hitbox HCube2. Update removes an already beaten boss and sets boss1 to 1 when the trigger zone
 * is entered. While boss1 is 2, it cycles idle wandering with three moves, takes hits and plays a
 * defeat sequence. Gravity, ground snapping, animation and facing run after the state logic on
 * every frame.
 */
using UnityEngine;

[System.Serializable]
public class EleBoss : MonoBehaviour
{
    public int cani;
    public int cmov;
    public int cdir;
    public float ai1;
    public int boss;
    public Transform wall;
    public int dir;
    public Quaternion lefty;
    public Quaternion righty;
    public Quaternion fronty;
    public Quaternion backy;
    public int grounded;
    public float djump;
    public float mspeed;
    public float gy;
    public float el;
    public float er;
    public Transform hit;
    public float t1;
    public int mov;
    public GameObject ani;
    public GameObject anio;

    public virtual void Awake ()
    {
       // The model needs a child elof with a Bone01 child; anio is the part whose renderer
       // flickers during defeat.
       ani = transform.FindChild("elof").gameObject;
    anio = ani.transform.FindChild("Bone01").gameObject;
       // Each facing is captured by writing a yaw, copying the result and then restoring startrot:
       // 117 gives righty, -117 lefty, 180 fronty and 0 backy.
       Quaternion startrot = ani.transform.rotation;
       int yaw = 117;
       Quaternion rota = ani.transform.rotation;
       Vector3 eul = rota.eulerAngles;
       eul.y = yaw;
       rota.eulerAngles = eul;
       ani.transform.rotation = rota;
       righty = ani.transform.rotation;
       yaw = -yaw;
       rota = ani.transform.rotation;
       eul = rota.eulerAngles;
       eul.y = yaw;
       rota.eulerAngles = eul;
       ani.transform.rotation = rota;
       lefty = ani.transform.rotation;
       ani.transform.rotation = startrot;
       yaw = 180;
       rota = ani.transform.rotation;
       eul = rota.eulerAngles;
       eul.y = yaw;
       rota.eulerAngles = eul;
       ani.transform.rotation = rota;
       fronty = ani.transform.rotation;
       yaw = 0;
       rota = ani.transform.rotation;
       eul = rota.eulerAngles;
       eul.y = yaw;
       rota.eulerAngles = eul;
       ani.transform.rotation = rota;
       backy = ani.transform.rotation;
       ani.transform.rotation = startrot;
       hit = GameObject.Find ("HCube2").transform;
    }
    public virtual void Update ()
    {
   // During the first half second of the scene, a boss whose boss1 is already 3 removes itself.
   if (Time.timeSinceLevelLoad <= 0.5f)
   if (M.GetVal ("boss1") >= 3)
    Destroy (gameObject);
      // Entering this zone before the fight sets boss1 to 1 and sets boss health, kept in BossHp,
      // to 4.
      if (M.player.position.x > 22)
       if (M.player.position.x <= 27)
        if (M.player.position.y <= 26)
         if (M.GetVal ("boss1")<=0)
         {
         M.SetVal ("boss1",1);
          M.diag = 60;
          M.dtimer = 60;
          M.BossHp = 4;
         }

    if (M.GetVal ("boss1")==2)
     {
      // ai1 is a shared timer; this adds 10 per second in every state, so an idle boss picks a new
      // move after about 2 seconds.
      ai1 = ai1 + Time.deltaTime * 10;
      if (cmov == 0)
      {
          if (mspeed == 0)
          {
           // Integer Random.Range leaves out the upper bound, so this gives -1 or 0, which become
           // -0.4 or 0.4.
           mspeed = Random.Range (-1,1);
           if (mspeed >= 0)
            mspeed = 0.4f;
           if (mspeed <= 0)
            mspeed = -0.4f;
          }
         // el and er bound the walk; speed flips only when moving further outward, so the boss
         // can't get stuck at an edge.
         if (transform.position.x <= el && mspeed < 0)
          mspeed = mspeed * -1;
         if (transform.position.x >= er && mspeed > 0)
          mspeed = mspeed * -1;
         if (ai1 > 20)
         {
          ai1 = 0;
          // mov goes up by one and wraps from 4 back to 1, so the moves cycle 1, 2, 3.
          cmov = mov;
          mov = mov + 1;
          mspeed = 0;
          if (mov >= 4)
          mov = 1;
         }
      }
      // While the boss is idle or jumping and within 5 units, an M.cmov of 1 makes it hop, reverse
      // and speak; toggling dir limits this to once per side.
      if (M.Dist(hit.transform.position,M.player.position) <= 5)
       if (cmov != 1)
        if (cmov != 2)
         if (cmov >= 0)
          if (M.cmov == 1)
   {
    if (M.player.position.x <= hit.transform.position.x)
     if (dir == 0)
     {
      dir = 1;
      djump = 5;
      mspeed = mspeed * -1;
      M.bgtimer = 80;
      M.dtext = "Eloquent Bellofant:\nNot my trunk!!! Jerkmug.";
     }
    if (M.player.position.x >= hit.transform.position.x)
     if (dir == 1)
     {
      dir = 0;
      djump = 5;
      mspeed = mspeed * -1;
      M.bgtimer = 80;
      M.dtext = "Eloquent Bellofant:\nArgle! Trunk Alert!!";
     }
   }
   // Because && binds tighter than ||, the player must be within 4.6 units during an attack or
   // within 2.5 while idle; requiring cmov ≥ 0 makes the hurt and defeat states immune.
   if (djump <= 1)
    if (M.Dist(hit.transform.position,M.player.position) <= 4.6f && cmov >= 1 && cmov <= 2
     || M.Dist(hit.transform.position,M.player.position) <= 2.5f && cmov == 0)
     if (cmov >= 0)
     if (M.cmov >= 1)
     if (M.cmov <= 2)
        {
         M.BossHp = M.BossHp-1;
        // The player is knocked away from the hitbox; at exactly equal x both blocks run and the
        // second wins, giving +8.
        if (M.player.position.x <= hit.transform.position.x)
         {
          M.mspeed = -0.7f;
          M.motor.movement.velocity.x = -8;
          M.Effect ("whack1",new Vector3(hit.transform.position.x,hit.transform.position.y+1,hit.transform.position.z-3),0);
           PlaySFX.Play (M.player,"ouch1");
         }
        if (M.player.position.x >= hit.transform.position.x)
         {
          M.mspeed = 0.7f;
          M.motor.movement.velocity.x = 8;
          M.Effect ("whack1",new Vector3(hit.transform.position.x,hit.transform.position.y+1,hit.transform.position.z-3),0);
           PlaySFX.Play (M.player,"ouch1");
         }
        cmov = -1;
        ai1 = 0;}
     // In the hurt state ai1 gains 20 per second (10 here and 10 at the top), so recovery takes
     // about 0.5 s; if health is gone, the state becomes defeat in the same frame.
     if (cmov == -1)
     {
      mspeed = 0;
      djump = 0;
      cani = 1;
      M.Animate (ani,0.5f,0.2f,"ouch");
      ai1 = ai1 + 10 * Time.deltaTime;
      if (ai1 >= 10)
      {
       cani = 0;
       cmov = 0;
       ai1 = 0;
      }
       if (M.BossHp <= 0)
        cmov = -2;
     }
     // On defeat both hitbox cubes go to y -1000 and the collider is disabled. The line is shown
     // once, as ai1 jumps from below 5 to 6. With ai1 still rising 10 per second, the boss is
     // removed about 3.4 s later.
     if (cmov == -2)
      {
       Vector3 hpos = GameObject.Find ("HCube").transform.position;
       hpos.y = -1000;
       GameObject.Find ("HCube").transform.position = hpos;
       hpos = GameObject.Find ("HCube2").transform.position;
       hpos.y = -1000;
       GameObject.Find ("HCube2").transform.position = hpos;
       collider.enabled = false;
       if (ai1 < 5)
       {
       ai1 = 6;
        M.bgtimer = 100;
        M.dtext = "Eloquent Bellofant:\nAck!! Fine! Keep the bells, you violent little hippopotamacian burpface!";}
        // t1 climbs 30 per second and resets at 4, so a whack spawns about every 0.13 s, poofs
        // join once ai1 passes 30, and anio is hidden after 2.5 in each cycle, which gives a
        // flicker.
        t1 = t1 + 30 * Time.deltaTime;
       if (ai1 > 30)
        if (t1 >= 3)
        M.Effect ("poof1",new Vector3(transform.position.x+Random.Range(-5,5),transform.position.y+4+Random.Range(-4,4),transform.position.z-3),0);
       if (ai1 > 0)
        if (t1 >= 4)
        {
         t1 = 0;
        M.Effect ("whack1",new Vector3(transform.position.x+Random.Range(-5,5),transform.position.y+6+Random.Range(-4,5),transform.position.z-3),0);
        }
       // Setting boss1 to 3 is what makes the check at the top of Update remove the boss on later
       // loads.
       if (ai1 > 40)
       {
        M.PlayMusic (6);
        Destroy (wall.gameObject);
        M.SetVal ("boss1",3);
        Destroy (gameObject);
       }
        anio.renderer.enabled = true;
       if (t1 >= 2.5f)
        anio.renderer.enabled = false;
      }
      // In attack 1 ai1 gains 20 per second. Facing is set on the first frame, when ai1 is still 0
      // from the idle reset. The wind-up comes at about 0.5 s and the strike at 0.85 s. For ai1
      // from 19 to 39, about one second, being within 2.8 of HCube2 sets M.hurt.
      if (cmov == 1)
      {
       if (ai1 <= 0)
        if (transform.position.x <= M.player.position.x)
         dir = 1;
       if (ai1 <= 0)
        if (transform.position.x >= M.player.position.x)
         dir = 0;
       ai1 = ai1 + Time.deltaTime * 10;
        if (ai1 > 10)
         if (ai1 <= 12)
          {
           cani = 1;
         M.Animate (ani,0.3f,0.2f,"prep1");
          }
        if (ai1 > 17)
         if (ai1 <= 19)
          {
           cani = 1;
         M.Animate (ani,0.3f,0.2f,"atk1");
          }
         if (ai1 > 19)
         if (ai1 <= 39)
         if (M.Dist(hit.transform.position,M.player.position) <= 2.8f)
          M.hurt = 1;
        if (ai1 > 39)
         if (ai1 <= 42)
          {
           cani = 0;
           cmov = 0;
           ai1 = 0;
          }
      }
      // Attack 2 uses the same timing, with a longer window of ai1 19 to 44 (about 1.25 s) and a
      // 2.6 radius.
      if (cmov == 2)
      {
       if (ai1 <= 0)
        if (transform.position.x <= M.player.position.x)
         dir = 1;
       if (ai1 <= 0)
        if (transform.position.x >= M.player.position.x)
         dir = 0;
       ai1 = ai1 + Time.deltaTime * 10;
        if (ai1 > 10)
         if (ai1 <= 12)
          {
           cani = 1;
          M.Animate (ani,0.3f,0.2f,"prep2");
          }
        if (ai1 > 17)
         if (ai1 <= 19)
          {
           cani = 1;
          M.Animate (ani,0.3f,0.2f,"atk2");
          }
         if (ai1 > 19)
         if (ai1 <= 44)
         if (M.Dist(hit.transform.position,M.player.position) <= 2.6f)
          M.hurt = 1;
        if (ai1 > 44)
         if (ai1 <= 46)
          {
           cani = 0;
           cmov = 0;
           ai1 = 0;
          }
      }
      // The jump leaps toward the player at speed 0.7 with djump 12; ai1 then gains 16 per second,
      // so the move ends after about 0.6 s.
      if (cmov == 3)
      {
       // The exact ai1 == 0 test is true only on the entry frame, right after the idle block
       // zeroed ai1.
       if (ai1 == 0)
        if (transform.position.x <= M.player.position.x)
         mspeed = 0.7f;
       if (ai1 == 0)
        if (transform.position.x >= M.player.position.x)
         mspeed = -0.7f;
       if (ai1 == 0)
        djump = 12;
       ai1 = ai1 + Time.deltaTime * 6;
       if (ai1 >= 10)
       {
        cmov = 0;
        ai1 = 0;
       }
       if (transform.position.x <= el && mspeed < 0)
        mspeed = mspeed * -1;
       if (transform.position.x >= er && mspeed > 0)
        mspeed = mspeed * -1;
      }
     }
       // Gravity runs in every state, even before the fight; djump falls 25 per second until it is
       // below -9, which caps the fall near 9×1.2 units per second.
       if (djump >= -9)
       djump = djump - 25 * Time.deltaTime;
        transform.Translate(mspeed * Time.deltaTime*10,djump*Time.deltaTime*1.2f,0);
       grounded = 0;
       // The snap to gy happens only while descending, so a jump that starts at gy is not
       // cancelled.
       if (transform.position.y <= gy)
       if (djump <= 0)
     {
      grounded = 1;
      Vector3 gpos = transform.position;
      gpos.y = gy;
      transform.position = gpos;
     }
     // A nonzero cani marks an attack or hurt animation, and the movement animations below must
     // not override it.
     if (cani == 0)
     {
      if (grounded == 0)
       if (djump >= 0)
     M.Animate (ani,0.3f,0.4f,"jumping");
      if (grounded == 0)
       if (djump < 0)
     M.Animate (ani,0.3f,0.4f,"falling");
      if (grounded >= 1)
       if (mspeed == 0)
     M.Animate (ani,0.3f,0.4f,"stopped");
      if (grounded >= 1)
       if (mspeed != 0)
     M.Animate (ani,0.4f,0.3f,"walking");
     }
     // dir follows the sign of mspeed; at zero speed the last dir is kept, which is how the
     // attacks keep the aim set when they began.
     if (cdir == 0)
     {
      if (mspeed > 0)
       dir = 1;
      if (mspeed < 0)
       dir = 0;
      if (dir == 1)
       ani.transform.rotation = Quaternion.Lerp (ani.transform.rotation,righty,10*Time.deltaTime);
      if (dir == 0)
       ani.transform.rotation = Quaternion.Lerp (ani.transform.rotation,lefty,10*Time.deltaTime);
     }
    }
     public virtual void Main () 
     {
     cani = 0;
     cmov = 0;
     cdir = 0;
     ai1 = 0;
     boss = 0;
     dir = 0;
     grounded = 0;
     djump = 0;
     mspeed = 0;
     t1 = 0;
     mov = 1;
    }
}
