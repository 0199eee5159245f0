/*
 * Drives a walking enemy that patrols along x with z flattened to zero, turns back at walls and
 * ledges, and reacts to the player. Each frame within 25 units of the player in x, Update sets the
 * walk speed, rides platforms, moves the CharacterController with hand-made gravity, animates and
 * turns the child model, then tests the player's position against hit boxes for side hits, stomps
 * and contact damage. Linecasts at the end of Update set hitx, fground and grounded, which the
 * next frame's movement reads. cmov selects the normal, knocked-back (-1), stunned (-2) or dying
 * (-20) behaviour, and wtim is a cooldown against repeat hits.
 */
using System;
using UnityEngine;

[Serializable]
public class Blob1Fast : MonoBehaviour
{
	/// <summary>
	/// Platform tracking: the blob's last position in world and platform-local space, so the
	/// platform's movement since then can be added to the blob.
	/// </summary>
	private Transform activePlatform;

	private Vector3 activeLocalPlatformPoint;

	private Vector3 activeGlobalPlatformPoint;

	private Vector3 lastPlatformVelocity;

	public CharacterController motor;

	public float xray;

	public float yray;

	public float jumpy;

	public bool grounded;

	public Quaternion lefty;

	public Quaternion righty;

	public Quaternion fronty;

	public Quaternion backy;

	public float mspeed;

	public int dir;

	public int cdir;

	public int cmov;

	public int cani;

	public GameObject ani;

	public int hitx;

	public int fground;

	public float whack;

	public float wtim;

	public float hp;

	public int up;

	public Blob1Fast()
	{
		// xray is the half-width used by the wall linecasts and the distance the blob is snapped
		// back from a hit point.
		xray = 0.8f;
		yray = 0.6f;
	}

	public virtual void Awake()
	{
		ani = transform.FindChild("blob1").gameObject;
		// Int overload with exclusive max gives 0, 1 or 2, spreading the every-third-frame ledge
		// probe of different blobs across frames.
		up = UnityEngine.Random.Range(0, 3);
		motor = (CharacterController)transform.GetComponent("CharacterController");
		// Each facing is built by setting only the euler y of the child's rotation (125, -125,
		// 180, 0), keeping its x and z tilt; the original rotation is restored after each pair.
		Quaternion originalRotation = ani.transform.rotation;
		Quaternion rightRotation = ani.transform.rotation;
		Vector3 rightEuler = rightRotation.eulerAngles;
		rightEuler.y = 125;
		rightRotation.eulerAngles = rightEuler;
		ani.transform.rotation = rightRotation;
		righty = ani.transform.rotation;
		Quaternion leftRotation = ani.transform.rotation;
		Vector3 leftEuler = leftRotation.eulerAngles;
		leftEuler.y = -125;
		leftRotation.eulerAngles = leftEuler;
		ani.transform.rotation = leftRotation;
		lefty = ani.transform.rotation;
		ani.transform.rotation = originalRotation;
		Quaternion frontRotation = ani.transform.rotation;
		Vector3 frontEuler = frontRotation.eulerAngles;
		frontEuler.y = 180;
		frontRotation.eulerAngles = frontEuler;
		ani.transform.rotation = frontRotation;
		fronty = ani.transform.rotation;
		Quaternion backRotation = ani.transform.rotation;
		Vector3 backEuler = backRotation.eulerAngles;
		backEuler.y = 0;
		backRotation.eulerAngles = backEuler;
		ani.transform.rotation = backRotation;
		backy = ani.transform.rotation;
		ani.transform.rotation = originalRotation;
	}

	public virtual void Update()
	{
		GameObject[] ignoreList = null;
		// Runs every frame, so objects tagged IgnoreMe that appear later are also excluded from
		// collisions.
		ignoreList = GameObject.FindGameObjectsWithTag("IgnoreMe");
		int index = 0;
		while (index < ignoreList.Length)
		{
			if (transform.gameObject != ignoreList[index])
			{
				Physics.IgnoreCollision(ignoreList[index].collider, transform.collider);
			}
			index++;
		}
		if (!(transform.position.x < M.player.position.x - 25))
		{
			if (!(transform.position.x > M.player.position.x + 25))
			{
				Vector3 flatPosition = transform.position;
				flatPosition.z = 0;
				transform.position = flatPosition;
				if (cmov == 0)
				{
					if (mspeed == 0)
					{
						mspeed = UnityEngine.Random.Range(-1, 1);
						if (!(mspeed <= 0.2f))
						{
							mspeed = 0.2f;
						}
						if (!(mspeed > -0.2f))
						{
							mspeed = -0.2f;
						}
						if (!(mspeed <= 0.2f))
						{
							mspeed -= 2 * Time.deltaTime;
						}
						if (!(mspeed >= -0.2f))
						{
							mspeed += 2 * Time.deltaTime;
						}
					}
					// Reverse direction when the last frame's wall probe (hitx) or ledge probe
					// (fground) reports a block in the direction of travel.
					if (hitx == 1 && !(mspeed <= 0))
					{
						mspeed *= -1;
					}
					if (hitx == -1 && !(mspeed >= 0))
					{
						mspeed *= -1;
					}
					if (fground == 1 && !(mspeed <= 0))
					{
						mspeed *= -1;
					}
					if (fground == -1 && !(mspeed >= 0))
					{
						mspeed *= -1;
					}
					if (!(mspeed <= 0))
					{
						dir = 1;
					}
					if (!(mspeed >= 0))
					{
						dir = 0;
					}
				}
				// Adds how far the platform point under the blob moved since last frame;
				// activePlatform is cleared before Move because Move raises
				// OnControllerColliderHit, which sets it again if the blob lands on something.
				if (activePlatform != null)
				{
					Vector3 newGlobalPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
					Vector3 platformDelta = newGlobalPoint - activeGlobalPlatformPoint;
					transform.position = transform.position + platformDelta;
					lastPlatformVelocity = (newGlobalPoint - activeGlobalPlatformPoint) / Time.deltaTime;
				}
				else
				{
					lastPlatformVelocity = Vector3.zero;
				}
				activePlatform = null;
				motor.Move(new Vector3(mspeed * 15 * Time.deltaTime, jumpy * Time.deltaTime * 1.2f, 0));
				// Gravity: jumpy drops 20 per second until it passes -15, which caps the falling
				// speed.
				if (!(jumpy <= -15))
				{
					jumpy -= 20 * Time.deltaTime;
				}
				if (activePlatform != null)
				{
					activeGlobalPlatformPoint = transform.position;
					activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
				}
				// Cooldown falls 10 per second: wtim 4 lasts about 0.4 s, wtim 2 about 0.2 s.
				if (!(wtim <= 0))
				{
					wtim -= 10 * Time.deltaTime;
				}
				if (cani == 0)
				{
					if (!grounded && !(jumpy < -3))
					{
						M.Animate(ani, 0.25f, 0.15f, "jumping");
					}
					if (!grounded && !(jumpy >= -3))
					{
						M.Animate(ani, 0.25f, 0.35f, "jumping");
					}
					if (grounded && mspeed == 0)
					{
						M.Animate(ani, 0.2f, 0.2f, "stopped");
					}
					if (grounded && mspeed != 0)
					{
						M.Animate(ani, 0.55f, 0.2f, "walking");
					}
				}
				if (cdir == 0)
				{
					if (dir == 1)
					{
						ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, righty, 10 * Time.deltaTime);
					}
					if (dir == 0)
					{
						ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, lefty, 10 * Time.deltaTime);
					}
				}
				// Stunned after a stomp: frozen while whack climbs from 2 at 10 per second; past 4
				// (about 0.2 s) two hit points are removed and normal control resumes.
				if (cmov == -2)
				{
					mspeed = 0;
					jumpy = 0;
					M.Animate(ani, 0.4f, 0.2f, "ouch");
					whack += 10 * Time.deltaTime;
					if (!(whack <= 4))
					{
						whack = 0;
						hp -= 1;
						hp -= 1;
						cani = 0;
						cmov = 0;
						cdir = 0;
					}
				}
				// Knockback: whack of 1 or -1 (set by a side hit) launches the blob upward and
				// sideways on the first frame only, because whack is then raised to 2.
				if (cmov == -1)
				{
					M.Animate(ani, 0.4f, 0.2f, "ouch");
					if (whack == -1)
					{
						grounded = false;
						jumpy = 8;
						mspeed = -0.5f;
						dir = 0;
						hp -= 1;
					}
					if (whack == 1)
					{
						grounded = false;
						jumpy = 8;
						mspeed = 0.5f;
						dir = 1;
						hp -= 1;
					}
					if (!(whack >= 2))
					{
						whack = 2;
					}
					// Recovery time counts only while on the ground; from 2 it passes 5 after
					// about 0.3 s of ground contact.
					if (grounded)
					{
						whack += 10 * Time.deltaTime;
					}
					// Hitting a wall mid-knockback bounces the blob back at half speed.
					if (hitx == 1 && !(mspeed <= 0))
					{
						mspeed *= -0.5f;
						dir = 0;
					}
					if (hitx == -1 && !(mspeed >= 0))
					{
						mspeed *= -0.5f;
						dir = 1;
					}
					if (grounded && !(whack <= 5))
					{
						cmov = 0;
						cani = 0;
						mspeed = 0;
					}
				}
				// Side hit from the left: the player's x is within 2.4 to the left, and y is
				// between 2 below and 3.5 above; the blob is knocked to the right (whack 1) and
				// M.mspeed is set to -0.9.
				if (M.cmov == 1 && !(wtim > 0))
				{
					if (!(M.player.position.x <= transform.position.x - 2.4f))
					{
						if (!(M.player.position.x >= transform.position.x + 0))
						{
							if (!(M.player.position.y <= transform.position.y - 2))
							{
								if (!(M.player.position.y >= transform.position.y + 3.5f))
								{
									M.mspeed = -0.9f;
									M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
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
				// Mirror of the left-side test for a player within 2.4 to the right, knocking the
				// blob left.
				if (M.cmov == 1 && !(wtim > 0))
				{
					if (!(M.player.position.x <= transform.position.x - 0))
					{
						if (!(M.player.position.x >= transform.position.x + 2.4f))
						{
							if (!(M.player.position.y <= transform.position.y - 2))
							{
								if (!(M.player.position.y >= transform.position.y + 3.5f))
								{
									M.mspeed = 0.9f;
									M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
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
				// Stomp: with M.cmov 2 and M.motor not grounded, the player within 1.4 in x and 1
				// to 3 above bounces up (djump 18) and the blob is stunned.
				if (!(wtim > 0))
				{
					if (M.cmov == 2)
					{
						if (!M.motor.grounded)
						{
							if (!(M.player.position.x <= transform.position.x - 1.4f))
							{
								if (!(M.player.position.x >= transform.position.x + 1.4f))
								{
									if (!(M.player.position.y <= transform.position.y + 1))
									{
										if (!(M.player.position.y >= transform.position.y + 3))
										{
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
									}
								}
							}
						}
					}
				}
				// Plain landing: with M.cmov 0 and vertical velocity at most 3, the same box
				// bounces the player without damaging the blob.
				if (!(wtim > 0))
				{
					if (M.cmov == 0)
					{
						if (!(M.motor.isvel.y > 3))
						{
							if (!M.motor.grounded)
							{
								if (!(M.player.position.x <= transform.position.x - 1.4f))
								{
									if (!(M.player.position.x >= transform.position.x + 1.4f))
									{
										if (!(M.player.position.y <= transform.position.y + 1))
										{
											if (!(M.player.position.y >= transform.position.y + 3))
											{
												wtim = 2;
												M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
												PlaySFX.Play(M.player, "ouch1");
												M.fulljump = 1;
												M.motor.djump = 18;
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
						}
					}
				}
				if (!(hp <= 0))
				{
					if (!(M.ouch > 0 || wtim > 0))
					{
						// Contact damage uses a 1.2 radius around a point 0.3 below the player's
						// position, once the stomp cooldown is over.
						if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y - 0.3f), new Vector2(transform.position.x, transform.position.y)) >= 1.2f))
						{
							// Sets M.hurt instead of changing any health here.
							M.hurt = 1;
							M.Effect("whack1", M.player.position, 0);
						}
					}
				}
				// Locks all state at -20 so no other branch runs; Kill is then called every frame.
				if (!(hp > 0))
				{
					cani = -20;
					cmov = -20;
					cdir = -20;
					Kill();
				}
				// 256 is the bit for layer 8; inverting it makes every linecast hit all layers
				// except layer 8.
				int layerMask = 256;
				layerMask = ~layerMask;
				hitx = 0;
				RaycastHit hitInfo = default(RaycastHit);
				// Wall probes snap the blob to xray from the hit point, but report hitx only when
				// facing that wall, so a wall behind does not reverse it.
				if (Physics.Linecast(transform.position, new Vector3(transform.position.x + xray, transform.position.y, transform.position.z), out hitInfo, layerMask))
				{
					Vector3 rightPosition = transform.position;
					rightPosition.x = hitInfo.point.x - xray;
					transform.position = rightPosition;
					if (dir == 1)
					{
						hitx = 1;
					}
				}
				if (Physics.Linecast(transform.position, new Vector3(transform.position.x - xray, transform.position.y, transform.position.z), out hitInfo, layerMask))
				{
					Vector3 leftPosition = transform.position;
					leftPosition.x = hitInfo.point.x + xray;
					transform.position = leftPosition;
					if (dir == 0)
					{
						hitx = -1;
					}
				}
				// fground is cleared every frame and set only on probe frames, so a ledge result
				// lasts for one frame's movement.
				fground = 0;
				up += 1;
				if (up >= 3)
				{
					up = 0;
					if (dir == 1)
					{
						if (grounded)
						{
							// Diagonal from 1 above the blob to 1.5 ahead and 1.8 below; no hit
							// means no floor ahead.
							if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x + 1.5f, transform.position.y - 1.8f, transform.position.z), out hitInfo, layerMask))
							{
								fground = 1;
							}
						}
					}
					if (dir == 0)
					{
						if (grounded)
						{
							if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x - 1.5f, transform.position.y - 1.8f, transform.position.z), out hitInfo, layerMask))
							{
								fground = -1;
							}
						}
					}
				}
				// One-unit downward linecast; the result is used by the next frame's knockback and
				// animation code.
				grounded = false;
				if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), out hitInfo, layerMask))
				{
					grounded = true;
				}
			}
		}
	}

	/// <summary>
	/// Dying spin: hp drains 20 per second and the blob turns 800 degrees per second; from hp 0 it
	/// passes -6 after about 0.3 s and is destroyed.
	/// </summary>
	public virtual void Kill()
	{
		M.Animate(ani, 0.4f, 0.2f, "ouch");
		hp -= 20 * Time.deltaTime;
		transform.Rotate(0, 800 * Time.deltaTime, 0);
		mspeed = 0;
		// A tiny positive value keeps gravity working and leaves jumpy above -3, so the first
		// jump-animation test stays true.
		jumpy = 0.0001f;
		if (!(hp >= -6))
		{
			M.Effect("whack1", new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 0);
			PlaySFX.Play(M.player, "bang2");
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Ignores contacts while moving upward.
		if (!(hit.moveDirection.y <= 0.01f))
		{
			return;
		}
		// Only a steep downward move onto a surface facing mostly up (normal y above 0.9) counts
		// as standing on a platform.
		if (!(hit.moveDirection.y >= -0.9f))
		{
			if (!(hit.normal.y <= 0.9f))
			{
				activePlatform = hit.collider.transform;
			}
		}
	}

	/// <summary>
	/// Starting state; hp 2 means one stomp (which removes 2) or two knockbacks (1 each) start
	/// Kill.
	/// </summary>
	public virtual void Main()
	{
		jumpy = 0;
		grounded = true;
		mspeed = 0;
		dir = 1;
		cdir = 0;
		cmov = 0;
		cani = 0;
		hitx = 0;
		fground = 0;
		whack = 0;
		wtim = 0;
		hp = 2;
	}
}
