// Stand-in for CharacterMotor, the Unity engine's standard character script, with the game's own
// fields djump and isvel. It drives the CharacterController on its object each physics step: sideways
// speed toward inputMoveDirection, a pending djump, gravity, the move itself, and riding a platform.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10;
	public float maxGroundAcceleration = 30;
	public float maxAirAcceleration = 20;
	public float gravity = 10;
	public float maxFallSpeed = 20;
	public Vector3 velocity;
}

[Serializable]
public class CharacterMotorJumping
{
	public bool enabled = true;
	public bool jumping;
}

[Serializable]
public class CharacterMotorMovingPlatform
{
	public bool enabled = true;
	public Vector3 platformVelocity;
	public Transform activePlatform;
	internal Vector3 lastPosition;
}

[Serializable]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	public bool grounded;
	/// <summary>A vertical speed that the next step applies once, then clears to 0.</summary>
	public float djump;
	/// <summary>The velocity actually moved in the last step.</summary>
	public Vector3 isvel;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();

	/// <summary>There are no slopes on box colliders.</summary>
	public bool IsSliding() => false;

	void FixedUpdate()
	{
		float dt = Time.deltaTime;
		if (dt <= 0) return;
		var cc = GetComponent<CharacterController>();
		var start = transform.position;
		var p = movingPlatform;
		if (p.enabled && p.activePlatform)
		{
			var moved = p.activePlatform.position - p.lastPosition;
			p.platformVelocity = moved / dt;
			cc.Move(moved);
		}
		else p.platformVelocity = Vector3.zero;
		var v = movement.velocity;
		float want = inputMoveDirection.x * movement.maxForwardSpeed;
		float step = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt;
		v.x = Math.Abs(want - v.x) <= step ? want : v.x + Math.Sign(want - v.x) * step;
		if (djump != 0) { v.y = djump; djump = 0; }
		v.y = Math.Max(v.y - movement.gravity * dt, -movement.maxFallSpeed);
		var before = transform.position;
		var flags = cc.Move(v * dt);
		var real = (transform.position - before) / dt;
		if ((flags & CollisionFlags.Sides) != 0) v.x = real.x;
		if ((flags & CollisionFlags.Above) != 0 && v.y > 0) v.y = 0;
		grounded = (flags & CollisionFlags.Below) != 0;
		p.activePlatform = null;
		if (grounded)
		{
			v.y = 0;
			jumping.jumping = false;
			RaycastHit hit;
			if (Physics.Linecast(transform.position, transform.position + Vector3.up * -(cc.height / 2 + 0.1f), out hit)) p.activePlatform = hit.transform;
			if (p.activePlatform) p.lastPosition = p.activePlatform.position;
		}
		movement.velocity = v;
		isvel = (transform.position - start) / dt;
	}
}
