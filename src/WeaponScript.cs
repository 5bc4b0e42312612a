/*
 * Spawns a shot from shotPrefab at this object's position when the cooldown has run out, then
 * resets the cooldown to shootingRate seconds, which Update counts down. The sign of target's x
 * scale sets the shot's mirroring and is passed as MoveScript's direction with speed 15, so the
 * shot travels the way target faces.
 */
using System;
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
	private float shootCooldown;

	public float shootingRate = 1f;

	public Transform shotPrefab;

	public Transform target;

	private float mx;

	private Vector2 speed;

	private Vector2 direction;

	private void Start()
	{
		this.shootCooldown = 0f;
	}

	private void Update()
	{
		if (this.shootCooldown > 0f)
		{
			this.shootCooldown -= Time.deltaTime;
		}
	}

	public void Attack(bool isEnemy)
	{
		if (this.CanAttack)
		{
			// The raw x scale is used as the direction's x value, not only its sign.
			this.mx = this.target.transform.localScale.x;
			this.shootCooldown = this.shootingRate;
			print(this.shootingRate);
			Transform shotTransform = UnityEngine.Object.Instantiate<Transform>(this.shotPrefab);
			shotTransform.position = base.transform.position;
			if (this.mx > 0f)
			{
				// Shots are drawn at 0.3 scale and mirrored when target faces left.
				shotTransform.localScale = new Vector3(0.3f, 0.3f, 0f);
			}
			else
			{
				shotTransform.localScale = new Vector3(-0.3f, 0.3f, 0f);
			}
			MoveScript move = shotTransform.gameObject.GetComponent<MoveScript>();
			if (move != null)
			{
				move.speed = new Vector2(15f, 0f);
				move.direction = new Vector2(this.mx, 0f);
			}
		}
	}

	public bool CanAttack
	{
		get
		{
			// The weapon is ready at 0 or below; with shootingRate 1, the next shot can come about
			// one second later.
			return this.shootCooldown <= 0f;
		}
	}
}
