/*
 * Acts as a spinning trigger sensor, turning 180 degrees per second. While a collider tagged Enemy
 * is inside, it sets CanShoot and stores that collider's position in EnePo for Liaoji to aim at.
 */
using UnityEngine;

public class LiaojiEye : MonoBehaviour
{
	public bool CanShoot;

	public Vector3 EnePo;

	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(0f, 0f, 180f * Time.deltaTime);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "Enemy")
		{
			this.CanShoot = true;
			this.EnePo = collision.transform.position;
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.tag == "Enemy")
		{
			// Any Enemy leaving clears CanShoot even if another is still inside; the stay callback
			// sets it again on a later physics step.
			this.CanShoot = false;
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.tag == "Enemy")
		{
			this.CanShoot = true;
			this.EnePo = collision.transform.position;
		}
	}
}
