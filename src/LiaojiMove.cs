/*
 * Makes a companion chase the Reimu transform found through GetReimupo in its parents. Each frame
 * it computes a velocity proportional to the offset from a point DisY above that target, and
 * FixedUpdate applies it to the Rigidbody2D. It destroys itself once the xuliAttack under the same
 * parent reports Dead.
 */
using System;
using UnityEngine;

public class LiaojiMove : MonoBehaviour
{
	public float Rx;

	public float Ry;

	public float Lx;

	public float Ly;

	private float Dx;

	private float Dy;

	private float MSY;

	private float MDY;

	private float MSX;

	private float MDX;

	private float Speed = 4f;

	private float k = 3f;

	private float DisY = 0.3f;

	private Vector2 LiaojiSpeed;

	private Vector2 LiaojiDirection;

	private Vector2 movement;

	public bool Dead;

	private void Start()
	{
	}

	private void Update()
	{
		// A parent with an xuliAttack among its children is required. Destroy takes effect at the
		// end of the frame, so the rest of this Update still runs.
		this.Dead = base.transform.parent.GetComponentInChildren<xuliAttack>().Dead;
		if (this.Dead)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		this.Rx = base.GetComponentInParent<GetReimupo>().Reimu.position.x;
		this.Ry = base.GetComponentInParent<GetReimupo>().Reimu.position.y;
		this.Lx = base.transform.position.x;
		this.Ly = base.transform.position.y;
		this.Dx = this.Lx - this.Rx;
		this.Dy = this.Ly - this.Ry;
		// Both branches use 20 per unit of distance (Speed / 0.2) with a sign pointing back toward
		// the target, so the x velocity is -20 * Dx. For example, Dx = 0.5 gives MSX 10, MDX -1
		// and a velocity of -10.
		if (this.Dx > 0f)
		{
			float speedPerUnit = this.Speed / 0.2f;
			this.MSX = speedPerUnit * this.Dx;
			this.MDX = -1f;
		}
		else
		{
			float speedPerUnit = this.Speed / 0.2f;
			this.MSX = -speedPerUnit * this.Dx;
			this.MDX = 1f;
		}
		// The vertical target is 0.3 above Reimu, giving a y velocity of -20 * (Dy - 0.3). For
		// example, Dy = 1 gives MSY 14, MDY -1 and a velocity of -14, and Dy = 0.3 gives 0.
		if (this.Dy > this.DisY)
		{
			float speedPerUnit = this.Speed / 0.2f;
			this.MSY = speedPerUnit * this.Dy - speedPerUnit * this.DisY;
			this.MDY = -1f;
		}
		else
		{
			float speedPerUnit = this.Speed / 0.2f;
			this.MSY = -speedPerUnit * this.Dy + speedPerUnit * this.DisY;
			this.MDY = 1f;
		}
		this.LiaojiSpeed = new Vector2(this.MSX, this.MSY);
		this.LiaojiDirection = new Vector2(this.MDX, this.MDY);
		// Vector2 multiplication is component-wise, so each axis gets its own sign.
		this.movement = this.LiaojiSpeed * this.LiaojiDirection;
	}

	private void FixedUpdate()
	{
		base.GetComponent<Rigidbody2D>().velocity = this.movement;
	}
}
