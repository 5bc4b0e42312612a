/*
 * Fires three-shot spreads in bursts from an enemy toward a sampled target position. Each frame
 * Update counts down the shot cooldown, the burst cooldown and a resample timer that copies the
 * target's position into x and y. It also copies isstop and moveback from the fly3 mover. Attack,
 * called from elsewhere, fires only when CanAttack allows: both cooldowns have elapsed and the
 * mover has paused but not started back. Each shot spends one of k; once k is used up, CanAttack
 * refills it and restarts the pause between bursts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
public class weapon3 : MonoBehaviour
{
	public float shootingRate = 0.2f; //射击间隔时间
	public Transform shotPrefab;  //子弹
	public Transform target;      //目标（主角）
	public int k = 5;
	public float waitTime = 2;
	public float shootCooldomnpro = 2;
	private float shootCooldown; //射击
	
	public float x;
	public float y;
	public float xk;
	public float yk;

    public float positionTime;      //计时器
    /// <summary>
    /// k1 holds the burst size copied from k in Start, while k counts the shots left in the current
    /// burst.
    /// </summary>
    public int k1;                  //关键参数

    //*****音频*****
    public AudioSource music;
    public AudioClip shot;

    public fly3 stop;
    public fly3 moveback;
    public bool isstop = false;
    public bool whethermoveback = false;
    
    void Awake()
    {
        music = gameObject.GetComponent<AudioSource>();
        shot = Resources.Load<AudioClip>("xiaoguaishot");
        music.loop = false;
        music.clip = shot;
        
    }

    /// <summary>
    /// Newton's method square root, which repeats x = (x + n/x) / 2 from x = n until x*x is within
    /// 0.0002 of n; for n = 4 it goes 4, 2.5, 2.05, 2.0006, 2.0000 and stops.
    /// </summary>
    float Sqr(float n)               //开平方
    {
	    double x = n;
	    while (x*x <= n-0.0002 || x*x >= n+0.0002)
	    {
		    x = 0.5f * (x + n / x);
	    }

	    return (float)x;
    }

    // Use this for initialization
	void Start()
	{
		k1 = k;
	} 
	
	// Update is called once per frame
	void Update()
	{
		isstop = stop.isstop;
		whethermoveback = moveback.moveback;
		//冷却子弹
		if (shootCooldown > 0)
		{
			shootCooldown -= 1f * Time.deltaTime;
		}

		//冷却爆发
		if (shootCooldomnpro > 0)
		{
			shootCooldomnpro -= 1f * Time.deltaTime;
		}
		
		//位置即时
		if (positionTime >0)
		{
			positionTime -= 1f * Time.deltaTime;
		}
		else
		{
			x = target.transform.position.x;
        	y = target.transform.position.y;
        	// The aim point is resampled once per burst cycle, (k1-1) shot gaps plus the pause;
        	// with the defaults that is 4 * 0.2 + 2 = 2.8 seconds.
        	positionTime = (k1-1)*shootingRate + waitTime;
		}

	} 
	
	//发射三颗子弹
	public void Attack(bool isEnemy)
	{
		if (CanAttack)
		{
			music.Play();
			shootCooldown = shootingRate;
			var shot1 = Instantiate(shotPrefab); //创建一颗子弹
			var shot2 = Instantiate(shotPrefab); //创建一颗子弹
			var shot3 = Instantiate(shotPrefab);
			
			shot1.position = transform.position; //将子弹放在敌人的位置
			shot2.position = transform.position;
			shot3.position = transform.position;
			float enemyX,enemyY;
			enemyX = transform.position.x;
			enemyY = transform.position.y;
			
			var shotScript = shot1.gameObject.GetComponent<ShotScript>();
			if (shotScript != null)
			{
				shotScript.isEnemyShot = isEnemy;
			}
			var moveScript = shot1.gameObject.GetComponent<MoveScript>();
			
			var shotScript2 = shot2.gameObject.GetComponent<ShotScript>();
			if (shotScript2 != null)
			{
				shotScript2.isEnemyShot = isEnemy;
			}
			var moveScript2 = shot2.gameObject.GetComponent<MoveScript>();
			
			var shotScript3 = shot3.gameObject.GetComponent<ShotScript>();
			if (shotScript3 != null)
			{
				shotScript3.isEnemyShot = isEnemy;
			}
			var moveScript3 = shot3.gameObject.GetComponent<MoveScript>();

			float x1, y1;           //x1为目标x坐标，y1为目标y坐标
			x1 = x;
			y1 = y;
			
			// len is the distance to the sampled point, and cs and sn are the cosine and sine of
			// the aim direction; for an enemy at (0,0) and a target at (3,4), xx = 25, len = 5, cs
			// = 0.6 and sn = 0.8.
			float xx = (x1 - enemyX) * (x1 - enemyX) + (y1 - enemyY) * (y1 - enemyY);
			float len = Sqr(xx);
			
			float cs = (x1 - enemyX) / len;
			float sn = (y1 - enemyY) / len;
			
			float cs15 = cs - 0.5f;
			float cs35 = cs + 0.5f;
			
			// Acos returns 0 to 180 degrees, so ang loses the sign of the vertical offset; the y1
			// > enemyY branch below restores it. For cs = 0.6, ang is about -53.13.
			float ang = (float) -(Math.Acos(cs) * 180 / Math.PI);
			
			Vector3 zhou = new Vector3(0, 0, 1);
			Vector3 v1 = new Vector3(-sn, cs, 0);
			Vector3 v12 = new Vector3(-sn, cs15, 0);
			Vector3 v13 = new Vector3(-sn, cs35, 0);
			
			// LookRotation with forward +z turns each shot sprite about z so that its up axis
			// follows the given vector; shot2 and shot3 tilt their vectors by -0.5 and +0.5 in the
			// second component.
			shot2.rotation = Quaternion.LookRotation(zhou, v12);
			shot1.rotation = Quaternion.LookRotation(zhou, v1);
			shot3.rotation = Quaternion.LookRotation(zhou, v13);
			

			// The enemy's own transform is turned step by step to read transform.right as each
			// shot's direction, then turned back. For the target at (3,4) with ang = -53.13, ang +
			// 20 = -33.13 turns right to 33.13 degrees for shot3, +40 gives 73.13 for shot2 and
			// -20 gives 53.13 for shot1, aimed straight at the target. Angles are relative to the
			// starting rotation.
			if (y1 > enemyY)
			{
				ang += 20;
				transform.Rotate(new Vector3(0, 0, -ang));
				if (moveScript3 != null)
				{
					moveScript3.direction = transform.right;
				}

				moveScript3.speed = new Vector2(3f, 3f);

				transform.Rotate(new Vector3(0, 0, 40));
				if (moveScript2 != null)
				{
					moveScript2.direction = transform.right;
				}

				moveScript2.speed = new Vector2(3f, 3f);
				
				transform.Rotate(new Vector3(0, 0, -20));
				if (moveScript != null)
				{
					moveScript.direction = transform.right;
				}

				moveScript.speed = new Vector2(3f, 3f);

				// Undoing the steps: ang is back to -53.13 and angg is 306.87, and 53.13 + 306.87
				// = 360, so the transform ends where it began.
				ang = ang - 20;
				float angg = 360 + ang;
				transform.Rotate(new Vector3(0, 0, angg));
				
				
			}
			else
			{
				// Target below or level: for (3,-4), ang + 20 = -33.13 gives shot3 -33.13 degrees,
				// -40 gives shot2 -73.13 and +20 gives shot1 -53.13.
				ang = ang + 20;
				transform.Rotate(new Vector3(0,0,ang));
				if (moveScript3 != null)
				{
					moveScript3.direction = transform.right;
				} 
				moveScript3.speed = new Vector2(3f, 3f);
				
				transform.Rotate(new Vector3(0,0,-40));
				if (moveScript2 != null)
				{
					moveScript2.direction = transform.right;
				}
				moveScript2.speed = new Vector2(3f, 3f);
				
				transform.Rotate(new Vector3(0,0,20));
				if (moveScript != null)
				{
					moveScript.direction = transform.right;
				}
				moveScript.speed = new Vector2(3f, 3f);

				// Here angg = 360 + 53.13 = 413.13, which added to the net -53.13 turn makes 360
				// and restores the rotation.
				ang = ang - 20;
				float angg = 360 - ang;
				transform.Rotate(new Vector3(0,0,angg));
			}             //三颗子弹发射方向

			// One burst shot is spent per Attack that fires, not per bullet.
			k--;
		}
	}

	//是否可射击
	public bool CanAttack
	{
		// Reading this property has a side effect: with k at zero it refills k from k1 and sets
		// the burst cooldown to waitTime, so with k1 = 5 the check after the fifth shot starts a
		// 2-second pause.
		get { 
			if (k <= 0)
			{
				k = k1;
				shootCooldomnpro = waitTime;
			}
			return shootCooldown <= 0f && shootCooldomnpro <= 0f && isstop&&!whethermoveback;
		}
	}
}
