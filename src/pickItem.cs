/*
 * Handles pickups by tag on trigger contact: each plays its clip, destroys the pickup and raises a
 * counter. numAU grows by one for every fifth atkUp, numSu grows by one per atkSpdUp, and hpUp
 * adds one hp to HS while hp is between 1 and 3.
 */
using System;
using UnityEngine;

public class pickItem : MonoBehaviour
{
	public GameObject Remu;

	private int numAtkUp;

	public int numAU;

	public int numSu;

	public HealthScript HS;

	public AudioSource music;

	public AudioClip hpttt;

	public AudioClip atkttt;

	public AudioClip spttt;

	private void Start()
	{
		// Both levels are set to 1 at Start, overriding any inspector values.
		this.numAU = 1;
		this.numSu = 1;
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "atkUp")
		{
			this.music.loop = false;
			this.music.clip = this.atkttt;
			this.music.Play();
			UnityEngine.Object.Destroy(collision.gameObject);
			this.numAtkUp++;
			// Example: the fifth atkUp takes numAtkUp from 4 to 5, resets it to 0 and raises numAU
			// from 1 to 2.
			if (this.numAtkUp == 5)
			{
				this.numAtkUp = 0;
				this.numAU++;
			}
		}
		if (collision.tag == "atkSpdUp")
		{
			this.music.loop = false;
			this.music.clip = this.spttt;
			this.music.Play();
			UnityEngine.Object.Destroy(collision.gameObject);
			this.numSu++;
		}
		// An hpUp touched at full or zero health is left in place.
		if (collision.tag == "hpUp" && this.HS.hp < 4 && this.HS.hp > 0)
		{
			this.music.loop = false;
			this.music.clip = this.hpttt;
			this.music.Play();
			UnityEngine.Object.Destroy(collision.gameObject);
			this.HS.hp++;
		}
	}
}
