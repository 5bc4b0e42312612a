/*
 * Tracks hit points and reacts to trigger colliders by tag. Projectiles, hair balls and nails deal
 * damage and start the hit animation, heart pickups restore health up to peoplehp, several
 * triggers set public flags, and two tags load scenes. Damage subtracts only while the
 * PlayerMovement found in the parents has ifOnHit false, so no further damage lands during the hit
 * animation. At zero or below, Damage sets the animator's Die flag and calls ondeath. hitted marks
 * a projectile hit: CharacterController2D reads it, and PlayerMovement clears it once the hit
 * state ends.
 */
using System;
using UnityEngine;

public class HealthScript : MonoBehaviour
{
	public int hp = 4;

	public bool isEnemy = true;

	public Animator m_Anim;

	public CharacterController2D characterController2D;

	public bool Shot;

	public velrezoGameManger ondeath;

	public PlayerMovement pm;

	public bool BossActive;

	public bool whetherMove2;

	public bool whetherMove3;

	public bool whetherMove4;

	public bool whetherMove5;

	public bool whetherMove6;

	public bool whetherMove7;

	public bool whetherMove8;

	public bool showTime;

	public GameObject end;

	/// <summary>
	/// Maximum hit points: the cap for healing and the divisor in GetHealthRate.
	/// </summary>
	private int peoplehp = 4;

	public bool hitted;

	private void Start()
	{
		// pm is looked up on this object or a parent; Damage and OnTriggerEnter2D dereference it,
		// so one must exist.
		this.pm = base.gameObject.GetComponentInParent<PlayerMovement>();
	}

	public void Damage(int damageCount)
	{
		// The death check below runs even when the damage was skipped.
		if (!this.pm.ifOnHit)
		{
			this.hp -= damageCount;
		}
		if (this.hp <= 0)
		{
			this.m_Anim.SetBool("Die", true);
			print("Dead");
			this.ondeath.ondeath();
		}
	}

	public float GetHealthRate()
	{
		// hp is cast to float before dividing, so 3 of 4 gives 0.75 rather than 0.
		return (float)this.hp / this.peoplehp;
	}

	private void OnTriggerEnter2D(Collider2D otherCollider)
	{
		// With hp above 0 required, projectiles are neither applied nor consumed after death.
		if (otherCollider.tag == "shot" && this.hp > 0)
		{
			ShotScript shot = otherCollider.gameObject.GetComponent<ShotScript>();
			if (shot != null)
			{
				this.Damage(shot.damage);
				UnityEngine.Object.Destroy(shot.gameObject);
				this.hitted = true;
			}
			// Both projectile scripts are checked, so an object carrying both deals damage twice.
			bulletMover bullet = otherCollider.gameObject.GetComponent<bulletMover>();
			if (bullet != null)
			{
				this.Damage(bullet.damage);
				UnityEngine.Object.Destroy(bullet.gameObject);
				this.hitted = true;
			}
			// The hit animation starts only outside a current hit reaction, and crouch is cleared
			// so the player stands.
			if (this.hp >= 0 && !this.pm.ifOnHit)
			{
				this.m_Anim.SetTrigger("onHit");
				this.pm.crouch = false;
			}
		}
		if (otherCollider.tag == "hairBall")
		{
			hairBallSelfDamage hairBall = otherCollider.gameObject.GetComponent<hairBallSelfDamage>();
			if (hairBall != null)
			{
				this.Damage(hairBall.damage);
				UnityEngine.Object.Destroy(hairBall.gameObject);
			}
			if (this.hp >= 0 && !this.pm.ifOnHit)
			{
				this.m_Anim.SetTrigger("onHit");
				this.pm.crouch = false;
			}
		}
		if (otherCollider.tag == "nail")
		{
			// Nails are not destroyed, and unlike the other sources they trigger the hit animation
			// even during ifOnHit.
			nailSelfDamageScript nail = otherCollider.gameObject.GetComponent<nailSelfDamageScript>();
			if (nail != null)
			{
				this.Damage(nail.damage);
			}
			if (this.hp >= 0)
			{
				this.m_Anim.SetTrigger("onHit");
				this.pm.crouch = false;
			}
		}
		if (otherCollider.tag == "trigger1")
		{
			// Trigger objects are destroyed on first contact, so each one sets its flag once.
			this.BossActive = true;
			UnityEngine.Object.Destroy(otherCollider.gameObject);
		}
		if (otherCollider.tag == "trigger2")
		{
			this.whetherMove2 = true;
			UnityEngine.Object.Destroy(otherCollider.gameObject);
		}
		if (otherCollider.tag == "trigger3")
		{
			this.whetherMove3 = true;
			UnityEngine.Object.Destroy(otherCollider.gameObject);
		}
		if (otherCollider.tag == "trigger4")
		{
			this.whetherMove4 = true;
			UnityEngine.Object.Destroy(otherCollider.gameObject);
		}
		// Healing needs hp below the cap, so a pickup touched at full health stays in the scene.
		if (otherCollider.tag == "hp+" && this.hp < this.peoplehp)
		{
			UnityEngine.Object.Destroy(otherCollider.gameObject);
			this.hp++;
		}
		if (otherCollider.tag == "trigger5")
		{
			UnityEngine.Object.Destroy(otherCollider.gameObject);
			this.whetherMove5 = true;
		}
		if (otherCollider.tag == "trigger6")
		{
			UnityEngine.Object.Destroy(otherCollider.gameObject);
			this.whetherMove6 = true;
		}
		if (otherCollider.tag == "trigger7")
		{
			UnityEngine.Object.Destroy(otherCollider.gameObject);
			this.whetherMove7 = true;
		}
		if (otherCollider.tag == "trigger8")
		{
			UnityEngine.Object.Destroy(otherCollider.gameObject);
			this.whetherMove8 = true;
		}
		if (otherCollider.tag == "end")
		{
			// Scenes are loaded by name and must be included in the build.
			Application.LoadLevel("end");
		}
		if (otherCollider.tag == "back")
		{
			Application.LoadLevel("StartMenu");
		}
		if (otherCollider.tag == "trigger9")
		{
			this.showTime = true;
			UnityEngine.Object.Destroy(otherCollider.gameObject);
		}
	}

	private void Awake()
	{
	}

	private void Update()
	{
	}
}
