/*
 * Drives a small flying enemy each frame while M.player is within 30 units or an attack is in
 * progress. A cycle counter ai1 steps it through chasing, facing, charging and firing a Shoot
 * projectile, while cmov picks between that normal mode and two hit reactions started by overlap
 * tests against M.player and M.cmov. Health drops from hits, wall crushing or explosions, and at
 * zero Kill runs every frame until the object is destroyed. Raycasts at the end of each update
 * snap the body out of surfaces and track ground contact, so movement from Translate is corrected
 * within the same frame.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallFairy : MonoBehaviour
{
    /// <summary>
    /// Horizontal speed; Translate multiplies it by 10 per second, so 0.2 moves 2 units a second.
    /// </summary>
    public float  mspeed;
    /// <summary>
    /// Vertical speed, scaled by 1.2 per second in Translate; positive moves along the object's up
    /// axis.
    /// </summary>
    public float  djump;
    /// <summary>
    /// Probe lengths: the side raycasts reach xray and the floor and ceiling raycasts reach yray
    /// from the pivot.
    /// </summary>
    public float  xray = 0.7f;
    public float  yray = 0.6f;
    /// <summary>
    /// Set to 1 or -1 when the right or left probe hits this frame, otherwise 0; the knock-back
    /// reads it to bounce off walls.
    /// </summary>
    public int    hitx;
    public int    hity;
    /// <summary>
    /// Frame countdown set to 3 on floor contact.
    /// </summary>
    public int    grounded;
    /// <summary>
    /// Transform under the fairy last frame and its position then, used to measure how far that
    /// surface moved into vel.
    /// </summary>
    public Transform lasttrans;
    public Vector3 last;
    public Vector3 vel;
    public int    cani;
    /// <summary>
    /// State codes: 0 is normal, -1 sideways knock-back, -2 stomped, -20 dying; cdir 0 lets
    /// movement steer the facing.
    /// </summary>
    public int    cmov;
    public int    cdir;
    /// <summary>
    /// Attack cycle clock advanced 7 per second: 2 to 10 chase, 11 to 12 turn, above 12 charge,
    /// above 14 fire and reset.
    /// </summary>
    public float  ai1;
    /// <summary>
    /// 1 faces toward positive x (righty), 0 toward negative x (lefty).
    /// </summary>
    public int    dir;
    public Quaternion lefty;
    public Quaternion righty;
    public Quaternion fronty;
    public Quaternion backy;
    public GameObject ani;
    public int    fground;
    /// <summary>
    /// Frame counter so the edge probe runs once every three updates.
    /// </summary>
    public int    up;
    /// <summary>
    /// Timer and direction flag for the hit reactions; grows 10 per second while a reaction runs.
    /// </summary>
    public float  whack;
    public float  hp = 2;
    /// <summary>
    /// Cooldown after a contact, drained 10 per second, so 2 lasts 0.2 s and 4 lasts 0.4 s; every
    /// overlap test and contact damage waits for it to reach zero.
    /// </summary>
    public float  wtim;
    public int    water;
    public Transform glow;
    public Transform  shot1;
    /// <summary>
    /// Crush counters: wallkill for the two side probes, wallkill2 for floor plus ceiling.
    /// </summary>
    public int    wallkill;
    public int    wallkill2;

    /// <summary>
    /// Finds the model and glow children, hides the glow, and bakes four facing rotations by
    /// replacing only the y Euler angle (140, -140, 180, 0) of the model's rotation, restoring the
    /// starting rotation at the end.
    /// </summary>
    public void Awake()
    {
        ani = transform.FindChild("smallfairy").gameObject;
        glow = transform.FindChild("Glow").gameObject.transform;
        glow.renderer.enabled = false;

        Quaternion rot = ani.transform.rotation;
        Quaternion start = ani.transform.rotation;

        Vector3 euler = ani.transform.rotation.eulerAngles;
        euler.y = 140;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        righty = ani.transform.rotation;

        euler = ani.transform.rotation.eulerAngles;
        euler.y = -140;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        lefty = ani.transform.rotation;

        ani.transform.rotation = start;
        euler = ani.transform.rotation.eulerAngles;
        euler.y = 180;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        fronty = ani.transform.rotation;

        euler = ani.transform.rotation.eulerAngles;
        euler.y = 0;
        rot.eulerAngles = euler;
        ani.transform.rotation = rot;
        backy = ani.transform.rotation;

        ani.transform.rotation = start;
    }

    public void Update()
    {
        // Don't do anything unless the player is within 30 units, or an attack is under way.
        if (
         Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) <= 30 || ai1 >= 11
        )
        {
            // Translate works in the object's local axes by default, which is why the attack puts
            // the rotation back after LookAt; mspeed 0.9 moves 9 units a second.
            transform.Translate(mspeed * Time.deltaTime * 10, djump * Time.deltaTime * 1.2f , 0);
            // Cleared every frame so the glow shows only on frames in the charge phase below.
            glow.renderer.enabled = false;

            // Normal mode; the hit reactions and death use other cmov values and skip this AI.
            if (cmov == 0)
            {

                // Between 15 and 30 units outside an attack the fairy hovers; between 12 and 15
                // its current speed carries on.
                if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) <= 15) && !(ai1 > 11))
                {
                    mspeed = 0;
                }

                // Inside 12 units the cycle runs, and once ai1 passes 11 it finishes even if
                // M.player leaves; at 7 per second a full cycle from 0 to 14 takes 2 seconds.
                if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) < 12 || ai1 > 11)
                {
                    // Speeds are zeroed first each frame, so outside ai1 2 to 10 the fairy holds
                    // still and the chase below sets them fresh.
                    ai1 += 7*Time.deltaTime;
                    djump = 0;
                    mspeed = 0;

                    // Chase with a 1-unit dead zone on each axis: with M.player 3 units toward
                    // positive x, mspeed becomes 0.2 and dir 1.
                    if (!(ai1 >= 10) && !(ai1 <= 2))
                    {
                        if (!(transform.position.y >= M.player.position.y-1))
                        {
                            djump = 1.5f;
                        }
                        if (!(transform.position.y <= M.player.position.y+1))
                        {
                            djump = -1.5f;
                        }

                        if (!(transform.position.x >= M.player.position.x-1))
                        {
                            mspeed = 0.2f;
                            dir = 1;
                        }
                        if (!(transform.position.x <= M.player.position.x+1))
                        {
                            mspeed = -0.2f;
                            dir = 0;
                        }
                    }

                    // Turns toward M.player just before charging; cdir 0 then rotates the model.
                    if (ai1 > 11 && ai1 < 12)
                    {
                        if (transform.position.x > M.player.position.x)
                        {
                            dir = 0;
                        }
                        if (transform.position.x < M.player.position.x)
                        {
                            dir = 1;
                        }
                    }

                    // Charge phase: cani 1 keeps the idle animation from running, and the glow
                    // stays visible.
                    if (ai1 > 12)
                    {
                        cani = 1;
                        M.Animate(ani, 0.4f, 0.2f, "spell");
                        glow.renderer.enabled = true;
                    }

                    // Fire: resets the cycle to 0 and spawns shot1 scaled 1.5, handing its Shoot
                    // component speed 7 and the angle from the fairy to M.player.
                    if (ai1 > 14)
                    {
                        cani = 0;
                        ai1 = 0;
                        M.Animate(ani, 0.4f, 0.2f, "spell");
                        M.Effect("whack1", new Vector3(transform.position.x, transform.position.y+1, transform.position.z), 0);
                        Transform pshot = (Transform)Instantiate(shot1, transform.position, transform.rotation);
                        Quaternion oldrot = new Quaternion();
                        pshot.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        // Rotation is saved and restored around LookAt so the fairy keeps its own
                        // facing and Translate axes.
                        oldrot = transform.rotation;
                        transform.LookAt(M.player);
                        Shoot shoot = (Shoot)pshot.GetComponent("Shoot");
                        shoot.spd = 7;
                        shoot.angle = M.FindAngle(transform.position.x, transform.position.y, M.player.position.x, M.player.position.y);
                        PlaySFX.Play(M.player, "magic3");
                        transform.rotation = oldrot;
                    }
                }

            }


            // Stomped: sinks at djump -3 for 0.2 s (whack runs from 2 to above 4 at 10 per
            // second), then loses hp and rejoins the cycle at ai1 6, mid-chase.
            if (cmov == -2)
            {

                mspeed = 0;
                djump = -3;
                M.Animate(ani, 0.4f, 0.2f, "ouch");
                whack += 10*Time.deltaTime;

                if (whack > 4)
                {
                    ai1 = 6;
                    whack = 0;
                    hp -= 1;
                    hp -= 1;
                    cani = 0;
                    cmov = 0;
                    cdir = 0;
                }
            }

            // Knocked sideways: the model spins 500 degrees a second; whack of 1 or -1 marks the
            // first frame, giving speed 0.9 away from the hitter and 1 hp loss, then whack jumps
            // to 2 so that step runs once.
            if (cmov == -1)
            {
                cdir = 1;
                ani.transform.Rotate(0, 500*Time.deltaTime, 0);
                M.Animate(ani, 0.4f, 0.2f, "ouch");

                if (whack == -1)
                {
                    mspeed = -0.9f;
                    djump = 0;
                    dir = 0;
                    hp -= 1;
                }

                if (whack == 1)
                {
                    mspeed = 0.9f;
                    djump = 0;
                    dir = 1;
                    hp -= 1;
                }

                if (whack < 2)
                {
                    whack = 2;
                }

                whack += 10*Time.deltaTime;

                // Hitting a wall in the direction of travel reverses and halves speed: 0.9 becomes
                // -0.45.
                if (hitx == 1 && mspeed >0)
                {
                    mspeed *= -0.5f;
                }

                if (hitx == -1 && mspeed <0)
                {
                    mspeed *= -0.5f;
                }

                // From 2 to above 9 at 10 per second the reaction lasts about 0.7 s before
                // returning to the chase at ai1 6.
                if (whack > 9)
                {
                    cmov = 0;
                    cani = 0;
                    mspeed = 0;
                    cdir = 0;
                    ai1 = 6;
                }
            }

            // Stomp test: while M.cmov is 2 and M.motor is not grounded, a M.player pivot within
            // 1.9 units sideways and 1 to 2 units above the fairy hits it; M's state codes are
            // reset and M.motor gets djump 18 with its jumping flags set.
            if (wtim <= 0 && M.cmov == 2 && !(M.motor.grounded))
            {
                if (!(M.player.position.x <= transform.position.x-1.9f))
                {
                    if (!(M.player.position.x >= transform.position.x+1.9f))
                    {
                        if (!(M.player.position.y <= transform.position.y+1) )
                        {
                            if (!(M.player.position.y >= transform.position.y+2) )
                            {
                                wtim = 2;
                                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y+1, transform.position.z), 0);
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
                        }
                    }
                }
            }

            // Side hit with M.cmov 1 and M.player in the 2 units toward negative x, within 2.5
            // vertically: M.motor's x velocity becomes -8 and whack 1 knocks the fairy toward
            // positive x.
            if (M.cmov == 1)
            {
                if (wtim <= 0)
                {
                    if (!(M.player.position.x <= transform.position.x-2))
                    {
                        if (!(M.player.position.x >= transform.position.x+0))
                        {
                            if (!(M.player.position.y <= transform.position.y-2.5f) )
                            {
                                if (!(M.player.position.y >= transform.position.y+2.5f) )
                                {
                                    M.mspeed = -0.7f;
                                    M.motor.movement.velocity.x = -8;

                                    M.Effect("whack1", new Vector3(transform.position.x, transform.position.y+1, transform.position.z), 0);
                                    PlaySFX.Play(M.player, "ouch1");
                                    whack = 1;
                                    cmov = -1;
                                    cani = -1;
                                    wtim = 4;
                                }
                            }
                        }
                    }
                }
            }

            // Mirror case for the 2 units toward positive x; a pivot exactly at the fairy's x
            // matches neither block, and wtim 4 set by the first keeps this one from firing in the
            // same frame.
            if (M.cmov == 1)
            {
                if (wtim <= 0)
                {
                    if (!(M.player.position.x <= transform.position.x-0))
                    {
                        if (!(M.player.position.x >= transform.position.x+2))
                        {
                            if (!(M.player.position.y <= transform.position.y-2.5f) )
                            {
                                if (!(M.player.position.y >= transform.position.y+2.5f) )
                                {
                                    M.mspeed = 0.7f;
                                    M.motor.movement.velocity.x = 8;

                                    M.Effect("whack1", new Vector3(transform.position.x, transform.position.y+1, transform.position.z), 0);
                                    PlaySFX.Play(M.player, "ouch1");
                                    whack = -1;
                                    cmov = -1;
                                    cani = -1;
                                    wtim = 4;
                                }
                            }
                        }
                    }
                }
            }

            // Bounce without damage: when M.cmov is 0 and M.motor is airborne with djump 0 and
            // isvel.y at most 3, a pivot 1.2 to 2 above and within 1.6 sideways gets djump 20; the
            // fairy's hp and state are untouched.
            if (wtim <= 0 && M.cmov == 0 && M.motor.djump == 0 && M.motor.isvel.y <= 3 && !(M.motor.grounded))
            {
                if (!(M.player.position.x <= transform.position.x-1.6f))
                {
                    if (!(M.player.position.x >= transform.position.x+1.6f))
                    {
                        if (!(M.player.position.y <= transform.position.y+1.2f) )
                        {
                            if (!(M.player.position.y >= transform.position.y+2) )
                            {
                                wtim = 2;
                                M.Effect("whack1", new Vector3(transform.position.x, transform.position.y+2.5f, transform.position.z), 0);
                                PlaySFX.Play(M.player, "ouch1");
                                M.fulljump = 1;
                                M.motor.djump = 20;
                                M.motor.jumping.jumping = true;
                                M.motor.grounded = false;
                                M.cani = 0;
                                M.cdir = 0;
                                M.nodown = 0;
                            }
                        }
                    }
                }
            }

            // Contact damage stops once hp reaches zero and waits out the stomp cooldown. The
            // player point is taken 0.4 below its pivot.
            if (hp > 0 && M.ouch <= 0 && wtim <= 0)
            {
                // Sets M.hurt on every frame the distance stays under 1 while the guards above
                // hold.
                if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y-0.4f), new Vector2(transform.position.x, transform.position.y)) < 1)
                {
                    M.hurt = 1;
                    M.Effect("whack1", M.player.position, 0);
                }
            }

            if (wtim > 0)
            {
                wtim -= 10*Time.deltaTime;
            }

            // cmov -20 matches none of the state branches above, and the codes are reapplied every
            // frame while hp is at or below zero.
            if (hp <= 0)
            {
                cani = -20;
                cmov = -20;
                cdir = -20;
                Kill();
            }

            // Each counter loses 1 per frame before the checks and gains 1 per probe hit after
            // them, so one wall holds it at 1, while walls on both sides net +1 a frame: 2, 3, 4,
            // 5, and on the fifth frame the decremented 4 passes the check and zeroes hp.
            if (wallkill > 0)
            {
                wallkill--;
            }
            if (wallkill2 > 0)
            {
                wallkill2--;
            }

            if (wallkill >= 4 && hp > 0)
            {
                hp = 0;
            }
            if (wallkill2 >= 4 && hp > 0)
            {
                hp = 0;
            }

            if (M.explode >= 1)
            {
                // Inside M.edist of M.epos while M.explode is at least 1, hp is zeroed.
                if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(M.epos.x, M.epos.y)) <= M.edist*1)
                {
                    hp = 0;
                }
            }

            // ANIMATIONS
            if (cani == 0)
            {
                // Idle clip only when both speeds are zero and no charge or reaction holds cani.
                if (mspeed == 0 && djump == 0)
                {
                    M.Animate(ani, 0.3f, 0.4f, "stopped");
                }
                if (mspeed == 0 && djump == 0)
                {
                    M.Animate(ani, 0.5f, 0.6f, "stopped");
                }
            }

            // Speed picks the facing; at zero speed dir keeps its last value, and the model eases
            // toward righty or lefty by 10 times the frame time.
            if (cdir == 0)
            {
                if (mspeed > 0)
                {
                    dir = 1;
                }
                if (mspeed < 0)
                {
                    dir = 0;
                }

                if (dir == 1)
                {
                    ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, righty, 10*Time.deltaTime);
                }
                if (dir == 0)
                {
                    ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, lefty, 10*Time.deltaTime);
                }
            }


            //surfaces
            //layermask
            int layerMask = 1 << 8;
            // Inverting bit 8 makes every probe skip layer 8 and hit all other layers.
            layerMask = ~layerMask;

            // Cleared before the side probes so hitx reflects only this frame.
            hitx = 0;

            RaycastHit hit = new RaycastHit();

            // Decremented before the floor probe, so a contact frame ends at 3 and grounded stays
            // positive for two frames after contact ends.
            if (grounded > 0)
            {
                grounded--;
            }

            // Floor probe yray down: a rising fairy (djump above 0) is snapped but not marked
            // grounded; the pivot lands yray minus 0.05 above the hit, so a hit at 2 puts it at
            // 2.55, inside probe reach for the next frame.
            if (Physics.Linecast (transform.position, new Vector3 (transform.position.x, transform.position.y-yray, transform.position.z),out hit, layerMask))
            {
                if (!(djump > 0))
                {
                    grounded = 3;
                }
                Vector3 pos = transform.position;
                pos.y = (hit.point.y + yray) - 0.05f;
                transform.position = pos;

                // Downward speed is capped at -1 on the floor, so a stomp's -3 becomes -1.
                if (!(djump >= -1))
                {
                    djump = -1;
                }

                // vel is the surface's displacement since last frame, measured only when the same
                // transform is under the fairy twice in a row.
                if (lasttrans == hit.transform)
                {
                    vel = Vector3.zero;
                    vel = hit.transform.position - last;
                }
                lasttrans = hit.transform;
                last = hit.transform.position;
                wallkill2 += 1;
            }

            // Ceiling probe puts the pivot yray below the hit; floor and ceiling hits both feed
            // wallkill2.
            if (Physics.Linecast (transform.position, new Vector3 (transform.position.x, transform.position.y+yray, transform.position.z),out hit, layerMask))
            {
                Vector3 pos = transform.position;
                pos.y = (hit.point.y) - yray;
                transform.position = pos;
                wallkill2 += 1;
            }
            // Side probes place the pivot xray (0.7) from the wall and record the side in hitx.
            if (Physics.Linecast (transform.position, new Vector3 (transform.position.x+xray, transform.position.y, transform.position.z),out hit, layerMask))
            {
                Vector3 pos = transform.position;
                pos.x = (hit.point.x) - xray;
                transform.position = pos;
                hitx = 1;
                wallkill += 1;
            }
            if (Physics.Linecast (transform.position, new Vector3 (transform.position.x-xray, transform.position.y, transform.position.z),out hit, layerMask))
            {
                Vector3 pos = transform.position;
                pos.x = (hit.point.x) + xray;
                transform.position = pos;
                hitx = -1;
                wallkill += 1;
            }

            // Cleared every frame, so fground is nonzero only on a frame the edge probe runs.
            fground = 0;
            up += 1;
            if (up >= 3)
            {
                up = 0;

                // Edge probe while grounded: a diagonal from 1 above the pivot to 1.5 ahead and
                // 1.8 below; no hit means no surface ahead, giving fground 1 or -1 by direction.
                if (dir == 1 && grounded > 0)
                {
                    if (!(Physics.Linecast(new Vector3(transform.position.x, transform.position.y+1, transform.position.z),
                    new Vector3(transform.position.x+1.5f, transform.position.y-1.8f, transform.position.z), out hit, layerMask)))
                    {
                        fground = 1;
                    }
                }
                if (dir == 0 && grounded > 0)
                {
                    if (!(Physics.Linecast(new Vector3(transform.position.x, transform.position.y+1, transform.position.z),
                    new Vector3(transform.position.x-1.5f, transform.position.y-1.8f, transform.position.z), out hit, layerMask)))
                    {
                        fground = -1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called each frame once hp is zero or less: hp falls 20 per second while the fairy spins 800
    /// degrees a second, so from 0 it passes -10 after about 0.5 s and the object is destroyed.
    /// </summary>
    public void Kill()
    {
        M.Animate(ani, 0.4f, 0.2f, "ouch");
        hp -= 20*Time.deltaTime;
        transform.Rotate(0, 800*Time.deltaTime, 0);
        mspeed = 0;
        djump = 0;
        if (hp < -10)
        {
            M.Effect("whack1", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
            PlaySFX.Play(M.player, "bang2");
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Resets the motion, AI, timer and counter fields to zero with dir 1; hp, the probe lengths
    /// and the cached rotations are left as they are.
    /// </summary>
    public void Main()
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
