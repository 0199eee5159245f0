/*
 * Runs a door that can be unlocked with a carried object named Key and then walked through, either
 * to another scene or to a paired Door. Update forces the door open during the first 0.6 seconds
 * of a level. LateUpdate shows the matching child model, starts entry on "up", then counts
 * entering down to fade, load the scene or teleport, and finally restores M's control fields.
 */
using UnityEngine;

[System.Serializable]
public class Door : MonoBehaviour
{
    public int open;
    public string openval;
    public string golvl;
    public int enterlevel;
    public Transform closed;
    public Transform opened;
    public Transform goal;
    public float edist;
    public Quaternion backy;
    public float entering;
    public string saveval;
    public int setcam;
    public Door()
    {
     open = 1;
     edist = 1.5f;
    }
    public virtual void Awake ()
    {
        // LateUpdate reads both children's renderers every frame, so DoorClosed and DoorOpen must
        // both exist.
        closed = transform.FindChild("DoorClosed");
        opened = transform.FindChild("DoorOpen");
        // The yaw is set to 0 only long enough to capture backy, the facing the player turns
        // toward while entering, and then the rotation is put back.
        var startrot = transform.rotation;
        Quaternion rota = transform.rotation;
        Vector3 eul = rota.eulerAngles;
        eul.y = 0;
        rota.eulerAngles = eul;
        transform.rotation = rota;
        backy = transform.rotation;
        transform.rotation = startrot;
    }
    public virtual void Update ()
    {
      // A player who starts a level within 5 units, such as one arriving through this door, finds
      // it open.
      if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < 5 )
       if (Time.timeSinceLevelLoad < 0.6f)
        open = 1;
     // saveval holds the key flag written below, so a door unlocked before reopens when the level
     // loads again.
     if (saveval != null)
      if (Time.timeSinceLevelLoad < 0.6f)
       if (M.GetVal(saveval) >= 1)
        open = 1;
    }
     public virtual void LateUpdate ()
     {
      if (open == 1)
      {
       closed.renderer.enabled = false;
       opened.renderer.enabled = true;
      }
      if (open == 0)
      {
       closed.renderer.enabled = true;
       opened.renderer.enabled = false;
      }
       if (Input.GetButton("up") || M.input == "up")
       if (M.motor.grounded)
       if (M.cmov == 0 || M.cmov == 3)
       if (M.upping <= 2)
       if (open == 1)
       if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < edist )
       {
        // A cmov of -4 fails the cmov check above, so an entry that is already running can't be
        // started again.
        M.cmov = -4;
        M.cani = -4;
        M.cdir = -4;
        M.Animate(M.HerbObject,0.75f,0.2f,"walking");
        if (M.carry != null)
        M.Animate(M.HerbObject,0.65f,0.2f,"carrywalking");
        // entering starts at 20 and falls by 15 per second: above 10 the player turns, from 12 to
        // 7 fadey is set, and below 10 the switch happens, about 0.67 s after the press.
        entering = 20;
        Door pair = null;
        if (goal != null)
        {
         // goal must carry a Door component; opening it lets the player walk back through.
         pair = (Door)goal.GetComponent ("Door");
         pair.open = 1;
        }
       }
       if (entering > 1)
       {
        M.mspeed = 0;
        M.motor.djump = (float) -0.001;
        entering = entering - 15 * Time.deltaTime;
        if (entering > 10)
        {
         M.HerbObject.transform.rotation = Quaternion.Lerp (M.HerbObject.transform.rotation,backy,8*Time.deltaTime);
         setcam = 0;
        }
        if (entering > 7 && entering < 12)
         M.fadey = 1;
        // Only a golvl longer than two characters loads a scene; shorter values fall through to
        // the goal teleport.
        if (entering < 10 && golvl.Length > 2)
        {
         M.enterlvl = enterlevel;
         if (golvl == "map")
          if (enterlevel == 0)
         {
         enterlevel = 0;
         M.LevelCleared6 = 2;
         if (M.LevelCleared7 <= 0)
          M.LevelCleared7 = 1;
         }
         Application.LoadLevel (golvl);
         entering = 0;
        }
        // This repeats each frame until entering drops to 1 or below, placing the player one unit
        // above goal at yaw 180; setcam makes the camera snap only on the first of those frames.
        if (entering < 10)
        if (goal != null)
       {
        M.player.position = goal.transform.position;
        Vector3 ppos = M.player.position;
        ppos.y = M.player.position.y+1;
        M.player.position = ppos;
        Quaternion arot = M.HerbObject.transform.rotation;
        Vector3 aeul = arot.eulerAngles;
        aeul.y = 180;
        arot.eulerAngles = aeul;
        M.HerbObject.transform.rotation = arot;
        if (setcam == 0)
        {
        Vector3 cpos = M.MainCamera.position;
        cpos.x = M.player.position.x;
        M.MainCamera.position = cpos;
        cpos = M.MainCamera.position;
        cpos.y = M.player.position.y;
        M.MainCamera.position = cpos;
        setcam = 1;
        }
       }
        // Control returns to 0, or cani and cmov go to 3 if something is carried.
        if (entering <= 1)
        {
         M.cani = 0;
         M.cdir = 0;
         M.cmov = 0;
         if (M.carry != null)
         {
          M.cani = 3;
          M.cmov = 3;
         }
        }
       }
     if (M.ouch > 40)
      entering = 0;
      // This check runs after the entry check and sets upping to 4, so the press that unlocks the
      // door does not also walk through it.
      if (M.carry != null)
       if (open == 0)
        if (Input.GetButton("up") || M.input == "up")
        if (M.motor.grounded)
        if (M.cmov == 0 || M.cmov == 3)
        if (M.upping <= 2)
        if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < edist )
        {
         M.upping = 4;
         print (M.carry.name);
         if (M.carry.name == "Key")
         {
          Destroy (M.carry.gameObject);
          M.carry = null;
          open = 1;
          M.cani = 0;
          M.cmov = 0;
          M.cdir = 0;
          if (saveval != null)
           M.SetVal (saveval,1);
         }
        }
     }
     public virtual void Main () 
     {
      entering = 0;
      setcam = 0;
     }
}
