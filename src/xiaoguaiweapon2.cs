/*
 * Shoots triple spreads in bursts at a target position sampled on a timer, on behalf of an enemy
 * moved by flymove2. Update runs three countdowns: between shots, between bursts, and until the
 * target's position is next copied into x and y. It also mirrors the mover's isstop and moveback
 * flags. Attack fires only when CanAttack allows: no cooldown is left and the mover has halted
 * without starting its return. After k1 shots, CanAttack resets the burst and imposes waitTime
 * before the next one.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
public class xiaoguaiweapon2 : MonoBehaviour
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
    /// k1 remembers the starting burst length taken from k in Start; k is what Attack decrements.
    /// </summary>
    public int k1;                  //关键参数

    //*****音频*****
    public AudioSource music;
    public AudioClip shot;

    public flymove2 stop;
    public flymove2 moveback;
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
    /// Square root by Newton iteration, starting from n and averaging x with n/x until x squared
    /// falls within 0.0002 of n; for n = 25 it gives 25, 13, 7.46, 5.41, 5.02, 5.00.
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
        	// Resampling waits one full cycle of (k1-1) * shootingRate + waitTime; with k1 = 5,
        	// 0.2 and 2 that is 2.8 seconds.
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
			
			// xx is the squared distance to the aim point, len its root, and cs and sn the unit
			// direction; for an offset of (-6,8), len is 10, cs is -0.6 and sn is 0.8.
			float xx = (x1 - enemyX) * (x1 - enemyX) + (y1 - enemyY) * (y1 - enemyY);
			float len = Sqr(xx);
			
			float cs = (x1 - enemyX) / len;
			float sn = (y1 - enemyY) / len;
			
			float cs15 = cs - 0.5f;
			float cs35 = cs + 0.5f;
			
			// Acos only yields 0 to 180 degrees, so ang is always zero or negative here, and the
			// following branch decides the turn direction from y.
			float ang = (float) -(Math.Acos(cs) * 180 / Math.PI);
			
			Vector3 zhou = new Vector3(0, 0, 1);
			Vector3 v1 = new Vector3(-sn, cs, 0);
			Vector3 v12 = new Vector3(-sn, cs15, 0);
			Vector3 v13 = new Vector3(-sn, cs35, 0);
			
			// Each shot sprite is rotated about z so that its up axis follows its vector, with
			// shot2 and shot3 offset by -0.5 and +0.5 from shot1's.
			shot2.rotation = Quaternion.LookRotation(zhou, v12);
			shot1.rotation = Quaternion.LookRotation(zhou, v1);
			shot3.rotation = Quaternion.LookRotation(zhou, v13);

			// The enemy transform is rotated in steps to take transform.right as each shot's
			// heading: first ang + 20 for shot3, then 40 the other way for shot2, then 20 back for
			// shot1 on the aim line. A final turn completes a full 360 degrees and leaves the
			// transform as it started.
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

				// Reverting to the aim angle and turning by 360 + ang brings the total turn to
				// exactly 360 degrees.
				ang = ang - 20;
				float angg = 360 + ang;
				transform.Rotate(new Vector3(0, 0, angg));
				
				
			}
			else
			{
				// In this branch the turns go the other way; for ang = -53.13, the three headings
				// are -33.13, -73.13 and -53.13 degrees.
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

				// angg = 360 - ang cancels the net ang turn so the sum is 360 degrees.
				ang = ang - 20;
				float angg = 360 - ang;
				transform.Rotate(new Vector3(0,0,angg));
			}             //三颗子弹发射方向

			// k drops by one per volley of three bullets.
			k--;
		}
	}

	//是否可射击
	public bool CanAttack
	{
		// The getter resets the burst when k has run out, refilling it from k1 and restarting the
		// waitTime cooldown, so each read can change state.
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
