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

	/// <summary>
	/// Fires only when the cooldown is at or below zero. shootingRate is seconds between shots, not
	/// shots per second.
	/// </summary>
	public void Attack(bool isEnemy)
	{
		if (this.CanAttack)
		{
			// The sign of the target's x scale picks the facing, and the bullet is mirrored to
			// match.
			this.mx = this.target.transform.localScale.x;
			this.shootCooldown = this.shootingRate;
			print(this.shootingRate);
			Transform transform = UnityEngine.Object.Instantiate<Transform>(this.shotPrefab);
			transform.position = base.transform.position;
			if (this.mx > 0f)
			{
				transform.localScale = new Vector3(0.3f, 0.3f, 0f);
			}
			else
			{
				transform.localScale = new Vector3(-0.3f, 0.3f, 0f);
			}
			MoveScript component = transform.gameObject.GetComponent<MoveScript>();
			if (component != null)
			{
				component.speed = new Vector2(15f, 0f);
				component.direction = new Vector2(this.mx, 0f);
			}
		}
	}

	public bool CanAttack
	{
		get
		{
			return this.shootCooldown <= 0f;
		}
	}
}
