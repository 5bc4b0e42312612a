/*
 * Moves a nail through a repeating cycle of countdown timers checked in order: rise, pause, lower,
 * pause, then reset. Update picks the velocity for the current phase, and FixedUpdate applies it
 * to the Rigidbody2D.
 */
using UnityEngine;

public class nailMove : MonoBehaviour
{
	public float timeup = 1f;

	public float timedown = 1f;

	public float waittime = 3f;

	public float waittime1 = 3f;

	public Vector2 speed = new Vector2(1f, 1f);

	public Vector2 direction = new Vector2(0f, 1f);

	public Vector2 movement;

	private void Start()
	{
	}

	private void Update()
	{
		// Only the first phase with time left runs each frame. The first cycle uses the inspector
		// values (1 s moves by default); later cycles use 0.5 s moves and 3 s pauses.
		if (this.timeup > 0f)
		{
			this.direction = new Vector2(0f, 1f);
			this.timeup -= Time.deltaTime;
			this.movement = new Vector2(this.speed.x * this.direction.x, this.speed.y * this.direction.y);
		}
		else if (this.waittime > 0f)
		{
			this.waittime -= Time.deltaTime;
			this.movement = new Vector2(0f, 0f);
		}
		else if (this.timedown > 0f)
		{
			this.direction = new Vector2(0f, -1f);
			this.timedown -= Time.deltaTime;
			this.movement = new Vector2(this.speed.x * this.direction.x, this.speed.y * this.direction.y);
		}
		else if (this.waittime1 > 0f)
		{
			this.waittime1 -= Time.deltaTime;
			this.movement = new Vector2(0f, 0f);
		}
		else
		{
			// The reset frame keeps the previous movement, which is zero from the last pause.
			this.timeup = 0.5f;
			this.waittime = 3f;
			this.timedown = 0.5f;
			this.waittime1 = 3f;
		}
	}

	private void FixedUpdate()
	{
		base.GetComponent<Rigidbody2D>().velocity = this.movement;
	}
}
