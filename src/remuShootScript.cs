/*
 * Runs a three-step attack combo on the animator. Each Fire1 press reads the current state,
 * triggers the next attack, plays the matching clip and asks the WeaponScript on this object to
 * fire, subject to that weapon's cooldown. When an attack state's clip has finished, Update fires
 * the trigger that leaves the combo.
 */
using UnityEngine;

public class remuShootScript : MonoBehaviour
{
	public Animator m_Anim;

	public AudioSource music;

	public AudioClip shot1;

	public AudioClip shot2;

	public AudioClip shot3;

	public int k;

	private AnimatorStateInfo attackInfo;

	private void Awake()
	{
		// The AudioSource and the three clips are set here at startup, replacing any inspector
		// values; the clips are loaded by name from a Resources folder.
		this.music = base.gameObject.GetComponent<AudioSource>();
		this.music.playOnAwake = false;
		this.shot1 = Resources.Load<AudioClip>("shot1");
		this.shot2 = Resources.Load<AudioClip>("shot2");
		this.shot3 = Resources.Load<AudioClip>("shot1");
		this.music.loop = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
		AnimatorStateInfo currentAnimatorStateInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
		// A normalizedTime of 1 or more means the attack clip has played once through.
		if ((currentAnimatorStateInfo.IsName("attack1") || currentAnimatorStateInfo.IsName("attack2") || currentAnimatorStateInfo.IsName("attack3")) && currentAnimatorStateInfo.normalizedTime >= 1f)
		{
			this.m_Anim.SetTrigger("Attack2Remu");
			this.attackInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
		}
		// The press order drives the combo: Remu goes to attack1, attack1 to attack2, attack2 to
		// attack3, and attack3 back to attack1. A press in any other state does nothing.
		if (Input.GetButtonDown("Fire1"))
		{
			this.attackInfo = this.m_Anim.GetCurrentAnimatorStateInfo(0);
			if (this.attackInfo.IsName("attack1"))
			{
				this.music.clip = this.shot2;
				this.music.Play();
				this.m_Anim.SetTrigger("Attack2");
				// If no WeaponScript is attached, the animation and sound still play without a
				// shot.
				WeaponScript weapon = base.GetComponent<WeaponScript>();
				if (weapon != null)
				{
					weapon.Attack(true);
				}
			}
			else if (this.attackInfo.IsName("attack2"))
			{
				this.music.clip = this.shot3;
				this.music.Play();
				this.m_Anim.SetTrigger("Attack3");
				WeaponScript weapon = base.GetComponent<WeaponScript>();
				if (weapon != null)
				{
					weapon.Attack(true);
				}
			}
			else if (this.attackInfo.IsName("attack3"))
			{
				// This step sets no clip and does not call Play.
				this.m_Anim.SetTrigger("Attack1");
				WeaponScript weapon = base.GetComponent<WeaponScript>();
				if (weapon != null)
				{
					weapon.Attack(true);
				}
			}
			else if (this.attackInfo.IsName("Remu"))
			{
				this.music.clip = this.shot1;
				this.music.Play();
				this.m_Anim.SetTrigger("Attack1");
				WeaponScript weapon = base.GetComponent<WeaponScript>();
				if (weapon != null)
				{
					weapon.Attack(true);
				}
			}
		}
	}
}
