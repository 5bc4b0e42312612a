/*
 * Drives a 2D character's physics body and its jump animation. FixedUpdate probes a small circle
 * at m_GroundCheck to set m_Grounded and invokes OnLandEvent when ground is touched after a step
 * without it. For the player, it also moves the animator into and out of its jump state. Move is
 * called from PlayerMovement.FixedUpdate: it eases horizontal velocity toward move * 10 with
 * SmoothDamp, slows movement and disables a collider while crouching, flips the sprite to face the
 * direction of travel, and starts a jump. The two methods share m_Grounded, so Move can jump only
 * after a FixedUpdate has seen ground.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CharacterController2D : MonoBehaviour
{
	[Serializable]
	public class BoolEvent : UnityEvent<bool>
	{
	}

	[SerializeField]
	private float m_JumpForce = 400f;

	[Range(0f, 1f), SerializeField]
	private float m_CrouchSpeed = 0.36f;

	[Range(0f, 0.3f), SerializeField]
	private float m_MovementSmoothing = 0.05f;

	[SerializeField]
	private bool m_AirControl;

	[SerializeField]
	private LayerMask m_WhatIsGround;

	[SerializeField]
	private Transform m_GroundCheck;

	[SerializeField]
	private Transform m_CeilingCheck;

	[SerializeField]
	private Collider2D m_CrouchDisableCollider;

	public Animator m_Anim;

	/// <summary>
	/// Radius of the ground probe around m_GroundCheck; at 0.02 units only colliders almost
	/// touching that point count.
	/// </summary>
	private const float k_GroundedRadius = 0.02f;

	public bool m_Grounded;

	private const float k_CeilingRadius = 0.2f;

	private Rigidbody2D m_Rigidbody2D;

	public bool m_FacingRight = true;

	/// <summary>
	/// SmoothDamp's running velocity must persist between calls, so it is kept as a field.
	/// </summary>
	private Vector3 m_Velocity = Vector3.zero;

	public bool isPlayer = true;

	public HealthScript hs;

	[Header("Events")]
	[Space]
	public UnityEvent OnLandEvent;

	public CharacterController2D.BoolEvent OnCrouchEvent;

	private bool m_wasCrouching;

	private void Awake()
	{
		this.m_Rigidbody2D = base.GetComponent<Rigidbody2D>();
		if (this.OnLandEvent == null)
		{
			this.OnLandEvent = new UnityEvent();
		}
		if (this.OnCrouchEvent == null)
		{
			this.OnCrouchEvent = new CharacterController2D.BoolEvent();
		}
	}

	private void FixedUpdate()
	{
		bool wasGrounded = this.m_Grounded;
		// Grounded is recomputed from scratch each step; wasGrounded keeps the previous value so
		// the land event needs a false-to-true change.
		this.m_Grounded = false;
		Collider2D[] colliders = Physics2D.OverlapCircleAll(this.m_GroundCheck.position, k_GroundedRadius, this.m_WhatIsGround);
		for (int i = 0; i < colliders.Length; i++)
		{
			// The character's own collider is skipped so it cannot count as its own ground.
			if (colliders[i].gameObject != base.gameObject)
			{
				this.m_Grounded = true;
				if (!wasGrounded)
				{
					this.OnLandEvent.Invoke();
				}
			}
		}
		// The animator is read only for the player, so non-player characters do not need m_Anim.
		AnimatorStateInfo currentAnimatorStateInfo = this.isPlayer ? this.m_Anim.GetCurrentAnimatorStateInfo(0) : default(AnimatorStateInfo);
		if (this.isPlayer && !currentAnimatorStateInfo.IsName("jump"))
		{
			// The player goes into the jump animation when airborne and not in a hit reaction; hs
			// must be assigned for the player.
			if (!this.m_Grounded && !this.hs.hitted)
			{
				this.m_Anim.SetTrigger("Remu2Jump");
			}
		}
		else if (this.isPlayer)
		{
			currentAnimatorStateInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
			// When the player is back on ground while the jump state plays, this trigger leaves
			// that state.
			if (currentAnimatorStateInfo.IsName("jump") && this.m_Grounded)
			{
				this.m_Anim.SetTrigger("Jump2Remu");
			}
		}
	}

	public void Move(float move, bool crouch, bool jump)
	{
		if (this.m_Grounded || this.m_AirControl)
		{
			if (crouch)
			{
				if (!this.m_wasCrouching)
				{
					this.m_wasCrouching = true;
					this.OnCrouchEvent.Invoke(true);
				}
				// Crouching scales the input: for example, a move of 0.4 with m_CrouchSpeed 0.36
				// becomes 0.144.
				move *= this.m_CrouchSpeed;
				if (this.m_CrouchDisableCollider != null)
				{
					this.m_CrouchDisableCollider.enabled = false;
				}
			}
			else
			{
				if (this.m_CrouchDisableCollider != null)
				{
					this.m_CrouchDisableCollider.enabled = true;
				}
				if (this.m_wasCrouching)
				{
					this.m_wasCrouching = false;
					this.OnCrouchEvent.Invoke(false);
				}
			}
			// Only x is targeted and the current y is kept, so gravity and jumps are unaffected.
			// For example, a move of 0.4 gives a target x speed of 4.
			Vector3 targetVelocity = new Vector2(move * 10f, this.m_Rigidbody2D.velocity.y);
			this.m_Rigidbody2D.velocity = Vector3.SmoothDamp(this.m_Rigidbody2D.velocity, targetVelocity, ref this.m_Velocity, this.m_MovementSmoothing);
			// A move of exactly 0 keeps the current facing.
			if (move > 0f && !this.m_FacingRight)
			{
				this.Flip();
			}
			else if (move < 0f && this.m_FacingRight)
			{
				this.Flip();
			}
		}
		if (this.m_Grounded && jump)
		{
			// Clearing m_Grounded blocks a second jump until the probe finds ground again. Gravity
			// is switched off with an upward speed of 5; PlayerMovement sets gravityScale back to
			// 3 after 0.25 s or on release, which bounds the rise.
			this.m_Grounded = false;
			this.m_Rigidbody2D.gravityScale = 0f;
			this.m_Rigidbody2D.velocity = new Vector2(0f, 5f);
		}
	}

	private void Flip()
	{
		// Facing is mirrored by negating the x scale, which also mirrors child objects.
		// WeaponScript uses the sign of its target's x scale as the shot direction.
		this.m_FacingRight = !this.m_FacingRight;
		Vector3 localScale = base.transform.localScale;
		localScale.x *= -1f;
		base.transform.localScale = localScale;
	}
}
