/*
 * Patrols horizontally in a repeating four-phase cycle: walk left for timeup seconds, wait
 * waittimeup, walk right for timedown seconds, wait waittimedown, then restore all four timers
 * from the copies saved in Start. The sprite faces each way by the sign of its x scale, and
 * FixedUpdate pushes the chosen velocity into the Rigidbody2D.
 */
using UnityEngine;


public class xiaoguaimove : MonoBehaviour
{
	public float timeup = 5;
	public float timedown = 5;
	public Vector2 speed = new Vector2(1, 1);
	public Vector2 direction = new Vector2(0, 0);
	public float waittimeup;
	public float waittimedown;
	public float fixedtimeup;
	public float fixedtimedown;
	public float fixedwaittimeup;
	public float fixedwaittimedown;
	public Vector2 movement;
	void Start()
	{
		//给固定时间赋值
		fixedtimeup = timeup;
		fixedtimedown = timedown;
		fixedwaittimeup = waittimeup;
		fixedwaittimedown = waittimedown;
	}

	// Update is called once per frame
	void Update()
	{
		if (timeup > 0)
		{
			//小怪向左走
			direction = new Vector2(-1, 0);
			//计时器随着时间的变化而减少
			timeup -= Time.deltaTime;
			movement = new Vector2(
				speed.x * direction.x,
				speed.y * direction.y);
			//小怪左走时朝左
			gameObject.transform.localScale = new Vector3(0.4870099f, 0.4870099f, 0.4870099f);


		}
		else if (waittimeup > 0)
		{
			//计时器随着时间的变化而减少
			waittimeup -= Time.deltaTime;
			movement = new Vector2(
				0,
				0);
		}
		else if (timedown > 0)
		{
			//小怪向右走
			direction = new Vector2(1, 0);
			//计时器随着时间的变化而减少
			timedown -= Time.deltaTime;
			movement = new Vector2(
				speed.x * direction.x,
				speed.y * direction.y);
			//小怪右走时翻转朝右
			gameObject.transform.localScale = new Vector3(-0.4870099f, 0.4870099f, 0.4870099f);
		}
		else if (waittimedown > 0)
		{
			//计时器随着时间的变化而减少
			waittimedown -= Time.deltaTime;
			movement = new Vector2(
				0,
				0);
		}
		else
		{
			// On this reset frame movement keeps the last phase's value. A phase whose timer
			// starts at zero, such as the default waits, is skipped.
			timeup = fixedtimeup;
			waittimeup = fixedwaittimeup;
			timedown = fixedtimedown;
			waittimedown = fixedwaittimedown;
		}

	}


	void FixedUpdate()
	{
		// 赋值给小怪的物体刚体
		GetComponent<Rigidbody2D>().velocity = movement;
	}

}
