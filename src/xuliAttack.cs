/*
 * Charges and casts one of three cards chosen through CG.useCard. Holding Fire2 while ready and
 * not hit makes the player crouch and counts down that card's nowTimer. When the timer reaches
 * zero, the card fires (0 shield, 1 xiaochu, 2 liaoji), the timer resets and a cooldown starts. It
 * also times the companion spawned by liaoji: after 40 s, or when shield or xiaochu is cast, Dead
 * is set, and LiaojiMove watches for that to destroy itself.
 */
using System;
using UnityEngine;

public class xuliAttack : MonoBehaviour
{
	public PlayerMovement PM;

	public GameObject Remu;

	public ChangeCard CG;

	private int cardNum;

	public GameObject liaojis;

	public GameObject Reimu;

	public bool alive;

	public bool Dead;

	public AudioSource music;

	public AudioClip fly;

	public AudioClip qingchu;

	/// <summary>
	/// Remaining charge time per card index, while timer holds the full values it resets to; for
	/// example, card 1 needs Fire2 held for 3 s. useCard must return 0, 1 or 2 to index these
	/// arrays.
	/// </summary>
	public float[] nowTimer = new float[]
	{
		1f,
		3f,
		1f
	};

	public float[] timer = new float[]
	{
		1f,
		3f,
		1f
	};

	/// <summary>
	/// Cooldown after a cast; it starts at 1 but is overwritten with the card's value while
	/// charging.
	/// </summary>
	public float cd = 1f;

	private bool ultimateHasReady = true;

	/// <summary>
	/// Lifetime in seconds of a spawned companion.
	/// </summary>
	private float TimeDead = 40f;

	private void Start()
	{
	}

	private void Update()
	{
		// The countdown runs only while a companion is alive. At expiry, Dead turns true, alive
		// turns false and the timer refills to 40.
		if (this.TimeDead >= 0f && this.alive)
		{
			this.TimeDead -= Time.deltaTime;
		}
		if (this.TimeDead < 0f && this.alive)
		{
			this.Dead = true;
			this.TimeDead = 40f;
			this.alive = false;
		}
		// With no companion the timer stays full, so the next companion gets the full 40 s.
		if (this.TimeDead >= 0f && !this.alive)
		{
			this.TimeDead = 40f;
		}
		this.cardNum = this.CG.useCard();
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			print(this.cardNum);
		}
		if (!this.ultimateHasReady)
		{
			// cd counts down only after a cast, from 30 s for card 0, 40 s for card 1 or 20 s for
			// card 2.
			this.cd -= Time.deltaTime;
			if (this.cd <= 0f)
			{
				this.ultimateHasReady = true;
			}
		}
		if (!this.PM.ifOnHit)
		{
			if (this.ultimateHasReady)
			{
				if (Input.GetButton("Fire2"))
				{
					this.PM.crouch = true;
					this.nowTimer[this.cardNum] -= Time.deltaTime;
					// cd is rewritten every charging frame, so the value in force is that of the
					// card that completed the cast.
					switch (this.cardNum)
					{
					case 0:
						this.cd = 30f;
						break;
					case 1:
						this.cd = 40f;
						break;
					case 2:
						this.cd = 20f;
						break;
					}
					if (this.nowTimer[this.cardNum] <= 0f)
					{
						if (this.cardNum == 0)
						{
							this.shield();
						}
						if (this.cardNum == 1)
						{
							this.xiaochu();
						}
						if (this.cardNum == 2)
						{
							this.liaoji();
						}
						this.PM.crouch = false;
						this.nowTimer[this.cardNum] = this.timer[this.cardNum];
						this.ultimateHasReady = false;
					}
				}
				else
				{
					// Releasing Fire2 early throws away the current card's charge.
					if (Input.GetButtonUp("Fire2"))
					{
						this.PM.crouch = false;
						this.nowTimer[this.cardNum] = this.timer[this.cardNum];
					}
				}
			}
		}
		else
		{
			// Being hit also resets the current card's charge.
			this.nowTimer[this.cardNum] = this.timer[this.cardNum];
		}
	}

	private void shield()
	{
		GameObject shieldPrefab = (GameObject)Resources.Load("Prefabs/Shield");
		GameObject shieldObject = UnityEngine.Object.Instantiate(shieldPrefab);
		shieldObject.transform.position = this.Remu.transform.position;
		// Parenting to Remu makes the shield follow the player.
		shieldObject.transform.parent = this.Remu.transform;
		// Casting shield or xiaochu ends a companion that is in play.
		if (this.alive)
		{
			this.Dead = true;
			this.alive = false;
		}
	}

	private void xiaochu()
	{
		GameObject xiaochuPrefab = (GameObject)Resources.Load("Prefabs/xiaochu");
		this.music.loop = false;
		this.music.clip = this.qingchu;
		this.music.Play();
		GameObject xiaochuObject = UnityEngine.Object.Instantiate(xiaochuPrefab);
		xiaochuObject.transform.position = this.Remu.transform.position;
		if (this.alive)
		{
			this.Dead = true;
			this.alive = false;
		}
	}

	private void liaoji()
	{
		this.music.loop = false;
		this.music.clip = this.fly;
		this.music.Play();
		GameObject liaojiObject = UnityEngine.Object.Instantiate(this.liaojis);
		liaojiObject.transform.parent = this.Reimu.transform;
		liaojiObject.transform.position = this.Reimu.transform.position + new Vector3(0f, 0.3f, 0f);
		// Dead is cleared so LiaojiMove's check does not destroy the new companion at once.
		this.Dead = false;
		this.alive = true;
	}
}
