/*
 * Hangs the player from a hook point and launches them with the hook's speed. vel holds last
 * frame's position and is turned into this frame's displacement at the start of Update. Staying
 * within dist*1.11 refreshes @is. While @is is above zero, the player is pulled onto the hook,
 * movement is locked through M, and the sprite is turned to match the hook. Jump releases the
 * hold, starts a cooldown and adds the hook's horizontal speed to the launch.
 */
using UnityEngine;

[System.Serializable]
public class Hook : MonoBehaviour
{
    public float wtim;
    public float dist;
    public int @is;
    public Vector3 vel;

    public Hook()
    {
        dist = 1.5f;
    }

	public void Update ()
    {
        // This must run before vel is overwritten at the end of Update, or the displacement would
        // be lost.
        vel = transform.position - vel;

        if (wtim > 0) wtim -= 7 * Time.deltaTime;
        
        // With dist = 1.5 the grab radius is 1.665. The cooldown of wtim = 5 drains at 7 per
        // second, which is about 0.71 s.
        if (wtim <= 0) if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x,transform.position.y)) < (dist*1.11f)) 
        @is = 5;

        // Set to 5 and decremented straight away, the hold survives three frames after the player
        // leaves the radius.
        if (@is > 0) @is--;

        if (@is > 0) if (M.cmov != -10) if (M.carry == null)
        {
            // Assigning a Vector2 sets the player's z to 0. Vector2.Lerp clamps t, so at 60 fps or
            // slower the player snaps straight onto the hook.
            M.player.position = Vector2.Lerp(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x,transform.position.y-0.5f), 60 * Time.deltaTime);
            M.mspeed = 0;
            M.motor.djump = 0.001f; M.cani = -15; M.cdir = -15; M.cmov = -15;
            M.Animate(M.HerbObject,.75f,.2f,"carrystopped");

            Quaternion playrot = M.HerbObject.transform.rotation;
            Vector3 euler = playrot.eulerAngles;
            euler.z = transform.rotation.eulerAngles.z/2+270;
            playrot.eulerAngles = euler;
            M.HerbObject.transform.rotation = playrot;
        }

        if (@is > 0) if (Input.GetButtonDown("Jump") || M.Button1Hold == 1)
        {
            M.cani = 0; M.cmov = 0; M.cdir = 0; @is = 0; M.Button1Hold = 3; M.Button1Press = 3; wtim = 5;
            
            Quaternion playrot = M.player.rotation;
            Vector3 euler = playrot.eulerAngles;
            euler.z = 0;
            playrot.eulerAngles = euler;
            M.player.rotation = playrot;
            
            M.motor.djump = 23;
            // Dividing by deltaTime gives units per second. A hook moving 11 units per second adds
            // 11/5.5 = 2, so djump becomes 25.
            if (vel.x > 0) M.motor.djump = 23 + vel.x / Time.deltaTime / 5.5f;
            if (vel.x < 0) M.motor.djump = 23 + vel.x * -1 / Time.deltaTime / 5.5f;
            M.motor.grounded = false;
            M.motor.jumping.jumping = true;
            PlaySFX.Play(M.player, "jump1");
            M.mspeed = vel.x / Time.deltaTime / 6.5f;                    
            M.motor.movement.velocity.x = vel.x / Time.deltaTime / 2;
        }

        vel = transform.position;
    }

	public void Main ()
    {
        wtim = 0; @is = 0; vel = transform.position;
    }
}
