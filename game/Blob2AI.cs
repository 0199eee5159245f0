/*
 * Drives a hopping enemy each frame. It applies its own gravity and horizontal speed, runs a small
 * state machine keyed on cmov, resolves hits with the M.player transform, and then settles its
 * position with four axis linecasts and a ledge probe. Update runs these steps in a fixed order,
 * so hitx, fground, grounded and vel written by the collision pass at the end of one frame steer
 * the AI at the start of the next. The cmov codes are 0 for roaming, -1 for knocked sideways, -2
 * for stomped and -20 once dying. When hp reaches zero, Kill runs every frame until the object
 * destroys itself.
 */
using UnityEngine;



[System.Serializable]


public class Blob2AI : MonoBehaviour {

    /// <summary>
    /// mspeed is horizontal speed, scaled by 10 and by water when applied; djump is vertical speed,
    /// pulled down by gravity in Update.
    /// </summary>
    public float mspeed;
    public float djump;
    /// <summary>
    /// Lengths of the collision rays on x and y; after a hit the blob is snapped to sit this far
    /// from the surface.
    /// </summary>
    public float xray = 0.7f;
    public float yray = 0.6f;
    /// <summary>
    /// hitx is -1, 0 or 1 for a wall on the left, none, or on the right, rebuilt by the side rays
    /// each frame.
    /// </summary>
    public int hitx;
    public int hity;


    /// <summary>
    /// Frames of ground grace left: set to 3 on landing and counted down once per frame.
    /// </summary>
    public int grounded;
    /// <summary>
    /// Platform under the blob last frame and its position then, used to carry the blob along with
    /// moving platforms.
    /// </summary>
    public Transform lasttrans;
    public Vector3 last;
    public Vector3 vel;

    /// <summary>
    /// State codes for animation, movement and facing; a nonzero value turns off the matching
    /// default branch in Update.
    /// </summary>
    public int cani;
    public int cmov;
    public int cdir;

    /// <summary>
    /// Idle timer that grows while grounded and gates hops and steps.
    /// </summary>
    public float ai1;
    public int dir;
    public Quaternion lefty;
    public Quaternion righty;
    public Quaternion fronty;
    public Quaternion backy;


    public GameObject ani;
    public int fground;
    public int up;
    /// <summary>
    /// whack holds a knockback direction and then a recovery timer; wtim is a cooldown that falls
    /// 10 per second, during which the blob can neither be hit nor hurt the player.
    /// </summary>
    public float whack;
    public float hp = 2;
    public float wtim;

    /// <summary>
    /// 1 while in water; changed only when M.WaterCheck returns 1 or 2.
    /// </summary>
    public int water;
    /// <summary>
    /// Squeeze counters for the side rays and the vertical rays; either reaching 4 kills the blob.
    /// </summary>
    public int wallkill;
    public int wallkill2;


    public virtual void Awake () {
        // Uses the child named "blob2" as the visual model; if there is none, the .gameObject
        // access throws and no rotations are cached.
        ani = transform.FindChild("blob2").gameObject;

    
// Cache the four facing rotations from the model's start pose. Righty and lefty are yaw 160 and
// -160, turned partly toward the camera. Startrot is restored between the passes so each one starts
// from the same pose, and the model ends unrotated.
Quaternion startrot = ani.transform.rotation;
        int turn = 160;
        Quaternion rot = ani.transform.rotation;
        Vector3 euler = rot.eulerAngles;
        euler.y = turn;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        righty = ani.transform.rotation;

        turn = -160;
        rot = ani.transform.rotation;
        euler = rot.eulerAngles;
        euler.y = turn;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        lefty = ani.transform.rotation;
ani.transform.rotation = startrot;

        turn = 180;
        rot = ani.transform.rotation;
        euler = rot.eulerAngles;
        euler.y = turn;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        fronty = ani.transform.rotation;

        turn = 0;
        rot = ani.transform.rotation;
        euler = rot.eulerAngles;
        euler.y = turn;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        backy = ani.transform.rotation;
        ani.transform.rotation = startrot;

    }


    public virtual void Update () {


        // Sleeps while more than 35 units from M.player, not carried by a platform and still
        // alive; the check is skipped during the first second after the level loads. vel here is
        // last frame's value.
        if (Time.timeSinceLevelLoad > 1) if (vel.x == 0 && vel.y == 0) if (Vector2.Distance (new Vector2 (M.player.position.x, M.player.position.y), new Vector2 (transform.position.x, transform.position.y)) > 35 && hp > 0) {
                return;



            }
        Vector3 pos = transform.position;

        // Pins the blob to z = 0 so the rays and the two-dimensional distance checks stay in one
        // plane.
        pos.z = 0;
        transform.position = pos;

        int wat = M.WaterCheck(transform.position.x,(int) transform.position.y);
        if (wat == 1)
            this.water = 0;
        if (wat == 2)
            this.water = 1;

        // Water slows gravity and horizontal speed to 70 percent; vertical speed itself is applied
        // unscaled.
        float wscale;
        wscale = 0;
        if (this.water == 0)
            wscale = 1;
        if (this.water == 1)
            wscale = 0.7f;




        // Gravity stops adding once djump is below -9, which caps the fall speed near that value.
        if (djump >= -9)
            djump = djump - 25 * Time.deltaTime * wscale;
        // Example on land: mspeed 0.45 moves 0.45 × 10 = 4.5 units per second, or 3.15 in water.
        transform.Translate((mspeed) * Time.deltaTime * 10 * wscale, (djump) * Time.deltaTime * 1.2f, 0);
        transform.Translate(vel);

        // MOVEMENT


        // MOVEMENT AI


        if (cmov == 0) {
            // ai1 grows 20 per second while grounded, so it reaches 7 after 0.35 s and 20 after 1
            // s; it stops at 30.
            if (grounded > 0)
                if (ai1 < 30)
                    ai1 = ai1 + Time.deltaTime * 20;

            // Within 8.6 units a hop toward the player is tried first; every branch resets ai1, so
            // at most one hop or step fires per frame.
            if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) < 8.6f) {
                if (ai1 >= 7)
                    if (M.player.position.x < transform.position.x) {
                        ai1 = 0;
                        grounded = 0;
                        djump = 12;
                        mspeed = -0.45f;
                    }
                if (ai1 >= 7)
                    if (M.player.position.x >= transform.position.x) {
                        ai1 = 0;
                        grounded = 0;
                        djump = 12;
                        mspeed = 0.45f;
                    }
            }

            // Out of range, the blob instead steps in its facing direction at 0.6 without jumping.
            if (ai1 >= 20)
                if (dir == 1) {
                    ai1 = 0;
                    grounded = 0;
                    mspeed = 0.6f;
                }
            if (ai1 >= 20)
                if (dir == 0) {
                    ai1 = 0;
                    grounded = 0;
                    mspeed = -0.6f;
                }

            // A wall hit in the direction of motion reverses mspeed and keeps its size.
            if (hitx > 0)
                if (mspeed > 0)
                    mspeed = mspeed * -1;
            if (hitx < 0)
                if (mspeed < 0)
                    mspeed = mspeed * -1;

            // fground, from the ledge probe, reverses a grounded blob before it walks off an edge.
            if (fground > 0 && mspeed > 0 && grounded > 0)
                mspeed = mspeed * -1;
            if (fground < 0 && mspeed < 0 && grounded > 0)
                mspeed = mspeed * -1;

            // Ground friction of 1.5 per second applies only while djump is negative, as it is
            // when resting, so a hop keeps its speed in the air.
            if (grounded > 0)
                if (djump < 0)
                    if (mspeed > 0)
                        mspeed = mspeed - Time.deltaTime * 1.5f;
            if (grounded > 0)
                if (djump < 0)
                    if (mspeed < 0)
                        mspeed = mspeed + Time.deltaTime * 1.5f;


            // Dead zone: speeds within 0.2 snap to zero. Example: a 0.6 step decays to 0.2 in
            // about 0.27 s and then stops, which lets the animation switch to stopped.
            if (mspeed < 0.2f)
                if (mspeed > -0.2f)
                    mspeed = 0;
        }





        // RAGDOLL

        if (cmov == -2) {
            // Stomped state, entered from the Kaboom check with whack set to 2.
            mspeed = 0;
            djump = 0;



            M.Animate(ani, 0.4f, 0.2f, "falling");
            // whack rises 10 per second from 2, so after about 0.2 s it passes 4, hp drops by two
            // and the blob returns to roaming.
            whack = whack + 10 * Time.deltaTime;
            if (whack > 4) {
        		whack = 0;
                hp = hp - 1;
                hp = hp - 1;
                cani = 0;
                cmov = 0;
                cdir = 0;
            }

        }


        // Knocked sideways by a player attack; cdir 1 halts the direction step so the spin applied
        // here stays.
        if (cmov == -1) {
            cdir = 1;
            ani.transform.Rotate(0, 500 * Time.deltaTime, 0);

            M.Animate(ani, 0.4f, 0.2f, "jumping");

            // The attack sets whack to -1 or 1, so the launch and the hp loss happen once, because
            // whack is raised to 2 straight after.
            if (whack == -1) {
                mspeed = -0.7f;
                djump = 10;
                dir = 0;
                hp = hp - 1;
                grounded = 0;
            }
            if (whack == 1) {
                mspeed = 0.7f;
                djump = 10;
                dir = 1;
                hp = hp - 1;
                grounded = 0;
            }

            if (whack < 2)
                whack = 2;
            // The recovery timer only runs on the ground; djump 10 keeps grounded at 0 until the
            // blob falls back.
            if (grounded > 0)
                whack = whack + 20 * Time.deltaTime;
            // Walls bounce the blob back at half speed.
            if (hitx == 1)
                if (mspeed > 0)
                    mspeed = mspeed * -0.5f;
            if (hitx == -1)
                if (mspeed < 0)
                    mspeed = mspeed * -0.5f;

            // Recovery ends once whack passes 3, about 0.05 s of ground contact.
            if (grounded > 0)
                if (whack > 3) {
                    cmov = 0;
                    cani = 0;
                    mspeed = 0;
                    cdir = 0;
                }
        }



            // Kaboom
            if (wtim <= 0)
                if (M.cmov == 2)
                    if (M.motor.grounded == false)
                        if (M.player.position.x > transform.position.x - 1.9f)
                            if (M.player.position.x < transform.position.x + 1.9f)
                                if (M.player.position.y > transform.position.y + 1.2f)
                                    if (M.player.position.y < transform.position.y + 3)
                                    {
                // With M.cmov 2 and the player airborne just above (within 1.9 on x, 1.2 to 3 on
                // y), the player is bounced with djump 18 and the blob enters the stomped state.
                wtim = 2;
                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
                PlaySFX.Play(M.player, "bang1");
                M.cani = 0;
                M.cdir = 0;
                M.cmov = 0;
                M.fulljump = 1;
                M.motor.djump = 18;
                M.motor.jumping.jumping = true;
                M.motor.grounded = false;
                cani = -2;
                cmov = -2;
                whack = 2;
                M.nodown = 0;

            }

            // Player Attack
            if (M.cmov == 1)
                if (wtim <= 0)
                    if (M.player.position.x > transform.position.x - 2.4f)
                        if (M.player.position.x < transform.position.x + 0)
                            if (M.player.position.y > transform.position.y - 2.5f)
                                if (M.player.position.y < transform.position.y + 3.5f)
                                    {
                // Player within 2.4 to the left: the player is pushed left and, through whack 1,
                // the blob is launched right. A player x exactly equal to the blob's matches
                // neither side block.
                M.mspeed = -0.7f;
                
                    M.motor.movement.velocity.x = -8;
                
                
                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
                PlaySFX.Play(M.player, "ouch1");
                whack = 1;
                cmov = -1;
                cani = -1;
                // wtim 4 lasts 0.4 s and also keeps the right-side block below from firing in the
                // same frame.
                wtim = 4;
            }


            // Player Attack
            if (M.cmov == 1)
                if (wtim <= 0)
                    if (M.player.position.x > transform.position.x - 0)
                        if (M.player.position.x < transform.position.x + 2.4f)
                            if (M.player.position.y > transform.position.y - 2.5f)
                                if (M.player.position.y < transform.position.y + 3.5f)
                                    {
                // Mirror of the block above for a player on the right; whack -1 launches the blob
                // left.
                M.mspeed = 0.7f;
                
                    M.motor.movement.velocity.x = 8;
                
                
                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
                PlaySFX.Play(M.player, "ouch1");
                whack = -1;
                cmov = -1;
                cani = -1;
                wtim = 4;
            }
        
                        
                  // Player Attack
            if (M.cmov == 0)
                if (wtim <= 0)
                    if (M.motor.djump == 0)
                        if (M.motor.isvel.y <= 3)
                            if (M.motor.grounded == false)
                                if (M.player.position.x > transform.position.x - 1.6f)
                                    if (M.player.position.x < transform.position.x + 1.6f)
                                        if (M.player.position.y > transform.position.y + 1.2f)
                                            if (M.player.position.y < transform.position.y + 3)
                                            {
                // A player falling onto the blob (airborne, M.motor.djump 0, M.motor.isvel.y at
                // most 3, within 1.6 on x) is launched with djump 25, above the Kaboom bounce,
                // while the blob takes no damage.
                wtim = 2;
                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), 0);
                PlaySFX.Play(M.player, "ouch1");
                M.fulljump = 1;
                M.motor.djump = 25;
                M.motor.jumping.jumping = true;
                M.motor.grounded = false;
                M.cani = 0;
                M.cdir = 0;
                M.nodown = 0;
            }



        // Hurt you if you touch me
        if (hp > 0)
        if (M.ouch <= 0)
        if (wtim <= 0)
            if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y - 0.4f), new Vector2(transform.position.x, transform.position.y)) < 1.32f) {
            // The touch check measures from 0.4 below the player position with a 1.32 radius, and
            // is skipped during either cooldown.
            M.hurt = 1;
            M.Effect("whack1", M.player.position, 0);
        } // Touch Attack, hurt player

        // Effects

        if (wtim > 0)
            wtim = wtim - 10 * Time.deltaTime;





        // DEATH

        if (hp <= 0) {
            // The -20 codes match none of the movement, animation or facing branches, so those
            // stop while Kill runs.
            cani = -20;
            cmov = -20;
            cdir = -20;
            Kill();
        }

        // Each counter loses 1 per frame before its check and gains 1 per ray hit afterwards. One
        // blocked side holds it at 1; both sides blocked gives 2, 3, 4, 5 on successive frames, so
        // hp is zeroed on the fifth squeezed frame.
        if (wallkill > 0)
            wallkill = wallkill - 1;
        if (wallkill >= 4)
            if (hp > 0)
                hp = 0;
        // The ground ray adds to wallkill2 on every grounded frame, so it climbs only when the
        // ceiling ray also hits.
        if (wallkill2 > 0)
            wallkill2 = wallkill2 - 1;
        if (wallkill2 >= 4)
            if (hp > 0)
                hp = 0;

        // A blob within M.edist of M.epos while M.explode is at least 1 dies.
        if (M.explode >= 1)
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(M.epos.x, M.epos.y)) <= M.edist * 1)
                hp = 0;


        // ANIMATION


        if (cani == 0) {
            // The default animation is jumping in the air, stopped at zero speed and walking
            // otherwise.
            if (grounded == 0)
                M.Animate(ani, 0.3f, 0.4f, "jumping");
            if (grounded > 0)
                if (mspeed == 0)
                    M.Animate(ani, 0.3f, 0.4f, "stopped");
            if (grounded > 0)
                if (mspeed != 0)
                    M.Animate(ani, 0.4f, 0.3f, "walking");
        }

        // ANIMATE



        // DIRECTION

               if (cdir == 0) {

            // Facing follows the sign of mspeed and keeps its last value at zero; the model eases
            // toward the cached rotation at 10 × deltaTime per frame.
            if (mspeed > 0)
                dir = 1;
            if (mspeed < 0)
                dir = 0;

            if (dir == 1)
                ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, righty, 10 * Time.deltaTime);
            if (dir == 0)
                ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, lefty, 10 * Time.deltaTime);
        }
		
        // COLLISION DETECTION
        int Layers = 256; // This value determines which layers must be ignored by raycasts
        // ~256 keeps every layer except layer 8.
        Layers = ~Layers;
        hitx = 0;
        RaycastHit hit = new RaycastHit();

        // grounded set to 3 stays above zero for two frames after the ground ray last hit.
        if (grounded > 0)
            grounded = grounded - 1;
        // No platform motion carries the blob unless the ray below finds the same one again.
        vel = Vector3.zero;
        // The ground ray marks grounded only when not rising; either way the blob is set yray
        // above the hit, less 0.005, so the ray still reaches the surface next frame.
        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - yray, transform.position.z), out hit, Layers)) {
            if (djump <= 0)
                grounded = 3;
            Vector3 posn = transform.position;
            posn.y = hit.point.y + yray - 0.005f;
            transform.position = posn;
            // Resting djump is held at -1 so gravity restarts from a small value when the ground
            // goes.
            if (djump < -1)
                djump = -1;

            // Move along with platforms
            if (lasttrans == hit.transform) {
                vel = hit.transform.position - last;
            }

            lasttrans = hit.transform;
            last = hit.transform.position;
            wallkill2 = wallkill2 + 1;


        }

        // The ceiling ray pushes the blob down and cuts any upward speed to 0.2.
        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y + yray, transform.position.z), out hit, Layers)) {
            Vector3 posn = transform.position;
            posn.y = hit.point.y - yray;
            transform.position = posn;
            if (djump >= 0.2f)
                djump = 0.2f;
            wallkill2 = wallkill2 + 1;


        }
        // Side rays push the blob out of walls and record the side in hitx for next frame's AI.
        if (Physics.Linecast(transform.position, new Vector3(transform.position.x + xray, transform.position.y, transform.position.z), out hit, Layers)) {
            Vector3 posn = transform.position;
            posn.x = hit.point.x - xray;
            transform.position = posn;
            hitx = 1;
            wallkill = wallkill + 1;


        }
        if (Physics.Linecast(transform.position, new Vector3(transform.position.x - xray, transform.position.y, transform.position.z), out hit, Layers)) {
            Vector3 posn = transform.position;
            posn.x = hit.point.x + xray;
            transform.position = posn;
            hitx = -1;
            wallkill = wallkill + 1;

        }

        // COLLISION DETECTION

        // AI

        fground = 0;
        // The ledge probe runs every third frame: a line from 1 above the blob to 1.5 ahead and
        // 1.8 below; hitting nothing means no ground ahead. fground is cleared each frame, so it
        // is set in at most one frame of three.
        up = up + 1;
        if (up >= 3) {
            up = 0;
            if (dir == 1)
                if (grounded > 0)
                    if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x + 1.5f, transform.position.y - 1.8f, transform.position.z), out hit, Layers))
                        fground = 1;
            if (dir == 0)
                if (grounded > 0)
                    if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x - 1.5f, transform.position.y - 1.8f, transform.position.z), out hit, Layers))
                        fground = -1;
        }
    }

    public virtual void Kill() {
        // Runs each frame while hp is at or below zero: hp drains 20 per second while the blob
        // spins, so from 0 it takes just over half a second to pass -10 and be destroyed.
        M.Animate(ani, 0.4f, 0.2f, "falling");
        hp = hp - 20 * Time.deltaTime;
        transform.Rotate(0, 800 * Time.deltaTime, 0);
        mspeed = 0;
        djump = 0;
        if (hp < -10) {
            M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
            PlaySFX.Play(M.player, "bang2");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Resets movement, timers and counters to a neutral state facing right; hp, water, vel and the
    /// cached rotations keep their values.
    /// </summary>
    public virtual void Main()
    {
        mspeed = 0;
        djump = 0;
        hitx = 0;
        hity = 0;
        grounded = 0;
        cani = 0;
        cmov = 0;
        cdir = 0;
        ai1 = 0;
        dir = 1;
        fground = 0;
        up = 0;
        whack = 0;
        wtim = 0;
        wallkill = 0;
        wallkill2 = 0;
    }
}
