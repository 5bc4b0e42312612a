/*
 * Fires aimed three-shot bursts like F2, but reads the target every frame and uses a D-scaled
 * speed in one case. Update counts down the cooldown, reaction delay and burst pause, and also
 * refreshes Reimu from GetReimupo in a parent, so each shot of a burst aims at the target's latest
 * position. Attack, gated by CanAttack, aims the centre shot at the target and the side shots 20°
 * to either side. It uses this object's own rotation to derive directions and then undoes that
 * rotation.
 */
using System;
using UnityEngine;

public class F2J2 : MonoBehaviour
{
    public Transform shotPrefab;
    public float shootingRate = 0.2f;
    private float shootCooldown;
    private float x, y;
    /// <summary>
    /// Starting burst count, but while the reaction delay runs with Eye.CanShoot true, Update
    /// overwrites it with D + 1.
    /// </summary>
    private int k = 5;
    public float reactionTime = 2f;
    public float shootCooldomnplus = 2f;
    private float shootCooldomnplus1;
    private int k1;
    public bool canshot;
    private bool shootstop;
    public Vector3 Reimu;
    public EyeCheck Eye;
    public AudioSource music;
    public AudioClip shoot;
    public int D;
    private float BulletS;
    public bool CanAttack
    {
        get
        {
            // Reading CanAttack with k spent refills k to D + 1 and starts the pause, ending the
            // burst.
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
    /// Newton's method: x = (x + n/x)/2 from x = n until x² is within 0.0002 of n; n = 9 goes 9, 5,
    /// 3.4, 3.0235, 3.00009, 3.0000.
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
        k1 = k;
        shootCooldomnplus1 = shootCooldomnplus;
    }

    void Update()
    {
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
        if (Eye.CanShoot)
        {
            if (reactionTime > 0)
            {
                reactionTime -= Time.deltaTime;
                k = D+1;
            }
        }
        // The pause ends when shootCooldomnplus runs out; Attack refills it on the last shot of
        // each burst.
        if (shootstop && shootCooldomnplus > 0)
        {    
            shootCooldomnplus -= Time.deltaTime;
        }
        else
        {
            shootstop = false;
        }
        // Refreshed every frame, so later shots in a burst track a moving target.
        Reimu = GetComponentInParent<GetReimupo>().Getpo();
    }

    public void Attack(bool isEnemy)
    {
        if (CanAttack&&Eye.CanShoot)
        {
            // Speed used only when the target is not above: D = 5 gives 2.5, while the upward case
            // keeps 3.
            BulletS = 2 + 0.1f * D;
            shootCooldown = shootingRate;

            // k == 1 is the burst's final shot.
            if (k == 1)
            {
                shootCooldomnplus = shootCooldomnplus1;
            }

            x = Reimu.x;
            y = Reimu.y;

            //一次发射多枚子弹
            var shotTransform = Instantiate(shotPrefab);
            // Only the first of the three shots plays the sound.
            music.loop = false;
            music.clip = shoot;
            music.Play();
            var shotTransform1 = Instantiate(shotPrefab);
            var shotTransform2 = Instantiate(shotPrefab);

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


            float xy = ((x - xp) * (x - xp) + (y - yp) * (y - yp));

            float xy1 = Sqr(xy);


            float axist1 = (x - xp) / xy1;//向量点除
            float axist2 = (y - yp) / xy1;

            // acos returns 0..180°, so raix1 lies in −180..0, and the sign of the y offset is
            // recovered by the y > yp test.
            float raix1 = (float)(-Math.Acos(axist1) * (180 / Math.PI));//反余弦
            Vector3 axis1 = new Vector3(0, 0, 1);
            Vector3 axis2 = new Vector3(-axist2, axist1, 0);
            // With forward on z and up (−uy, ux, 0), the shot's local right axis points at the
            // target.
            shotTransform.rotation = Quaternion.LookRotation(axis1, axis2);
            float b1, b2;

            // When the target is above, θ = −raix1, shot1 faces θ + 20° and shot2 θ − 20°;
            // otherwise θ = raix1 and the two sides swap. Each move direction matches its shot.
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
                // reading transform.right for move2, move1, move; a target straight up (θ = 90°)
                // gives 70°, 110°, 90°.
                transform.Rotate(new Vector3(0, 0, -raix1));
                if (move2 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move2.direction = transform.right;
                }
                move2.speed = new Vector2(3, 3);
                transform.Rotate(new Vector3(0f, 0f, 40f));
                if (move1 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move1.direction = transform.right;
                }
                move1.speed = new Vector2(3, 3);
                transform.Rotate(new Vector3(0, 0, -20));
                if (move != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move.direction = transform.right;
                }
                move.speed = new Vector2(3, 3);
                raix1 -= 20;
                float x111 = 360 + raix1;
                // The turns total 360° (70 + 40 − 20 + 270), restoring the rotation.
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
                // Here the turns are θ + 20°, θ − 20°, θ; for a target straight down raix1 = −90
                // gives −70°, −110°, −90°, then 360 − θ = 450° brings the sum to 360°.
                transform.Rotate(new Vector3(0, 0, raix1));
                if (move2 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move2.direction = transform.right;
                }
                move2.speed = new Vector2(BulletS, BulletS);
                transform.Rotate(new Vector3(0, 0, -40));
                if (move1 != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move1.direction = transform.right;
                }
                move1.speed = new Vector2(BulletS, BulletS);
                transform.Rotate(new Vector3(0, 0, 20));
                if (move != null)
                {//计算xy值
                    //指示一个方向——>弧度制坐标，数轴只能表示角度！——>只能累加角度
                    move.direction = transform.right;
                }
                move.speed = new Vector2(BulletS, BulletS);
                raix1 -= 20;
                float x112 = 360 - raix1;
                transform.Rotate(new Vector3(0, 0, x112));
            }

            // At zero, the next CanAttack read begins the pause.
            k--;

        }

    }


}
