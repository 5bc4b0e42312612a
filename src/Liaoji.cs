/*
 * Fires one bullet each time LiaojiEye starts seeing a target. Once allows a shot while CanShoot
 * is true and is re-armed only after CanShoot turns false, with Once1 making that re-arm happen a
 * single time. Each bullet is a clone of bulletTemplate, aimed toward Eye.EnePo and kept in
 * tempBullets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Liaoji : MonoBehaviour
{
	public bulletMover bulletTemplate;

	public Transform firPoint;

	public List<bulletMover> tempBullets;

	public GameObject self;

	public LiaojiEye Eye;

	public bool Once = true;

	public bool Once1 = true;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.Eye.CanShoot && this.Once)
		{
			// The direction is taken from this object's centre, but the bullet spawns at firPoint.
			Vector3 dir = (this.Eye.EnePo - base.transform.position).normalized;
			this.CreatBullet(dir, this.firPoint.transform.position);
			this.Once = false;
			this.Once1 = true;
		}
		if (!this.Eye.CanShoot && this.Once1)
		{
			this.Once1 = false;
			this.Once = true;
		}
	}

	private IEnumerator LiaojiS(Vector3 creatPoint)
	{
		while (true)
		{
			Vector3 dir = (this.Eye.EnePo - base.transform.position).normalized;
			this.CreatBullet(dir, creatPoint);
			yield return new WaitForSeconds(0.2f);
		}
	}

	public bulletMover CreatBullet(Vector3 dir, Vector3 creatPoint)
	{
		bulletMover bullet = UnityEngine.Object.Instantiate<bulletMover>(this.bulletTemplate, creatPoint, Quaternion.identity);
		// Clones are activated explicitly, so the template can stay inactive.
		bullet.gameObject.SetActive(true);
		bullet.dir = dir;
		this.tempBullets.Add(bullet);
		return bullet;
	}
}
