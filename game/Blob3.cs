/*
 * Runs a small patrolling enemy each frame. It falls under gravity, hops toward a nearby player,
 * walks, and turns at walls and ledges, using four short linecasts plus a diagonal ledge probe.
 * Update moves the blob first, then runs the state picked by cmov, then the player tests that can
 * change that state, then the death, crush and explosion checks, then animation and facing. It
 * ends with the raycasts, whose results (grounded, hitx, fground, vel) steer the next frame. It
 * reads the player's position and motor through M and writes the player's jump, speed and hurt
 * fields there. Once hp reaches 0, Kill runs every frame and destroys the object after a short
 * spin.
 */
using UnityEngine;

[System.Serializable]
public class Blob3 : MonoBehaviour {
	/// <summary>
	/// Movement state: 0 runs the walking AI, -1 the knockback after a side hit, -2 the stun after
	/// a stomp, and -20 is set while dying. For cani and cdir, only 0 lets the normal animation and
	/// facing blocks run.
	/// </summary>
	public int cmov = 0;
	public int cdir = 0;
	/// <summary>
	/// Hop timer that rises by 30 per second only while grounded and stops rising at 30. At 7
	/// (about 0.23 s) a hop at the player is allowed, and at 20 (about 0.67 s) a patrol step is
	/// allowed.
	/// </summary>
	public float ai1 = 0f;
	public float mspeed = 0;
	public int cani = 0;
	/// <summary>
	/// Vertical speed. Gravity lowers it by 25 per second, scaled for water, and the blob moves
	/// djump*1.2 units per second.
	/// </summary>
	public float djump = 0;
	/// <summary>
	/// xray and yray are the linecast lengths sideways and vertically. After a hit, the position is
	/// snapped so this gap is kept from the surface.
	/// </summary>
	public float xray = 0.7f;
	public float yray = 0.6f;
	public int dir = 1;
	public int hitx = 0;
	public int hity = 0;
	/// <summary>
	/// Set to 3 on a floor hit and lowered by 1 each frame, so the AI and animation still treat the
	/// blob as grounded for three frames after its last contact.
	/// </summary>
	public int grounded=0;
	/// <summary>
	/// lefty, righty, fronty and backy are rotations for the blob2 child, built in Awake. Update
	/// lerps toward righty or lefty depending on dir.
	/// </summary>
	public Quaternion lefty;
	public Quaternion righty;
	public Quaternion fronty;
	public Quaternion backy;
	public GameObject ani;
	public Transform lasttrans;
	public Vector3 last;
	/// <summary>
	/// How far the platform under the blob moved since last frame. Translate adds it so the blob
	/// rides the platform, and a nonzero value also keeps a distant blob updating.
	/// </summary>
	public Vector3 vel;
	/// <summary>
	/// Set to 1 or -1 when the ledge probe finds no ground to the right or left. It is reset every
	/// frame, so it is nonzero only just after a probe frame.
	/// </summary>
	public int fground = 0;
	public int up=0;
	/// <summary>
	/// 1 or -1 requests a knockback to the right or left, and 2 marks that impulse as applied. It
	/// then climbs until the stun or knockback ends.
	/// </summary>
	public float whack=0;
	/// <summary>
	/// A side hit costs 1 and a stomp costs 2, so the default of 2 survives one side hit but not a
	/// stomp.
	/// </summary>
	public float hp = 2;
	/// <summary>
	/// Interaction cooldown, drained at 10 per second: 2 lasts 0.2 s and 4 lasts 0.4 s. While it is
	/// positive, no hit, bounce or contact damage happens.
	/// </summary>
	public float wtim = 0;
	/// <summary>
	/// 1 after WaterCheck reports 2 and 0 after it reports 1. Any other result keeps the previous
	/// value.
	/// </summary>
	public int water = 0;
	/// <summary>
	/// Crush counters for side and vertical contacts. Each frame subtracts 1 and each hitting ray
	/// adds 1, so they only grow when opposite rays hit together, and reaching 4 sets hp to 0.
	/// </summary>
	public int wallkill = 0;
	public int wallkill2 = 0;

	/// <summary>
	/// Each heading starts from the child's current rotation with only the Y Euler angle replaced,
	/// and the start pose is restored at the end.
	/// </summary>
	public virtual void Awake ()
	{
		// A child named blob2 must exist. If FindChild returns null, reading gameObject throws.
		ani = transform.FindChild("blob2").gameObject;
		Quaternion startrot;
		startrot = ani.transform.rotation;
		Quaternion rightrot;
		rightrot = ani.transform.rotation;
		Vector3 righteuler;
		righteuler = rightrot.eulerAngles;
		righteuler.y = 160;
		rightrot.eulerAngles = righteuler;
		ani.transform.rotation = rightrot;
		righty = ani.transform.rotation;
		Quaternion leftrot;
		leftrot = ani.transform.rotation;
		Vector3 lefteuler;
		lefteuler = leftrot.eulerAngles;
		lefteuler.y = -160;
		leftrot.eulerAngles = lefteuler;
		ani.transform.rotation = leftrot;
		lefty = ani.transform.rotation;
		ani.transform.rotation = startrot;
		Quaternion frontrot;
		frontrot = ani.transform.rotation;
		Vector3 fronteuler;
		fronteuler = frontrot.eulerAngles;
		fronteuler.y = 180;
		frontrot.eulerAngles = fronteuler;
		ani.transform.rotation = frontrot;
		fronty = ani.transform.rotation;
		Quaternion backrot;
		backrot = ani.transform.rotation;
		Vector3 backeuler;
		backeuler = backrot.eulerAngles;
		backeuler.y = 0;
		backrot.eulerAngles = backeuler;
		ani.transform.rotation = backrot;
		backy = ani.transform.rotation;
		ani.transform.rotation = startrot;
	}
	
	public virtual void Update ()
	{
		// After the first second, a living blob that rides no platform and is over 35 units from
		// the player skips the whole frame. For example, at distance 40 with vel zero and hp 2, it
		// neither falls nor animates.
		if (Time.timeSinceLevelLoad > 1) {
			if (vel.x == 0 && vel.y == 0) {
				if (Vector2.Distance (new Vector2 (M.player.position.x, M.player.position.y), new Vector2 (transform.position.x, transform.position.y)) <= 35) {
				} else {
					if (hp <= 0) {
					} else {
						return;
					}
				}
			}
		}
		float wscale;
		int wat;
		Vector3 zpos;
		zpos = transform.position;
		zpos.z = 0;
		transform.position = zpos;
		wat = M.WaterCheck (transform.position.x, (int)transform.position.y);
		if (wat == 1) {
			water = 0;
		}
		if (wat == 2) {
			water = 1;
		}
		// wscale scales gravity and horizontal speed: 1 on land, 0.7 in water.
		wscale = 0;
		if (water == 0) {
			wscale = 1;
		}
		if (water == 1) {
			wscale = 0.7f;
		}
		// Gravity stops once djump drops below -9, capping the fall near 10.8 units per second
		// after the 1.2 factor.
		if (djump < -9) {
		} else {
			djump -= 25 * Time.deltaTime * wscale;
		}
		// Horizontal speed is mspeed*10 units per second: a 0.6 step moves 6 units per second on
		// land and 4.2 in water.
		transform.Translate (mspeed * Time.deltaTime * 10 * wscale, djump * Time.deltaTime * 1.2f, 0);
		transform.Translate (vel);
		if (cmov == 0) {
			if (grounded > 0) {
				if (ai1 >= 30) {
				} else {
					ai1 += Time.deltaTime * 30;
				}
			}
			// Within 8.6 units, once ai1 reaches 7, the blob hops toward the player with djump 5
			// to 13 and speed 0.61. The integer Random.Range excludes 9, and the first branch
			// zeroes ai1, so the second can't also fire.
			if (Vector2.Distance (new Vector2 (M.player.position.x, M.player.position.y), new Vector2 (transform.position.x, transform.position.y)) >= 8.6f) {
			} else {
				if (ai1 < 7) {
				} else {
					if (M.player.position.x >= transform.position.x) {
					} else {
						ai1 = 0;
						grounded = 0;
						djump = 5 + Random.Range (0, 9);
						mspeed = -0.61f;
					}
				}
				if (ai1 < 7) {
				} else {
					if (M.player.position.x < transform.position.x) {
					} else {
						ai1 = 0;
						grounded = 0;
						djump = 5 + Random.Range (0, 9);
						mspeed = 0.61f;
					}
				}
			}
			// If no hop zeroed ai1, at 20 it takes a patrol step at 0.6 in the direction of dir.
			if (ai1 < 20) {
			} else {
				if (dir == 1) {
					ai1 = 0;
					grounded = 0;
					mspeed = 0.6f;
				}
			}
			if (ai1 < 20) {
			} else {
				if (dir == 0) {
					ai1 = 0;
					grounded = 0;
					mspeed = -0.6f;
				}
			}
			// Reverses when moving into the wall found by last frame's side ray, or when grounded
			// and heading toward a reported ledge.
			if (hitx > 0) {
				if (mspeed <= 0) {
				} else {
					mspeed *= -1;
				}
			}
			if (hitx < 0) {
				if (mspeed >= 0) {
				} else {
					mspeed *= -1;
				}
			}
			if (fground > 0) {
				if (mspeed <= 0) {
				} else {
					if (grounded > 0) {
						mspeed *= -1;
					}
				}
			}
			if (fground < 0) {
				if (mspeed >= 0) {
				} else {
					if (grounded > 0) {
						mspeed *= -1;
					}
				}
			}
			// Ground friction moves speed toward 0 at 1.5 per second while the blob is not rising.
			// The dead zone below then zeroes any speed under 0.2, so a 0.6 step stops after about
			// 0.27 s.
			if (grounded > 0) {
				if (djump >= 0) {
				} else {
					if (mspeed <= 0) {
					} else {
						mspeed -= Time.deltaTime * 1.5f;
					}
				}
			}
			if (grounded > 0) {
				if (djump >= 0) {
				} else {
					if (mspeed >= 0) {
					} else {
						mspeed += Time.deltaTime * 1.5f;
					}
				}
			}
			if (mspeed >= 0.2f) {
			} else {
				if (mspeed <= -0.2f) {
				} else {
					mspeed = 0;
				}
			}
		}
		// Stun: motion is frozen while whack climbs from 2 at 10 per second. After about 0.2 s the
		// blob loses 2 hp and returns to normal AI with a random hop timer from 0 to 5.
		if (cmov != -2) {
		} else {
			mspeed = 0;
			djump = 0;
			M.Animate (ani, 0.4f, 0.2f, "falling");
			whack += 10 * Time.deltaTime;
			if (whack <= 4) {
			} else {
				whack = 0;
				hp--;
				hp--;
				cani = 0;
				cmov = 0;
				cdir = 0;
				ai1 = Random.Range (0, 6);
			}
		}
		// Knockback: facing is held while the child spins. The 1 or -1 impulse is applied once,
		// because whack is raised to 2 right after.
		if (cmov != -1) {
		} else {
			cdir = 1;
			ai1 = Random.Range (0, 6);
			ani.transform.Rotate (0, 500 * Time.deltaTime, 0);
			M.Animate (ani, 0.4f, 0.2f, "jumping");
			if (whack != -1) {
			} else {
				mspeed = -0.7f;
				djump = 10;
				dir = 0;
				hp--;
				grounded = 0;
			}
			if (whack != 1) {
			} else {
				mspeed = 0.7f;
				djump = 10;
				dir = 1;
				hp--;
				grounded = 0;
			}
			if (whack >= 2) {
			} else {
				whack = 2;
			}
			// After landing, whack climbs 20 per second, so the state ends about 0.05 s after it
			// passes 3. Wall hits meanwhile bounce the blob back at half speed.
			if (grounded <= 0) {
			} else {
				whack += 20 * Time.deltaTime;
			}
			if (hitx != 1) {
			} else {
				if (mspeed <= 0) {
				} else {
					mspeed *= -0.5f;
				}
			}
			if (hitx != -1) {
			} else {
				if (mspeed >= 0) {
				} else {
					mspeed *= -0.5f;
				}
			}
			if (grounded <= 0) {
			} else {
				if (whack <= 3) {
				} else {
					cmov = 0;
					cani = 0;
					mspeed = 0;
					cdir = 0;
				}
			}
		}
		// Stomp: when M.cmov is 2 and the airborne player is within 1.9 sideways and 1.2 to 4
		// above, the player bounces with djump 18 and the blob is stunned.
		if (wtim > 0) {
		} else {
			if (M.cmov != 2) {
			} else {
				if (M.motor.grounded) {
				} else {
					if (M.player.position.x <= transform.position.x - 1.9f) {
					} else {
						if (M.player.position.x >= transform.position.x + 1.9f) {
						} else {
							if (M.player.position.y <= transform.position.y + 1.2f) {
							} else {
								if (M.player.position.y >= transform.position.y + 4) {
								} else {
									wtim = 2;
									M.Effect ("whack1", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), 0);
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
		// Side hit while M.cmov is 1: a player up to 2.4 to the left is pushed left and the blob
		// is knocked right. The next block mirrors this, and the wtim of 4 set here keeps both
		// from firing in one frame.
		if (M.cmov != 1) {
		} else {
			if (wtim > 0) {
			} else {
				if (M.player.position.x <= transform.position.x - 2.4f) {
				} else {
					if (M.player.position.x >= transform.position.x + 0) {
					} else {
						if (M.player.position.y <= transform.position.y - 2.5f) {
						} else {
							if (M.player.position.y >= transform.position.y + 3.7f) {
							} else {
								M.mspeed = -0.7f;
								M.motor.movement.velocity.x = -8;
								M.Effect ("whack1", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), 0);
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
		if (M.cmov != 1) {
		} else {
			if (wtim > 0) {
			} else {
				if (M.player.position.x <= transform.position.x - 0) {
				} else {
					if (M.player.position.x >= transform.position.x + 2.4f) {
					} else {
						if (M.player.position.y <= transform.position.y - 2.5f) {
						} else {
							if (M.player.position.y >= transform.position.y + 3.7f) {
							} else {
								M.mspeed = 0.7f;
								M.motor.movement.velocity.x = 8;
								M.Effect ("whack1", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), 0);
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
		// With M.cmov at 0, no jump impulse and an airborne player within 1.6 sideways and 1.2 to
		// 4 above, the player is launched with djump 25. The blob takes no damage.
		if (wtim > 0) {
		} else {
			if (M.cmov != 0) {
			} else {
				if (M.motor.djump != 0) {
				} else {
					if (M.motor.isvel.y > 3) {
					} else {
						if (M.motor.grounded) {
						} else {
							if (M.player.position.x <= transform.position.x - 1.6f) {
							} else {
								if (M.player.position.x >= transform.position.x + 1.6f) {
								} else {
									if (M.player.position.y <= transform.position.y + 1.2f) {
									} else {
										if (M.player.position.y >= transform.position.y + 4) {
										} else {
											wtim = 2;
											M.Effect ("whack1", new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z), 0);
                                            PlaySFX.Play(M.player, "ouch1");
                                            M.fulljump = 1;
											M.motor.djump = 25;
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
		}
		if (hp <= 0) {
		} else {
			if (M.ouch > 0 || wtim > 0) {
			} else {
				// Contact damage tests both the player's position and a point one unit above it
				// against a 1.9 radius. It is skipped while the player's ouch timer or the blob's
				// cooldown runs, or once the blob's hp is 0 or below.
				if (Vector2.Distance (new Vector2 (M.player.position.x, M.player.position.y - 0), new Vector2 (transform.position.x, transform.position.y)) < 1.9f || Vector2.Distance (new Vector2 (M.player.position.x, M.player.position.y + 1), new Vector2 (transform.position.x, transform.position.y)) < 1.9f) {
					M.hurt = 1;
					M.Effect("whack1",M.player.position,0);
				}
			}
		}
		if (wtim <= 0) {
		} else {
			wtim -= 10 * Time.deltaTime;
		}
		// Dying: -20 in all three state fields stops the AI, animation and facing blocks.
		if (hp > 0) {
		} else {
			cani = -20;
			cmov = -20;
			cdir = -20;
			Kill ();
		}
		// These checks see the counts from earlier frames. With both side rays hitting every
		// frame, the count nets +1 per frame, so hp drops to 0 on about the fifth frame.
		if (wallkill <= 0) {
		} else {
			wallkill -= 1;
		}
		if (wallkill < 4) {
		} else {
			if (hp <= 0) {
			} else {
				hp = 0;
			}
		}
		if (wallkill2 <= 0) {
		} else {
			wallkill2 -= 1;
		}
		if (wallkill2 < 4) {
		} else {
			if (hp <= 0) {
			} else {
				hp = 0;
			}
		}
		if (M.explode < 1) {
		} else {
			if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), new Vector2 (M.epos.x, M.epos.y)) > M.edist * 1f) {
			} else {
				hp = 0;
			}
		}
		// Only when cani is 0: jumping with no ground frames left, stopped when grounded at zero
		// speed, and walking otherwise.
		if (cani != 0) {
		} else {
			if (grounded != 0) {
			} else {
				M.Animate (ani, 0.3f, 0.4f, "jumping");
			}
		}
		if (cani != 0) {
		} else {
			if (grounded <= 0) {
			} else {
				if (mspeed != 0) {
				} else {
					M.Animate (ani, 0.3f, 0.4f, "stopped");
				}
			}
		}
		if (cani != 0) {
		} else {
			if (grounded <= 0) {
			} else {
				if (mspeed == 0) {
				} else {
					M.Animate (ani, 0.4f, 0.3f, "walking");
				}
			}
		}
		// dir follows the sign of mspeed and keeps its old value at zero speed.
		if (cdir != 0) {
		} else {
			if (mspeed <= 0) {
			} else {
				dir = 1;
			}
		}
		if (cdir != 0) {
		} else {
			if (mspeed >= 0) {
			} else {
				dir = 0;
			}
		}
		if (cdir != 0) {
		} else {
			if (dir != 1) {
			} else {
				ani.transform.rotation = Quaternion.Lerp (ani.transform.rotation, righty, 10 * Time.deltaTime);
			}
		}
		if (cdir != 0) {
		} else {
			if (dir != 0) {
			} else {
				ani.transform.rotation = Quaternion.Lerp (ani.transform.rotation, lefty, 10 * Time.deltaTime);
			}
		}
		// Every bit except 256 is set, so the linecasts ignore layer 8.
		var layermask = 256;
		layermask = ~layermask;
		hitx = 0;
		RaycastHit hit;
		if (grounded <= 0) {
		} else {
			grounded -= 1;
		}
		// No platform motion carries the blob unless the ray below finds the same one again.
		vel = Vector3.zero;
		// Floor ray: grounded is refreshed only when not rising, so a hop isn't cancelled. The
		// position is snapped 0.005 inside the ray's reach so next frame's ray still hits, and the
		// fall speed is clamped to -1.
		if (Physics.Linecast (transform.position, new Vector3 (transform.position.x, transform.position.y - yray, transform.position.z), out hit, layermask)) {
			if (djump > 0) {
			} else {
				grounded = 3;
			}
			Vector3 pos;
			pos = transform.position;
			pos.y = hit.point.y + yray - 0.005f;
			transform.position = pos;
			if (djump >= -1) {
			} else {
				djump = -1;
			}
			// Platform motion is measured only when the same transform was under the blob last
			// frame, so landing on a new object gives no jolt.
			if (lasttrans != hit.transform) {
			} else {
				vel = hit.transform.position - last;
			}
			lasttrans = hit.transform;
			last = hit.transform.position;
			wallkill2 += 1;
		}
		// Ceiling ray: the blob is pushed below the hit and its upward speed is cut to at most
		// 0.2.
		if (Physics.Linecast (transform.position, new Vector3 (transform.position.x, transform.position.y + yray, transform.position.z), out hit, layermask)) {
			Vector3 pos;
			pos = transform.position;
			pos.y = hit.point.y - yray;
			transform.position = pos;
			if (djump <= 0.2f) {
			} else {
				djump = 0.2f;
			}
			wallkill2 += 1;
		}
		if (Physics.Linecast (transform.position, new Vector3 (transform.position.x + xray, transform.position.y, transform.position.z), out hit, layermask)) {
			Vector3 pos;
			pos = transform.position;
			pos.x = hit.point.x - xray;
			transform.position = pos;
			hitx = 1;
			wallkill += 1;
		}
		if (Physics.Linecast (transform.position, new Vector3 (transform.position.x - xray, transform.position.y, transform.position.z), out hit, layermask)) {
			Vector3 pos;
			pos = transform.position;
			pos.x = hit.point.x + xray;
			transform.position = pos;
			hitx = -1;
			wallkill += 1;
		}
		fground = 0;
		// Every third frame, while grounded, a diagonal probe runs from 1 above to 1.5 ahead and
		// 1.8 below. Finding nothing flags a ledge on that side.
		up += 1;
		if (up < 3) {
		} else {
			up = 0;
			if (dir == 1) {
				if (grounded <= 0) {
				} else {
					if (Physics.Linecast (new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), new Vector3 (transform.position.x + 1.5f, transform.position.y - 1.8f, transform.position.z), out hit, layermask)) {
					} else {
						fground = 1;
					}
				}
			}
			if (dir == 0) {
				if (grounded <= 0) {
				} else {
					if (Physics.Linecast (new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), new Vector3 (transform.position.x - 1.5f, transform.position.y - 1.8f, transform.position.z), out hit, layermask)) {
					} else {
						fground = -1;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets the movement, AI, knockback and crush fields; hp, water, vel and the platform
	/// tracking are kept.
	/// </summary>
	public virtual void Main ()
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
	
	/// <summary>
	/// hp keeps falling at 20 per second while the body spins. Once it passes -10 the object is
	/// destroyed, about 0.5 s after starting from 0.
	/// </summary>
	public virtual void Kill ()
	{
		M.Animate (ani, 0.4f, 0.2f, "falling");
		hp -= 20 * Time.deltaTime;
		transform.Rotate (0, 800 * Time.deltaTime, 0);
		mspeed = 0;
		djump = 0;
		if (hp >= -10) {
		} else {
			M.Effect ("whack1", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), 0);
            PlaySFX.Play(M.player, "bang2");
            Destroy (gameObject);
		}
	}
}
