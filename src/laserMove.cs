/*
 * Moves a boss through three phases after a camera signal: a timed slide to the left, then
 * vertical tracking of Remu, and after an aiming delay it raises canshot for the laser weapon.
 * Update computes a velocity each frame and zeroes it while laserWeapon reports it cannot move.
 * FixedUpdate then applies that velocity to the Rigidbody2D.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class laserMove : MonoBehaviour
{
    /// <summary>
    /// Vertical gap beyond which the boss tracks at full HSpeed; below it the speed shrinks in
    /// proportion to the gap.
    /// </summary>
    private float FarDistance = 1.4f;
    private float HSpeed = 4;
    private float LSpeed = 1;
    public float waitTime = 2;
    public float actionTime = 1;
    public float AimingTime = 2;
    public Transform Remu;
    public Transform Boss;
    private float SpeedDownTime = 0;
    private float Rx, Ry, Bx, By;  //坐标
    private float BufferDistance;  //后退距离
    private float NearDistance;    //接近距离
    private float BossSpeedx;       //Boss左右速度
    private float BossSpeedy;       //Boss上下速度
    private float RemuSpeed;       //Remu速度
    private float DifferY;         //上下距离差
    private float DifferYAbs;         //上下距离差值
    private Vector2 BossSpeed;     //Boss速度向量
    private Vector2 BossDirection; //Boss方向向量
    private Vector2 movement;     //输出向量

    public laserCameraContral show;

    public bool showTime= false;
    public bool canshot = false;

    public laserWeapon t;
    // Start is called before the first frame update
    void Start()
    {      
        
    }

    // Update is called once per frame
    void Update()
    {
        // waitTime only drains while the camera script reports it is moving.
        showTime = show.ismove;
        if (showTime)
        {
            if (waitTime > 0)
            {
                 waitTime -= Time.deltaTime;
            }
        }

        // Slide phase: the velocity is LSpeed to the left, and BossSpeedy is still zero here.
        if (waitTime <= 0&& actionTime >0)
        {
                actionTime -= Time.deltaTime;
                BossSpeedx = LSpeed;
                BossSpeed = new Vector2(BossSpeedx, BossSpeedy);
                //获取Boss左右移动方向。
                BossDirection = new Vector2(-1, 0);
         }
        if (actionTime <= 0)
        {
			Rx = Remu.transform.position.x;
			Ry = Remu.transform.position.y;//获取Rem坐标可省略
			Bx = Boss.transform.position.x;
			By = Boss.transform.position.y;//获取Boss坐标
			DifferY = By - Ry; //Boss与Rem上下距离差可正负
			DifferYAbs = Math.Abs(DifferY); //Boss与Rem上下距离差是绝对值
			// DifferY of zero or more means the boss is level with or above Remu, so it heads
			// down.
			if (DifferYAbs >= FarDistance) //BOSS与Rem远
            {
                BossSpeedy = HSpeed;
				BossSpeedx = 0;
				BossSpeed = new Vector2(BossSpeedx, BossSpeedy);
				//获取Boss上下移动方向。
				if (DifferY >= 0)
				{
					BossDirection = new Vector2(0, -1);
				}
				else
				{
					BossDirection = new Vector2(0, 1);
				}
			}
			else //近 
            {
                //速度正比
				float HSpeedAbs = HSpeed / FarDistance;
				// Speed is proportional to the gap and meets HSpeed at FarDistance: with a gap of
				// 0.7 it is 4 / 1.4 × 0.7 = 2.
				BossSpeedy = HSpeedAbs * DifferYAbs;
				BossSpeedx = 0;
				BossSpeed = new Vector2(BossSpeedx, BossSpeedy);

				//获取Boss上下移动方向。
				if (DifferY >= 0)
				{
					BossDirection = new Vector2(0, -1);
				}
				else
				{
					BossDirection = new Vector2(0, 1);
				}
			}
        }

        if (actionTime <= 0 && AimingTime > 0)
        {
            AimingTime -= Time.deltaTime;
        }
        // canshot stays true from here on; laserWeapon.CanAttack reads it.
        if (AimingTime <= 0)
        {
            canshot = true;
        }


        // Holds the boss still while the laser fires.
        if (t.canmove == false)
        {
            BossSpeed.x = 0;
            BossSpeed.y = 0;
        }
		// The product is taken per component, so a zero speed or a zero direction cancels that
		// axis.
		movement = new Vector2(BossSpeed.x * BossDirection.x, BossSpeed.y * BossDirection.y);
	}

    private void FixedUpdate()
	{
		GetComponent<Rigidbody2D>().velocity = movement;
	}
}
