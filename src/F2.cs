/*
 * Fires aimed three-shot spreads at the position reported by GetReimupo in a parent, in bursts of
 * D + 1 shots separated by pauses. Each Attack call is gated by CanAttack, which checks the shot
 * cooldown, the initial reaction delay and the burst pause, and starts that pause once k runs out;
 * Update counts the timers down. Attack points the centre shot at the target and the side shots
 * 20° to either side. It turns this object's own transform to derive the move directions and then
 * turns it back.
 */
using System;
using UnityEngine;

public class F2 : MonoBehaviour
{
    public Transform shotPrefab;
    public float shootingRate = 0.2f;
    private float shootCooldown;
    private float x,y;
    private float xx, yy;
    public int k;
    public float reactionTime = 2f;
    public float shootCooldomnplus = 2f;
    private float shootCooldomnplus1;
    private int k1 ;
    public bool canshot;
    private bool shootstop;
    public Vector3 Reimu;
    public EyeCheck Eye;
    public int D;
    public AudioSource music;
    public AudioClip shoot;

    /// <summary>
    /// Reading this has a side effect: once k reaches 0 it refills k to D + 1 and starts the burst
    /// pause.
    /// </summary>
    public bool CanAttack
    {
        get
        {
            if (k <= 0)
            {
                k = D+1;
                shootstop = true;
            }
           
            return shootCooldown <= 0f && reactionTime <= 0f && !shootstop;
        }
    }

    private void Awake()
    {
    }
    /// <summary>
    /// Newton's method: x = (x + n/x)/2 from x = n until x² is within 0.0002 of n; n = 2 goes 2,
    /// 1.5, 1.4167, 1.41422.
    /// </summary>
    float Sqr(float n)
    {//开平方
        double x0 = n, x1;
        while (true)
        {
            if (x0 * x0 > n - 0.0002 && x0 * x0 < n + 0.0002) break;
            x1 = (x0 + n / x0) * 0.5f;
            x0 = x1;
        }

        return (float)x0;
    }
    void Start()
    {
        shootCooldomnplus1 = shootCooldomnplus;
    }

    void Update()
    {
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
        if(Eye.CanShoot)
        {
            // While the reaction delay runs, k is held at D + 1 so the first burst is full length.
            if (reactionTime > 0)
            {
                reactionTime -= Time.deltaTime;
                k = D+1;
            }
        }
        // The pause runs until shootCooldomnplus is used up and is not refilled here; Attack
        // refills it on each burst's last shot.
        if(shootstop&&shootCooldomnplus > 0)
        {
            shootCooldomnplus -= Time.deltaTime;
        }
        else
        {
            shootstop = false;
        }
    }

    public void Attack(bool isEnemy)
    {
        if (CanAttack&&Eye.CanShoot)
        {
            shootCooldown = shootingRate;

            // k == 1 is the last shot: with D = 2 shots go at k = 3, 2, 1, then CanAttack sees 0,
            // resets k to 3 and pauses.
            if(k==1)
            {
                shootCooldomnplus = shootCooldomnplus1;
            }
            // create a new shot
            if(k==D+1)
            {
                // The target is read only on a burst's first shot, so every shot of the burst aims
                // where the target was then.
                Reimu = GetComponentInParent<GetReimupo>().Getpo();
                x = Reimu.x;
                y = Reimu.y;
            }

            var shotTransform = Instantiate(shotPrefab);
            music.loop = false;
            music.clip = shoot;
            music.Play();
            var shotTransform1 = Instantiate(shotPrefab);
            music.loop = false;
            music.clip = shoot;
            music.Play();
            var shotTransform2 = Instantiate(shotPrefab);
            music.loop = false;
            music.clip = shoot;
            music.Play();

            // Assign position
            shotTransform.position = transform.position;
            shotTransform1.position = transform.position;
            shotTransform2.position = transform.position;

            float xp = transform.position.x;
            float yp = transform.position.y;

            
            // Set the weapon property
            ShotScript shot = shotTransform.gameObject.GetComponent<ShotScript>();    //获得弹幕脚本
            if (shot != null)
            {
                shot.isEnemyShot = isEnemy;
            }


            MoveScript move = shotTransform.gameObject.GetComponent<MoveScript>();//绑定弹幕移动
            ShotScript shot1 = shotTransform1.gameObject.GetComponent<ShotScript>();    //获得弹幕脚本
            if (shot1 != null)
            {
                shot1.isEnemyShot = isEnemy;
            }
            MoveScript move1 = shotTransform1.gameObject.GetComponent<MoveScript>();//绑定弹幕移动
            ShotScript shot2 = shotTransform2.gameObject.GetComponent<ShotScript>();    //获得弹幕脚本
            if (shot2 != null)
            {
                shot2.isEnemyShot = isEnemy;
            }
            MoveScript move2 = shotTransform2.gameObject.GetComponent<MoveScript>();//绑定弹幕移动


            // Squared distance to the target; dividing the offsets by its root gives the unit
            // vector (ux, uy) toward it.
            float xy = ((x - xp) * (x - xp) + (y - yp) * (y - yp));

            float xy1 = Sqr(xy);
            float axist1 = (x - xp) / xy1;//向量点除
            float axist2 = (y - yp) / xy1;

            // acos gives 0..180°, so raix1 is in −180..0 and has lost the sign of uy; the y > yp
            // test recovers it.
            float raix1 = (float)(-Math.Acos(axist1) * (180 / Math.PI));//反余弦
            Vector3 axis1 = new Vector3(0f, 0f, 1f);
            Vector3 axis2 = new Vector3(-axist2, axist1, 0);
            // Up (−uy, ux, 0) with forward on z turns the shot so its local right axis points at
            // the target.
            shotTransform.rotation = Quaternion.LookRotation(axis1, axis2);
            float b1,b2;

            // With θ the true angle to the target: when the target is above, θ = −raix1 and shot1,
            // shot2 face θ + 20°, θ − 20°; otherwise θ = raix1 and they swap; each move direction
            // matches its shot.
            if (y > yp)
            {//判断位置
                double y3 = ((-raix1 + 20) / 180) * Math.PI;//大弧度计算
                b1 = (float)Math.Cos(y3);
                float y4 = (float)Math.Sin(y3);
                Vector3 axist3 = new Vector3(-y4, b1, 0);
                shotTransform1.rotation = Quaternion.LookRotation(axis1, axist3);

                double y5 = ((-raix1 - 20) / 180) * Math.PI;//大弧度计算
                b2 = (float)Math.Cos(y5);
                float y6 = (float)Math.Sin(y5);
                Vector3 axist4 = new Vector3(-y6, b2, 0);
                shotTransform2.rotation = Quaternion.LookRotation(axis1, axist4);


                raix1 += 20;
                // Turns this object to θ − 20°, θ + 20°, θ relative to its current rotation,
                // reading transform.right each time; a target at 45° gives 25°, 65°, 45°.
                transform.Rotate(new Vector3(0, 0, -raix1));
                if (move2 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move2.direction = transform.right;

                }
                move2.speed = new Vector2(3f, 3f);

                transform.Rotate(new Vector3(0f, 0f, 40f));
                if (move1 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move1.direction = transform.right;
                }
                move1.speed = new Vector2(3f, 3f);
                transform.Rotate(new Vector3(0f, 0f, -20f));
                if (move != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move.direction = transform.right;
                }
                move.speed = new Vector2(3f, 3f);
                raix1 -= 20f;

                float x111 = 360 + raix1;
                // The turns sum to 360° (for 45°: 25 + 40 − 20 + 315), restoring the starting
                // rotation for the next shot.
                transform.Rotate(new Vector3(0, 0, x111));

            }
            else
            {
                double y3 = ((raix1 - 20) / 180) * Math.PI;//大弧度计算
                b1 = (float)Math.Cos(y3);
                float y4 = (float)Math.Sin(y3);
                Vector3 axist3 = new Vector3(-y4, b1, 0);
                shotTransform1.rotation = Quaternion.LookRotation(axis1, axist3);

                double y5 = ((raix1 + 20) / 180) * Math.PI;//大弧度计算
                b2 = (float)Math.Cos(y5);
                float y6 = (float)Math.Sin(y5);
                Vector3 axist4 = new Vector3(-y6, b2, 0);
                shotTransform2.rotation = Quaternion.LookRotation(axis1, axist4);

                raix1 += 20;
                // Here the target angle is raix1 itself, so the turns run θ + 20°, θ − 20°, θ, and
                // 360 − θ closes the circle.
                transform.Rotate(new Vector3(0, 0, raix1));
                if (move2 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move2.direction = transform.right;
                }
                move2.speed = new Vector2(3,3);
                transform.Rotate(new Vector3(0, 0, -40f));
                if (move1 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move1.direction = transform.right;
                }
                move1.speed = new Vector2(3, 3);
                transform.Rotate(new Vector3(0, 0, 20));
                if (move != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move.direction = transform.right;
                }
                move.speed = new Vector2(3, 3);
                raix1 -= 20;
                float x112 = 360 - raix1;
                transform.Rotate(new Vector3(0, 0, x112));
            }

            k--;
        }
    }

    
}
