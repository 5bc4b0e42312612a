/*
 * Reads player input each frame and drives CharacterController2D, the animator and the
 * AudioSource. Update first handles the hit state: it stops upward motion, restores gravity, plays
 * the hit sound once and ends the state when its clip finishes. Unless the player is hit or
 * canmove is false, Update then turns the horizontal axis into horizontalMove, sets the run sound
 * and animator flag, and latches jump and crouch. FixedUpdate passes these values to
 * controller.Move and limits how long a jump keeps gravity off. HealthScript reads ifOnHit and
 * clears crouch, and this class clears hs.hitted when the hit state ends.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public CharacterController2D controller;

	private float horizontalMove;

	public Animator m_Anim;

	private bool jump;

	public bool crouch;

	public Rigidbody2D m_RigidBody;

	public bool ifOnHit;

	public AudioSource music;

	public AudioClip run;

	public AudioClip hit;

	public AudioClip Aujump;

	public int k;

	private float speedx;

	public float runSpeed = 20f;

	private float start;

	private float end;

	private bool hasjumped;

	private bool miaobiao = true;

	public bool canmove = true;

	public HealthScript hs;

	private void Awake()
	{
		// The music field is replaced by this object's own AudioSource, so one must be attached.
		this.music = base.gameObject.GetComponent<AudioSource>();
		this.music.playOnAwake = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
		AnimatorStateInfo currentAnimatorStateInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("onHit"))
		{
			this.music.loop = false;
			this.music.clip = this.hit;
			// k lets the hit sound play once per hit state; it returns to 0 when the state ends.
			if (!this.music.isPlaying && this.k == 0)
			{
				this.music.Play();
				this.k++;
			}
			this.ifOnHit = true;
			this.crouch = false;
			// Gravity is restored because a jump may have set it to 0. Upward speed is removed so
			// a hit ends the rise; a falling player keeps vertical speed but loses horizontal
			// speed.
			this.m_RigidBody.gravityScale = 3f;
			if (this.m_RigidBody.velocity.y > 0f)
			{
				this.m_RigidBody.velocity = Vector2.zero;
			}
			else if (this.m_RigidBody.velocity.y < 0f)
			{
				this.m_RigidBody.velocity = new Vector2(0f, this.m_RigidBody.velocity.y);
			}
			// normalizedTime reaches 1 when the clip has played once through, which ends the hit
			// state.
			if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.m_Anim.SetTrigger("notOnHit");
			}
		}
		else
		{
			this.hs.hitted = false;
			this.ifOnHit = false;
			this.k = 0;
		}
		if (!this.ifOnHit && this.canmove)
		{
			// For keyboard input GetAxisRaw gives -1, 0 or 1, so horizontalMove is 0 or plus or
			// minus runSpeed (20 by default).
			this.horizontalMove = Input.GetAxisRaw("Horizontal") * this.runSpeed;
			if (Input.GetAxisRaw("Horizontal") == 1f && this.controller.m_Grounded)
			{
				this.music.loop = true;
				this.music.clip = this.run;
				if (!this.music.isPlaying)
				{
					this.music.Play();
				}
				currentAnimatorStateInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
				if (currentAnimatorStateInfo.IsName("attack1") || currentAnimatorStateInfo.IsName("attack2") || currentAnimatorStateInfo.IsName("attack3"))
				{
					this.m_Anim.SetTrigger("Attack2Run");
				}
				else
				{
					this.m_Anim.SetBool("Remu2RunRight", true);
				}
			}
			else if (Input.GetKeyUp(KeyCode.D))
			{
				this.music.Stop();
				this.m_Anim.SetBool("Remu2RunRight", false);
			}
			else if (Input.GetAxisRaw("Horizontal") == -1f && this.controller.m_Grounded)
			{
				// Running left sets the same run flag as running right; facing is handled by
				// CharacterController2D.Flip.
				this.music.clip = this.run;
				if (!this.music.isPlaying)
				{
					this.music.Play();
				}
				currentAnimatorStateInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
				if (currentAnimatorStateInfo.IsName("attack1") || currentAnimatorStateInfo.IsName("attack2") || currentAnimatorStateInfo.IsName("attack3"))
				{
					this.m_Anim.SetTrigger("Attack2Run");
				}
				else
				{
					this.m_Anim.SetBool("Remu2RunRight", true);
				}
			}
			else if (Input.GetKeyUp(KeyCode.A))
			{
				this.music.Stop();
				this.m_Anim.SetBool("Remu2RunRight", false);
			}
			if (Input.GetButtonDown("Jump"))
			{
				// jump stays true until FixedUpdate clears it, so a press between physics steps is
				// not lost.
				this.jump = true;
				this.music.Stop();
				this.music.loop = false;
				this.music.clip = this.Aujump;
				this.music.Play();
			}
			if (Input.GetButtonDown("Crouch"))
			{
				this.crouch = true;
			}
			else if (Input.GetButtonUp("Crouch"))
			{
				this.crouch = false;
			}
		}
		if (!this.canmove)
		{
			this.m_Anim.SetBool("Remu2RunRight", false);
			this.m_Anim.SetBool("Remu2RunRight", false);
		}
		// Releasing D or A stops the run sound and animation even while hit or unable to move.
		if (Input.GetKeyUp(KeyCode.D))
		{
			this.music.Stop();
			this.m_Anim.SetBool("Remu2RunRight", false);
		}
		else if (Input.GetKeyUp(KeyCode.A))
		{
			this.music.Stop();
			this.m_Anim.SetBool("Remu2RunRight", false);
		}
	}

	private void FixedUpdate()
	{
		bool jumpHeld = Input.GetButton("Jump");
		// hasjumped makes one press count once. Only a step with Jump released clears it.
		if (jumpHeld && !this.hasjumped)
		{
			this.jump = true;
			// miaobiao set means no jump timer is running, so only the first step of a press
			// records start.
			if (this.miaobiao)
			{
				this.start = Time.time;
				this.miaobiao = false;
			}
			this.hasjumped = true;
		}
		if (!this.ifOnHit && this.canmove)
		{
			this.controller.Move(this.horizontalMove * Time.fixedDeltaTime, this.crouch, this.jump);
		}
		this.end = Time.time;
		// Example: the press is first seen at t = 1.00. Steps up to 1.25 keep jump true while Jump
		// is held; the first step after 1.25, or any step with Jump released, restores
		// gravityScale 3 and clears jump. That bounds the gravity-free rise at speed 5 to about
		// 0.25 s.
		if (this.end - this.start > 0.25f)
		{
			this.m_RigidBody.gravityScale = 3f;
			this.jump = false;
			this.miaobiao = true;
		}
		else
		{
			if (!jumpHeld)
			{
				this.speedx = this.m_RigidBody.velocity.x;
				this.m_RigidBody.gravityScale = 3f;
				this.jump = false;
				this.miaobiao = true;
			}
		}
		if (!jumpHeld)
		{
			this.hasjumped = false;
		}
	}
}
