/*
 * A triple-shot enemy weapon tied to a fly8 mover: it fires only after that mover has finished its
 * descent and set isstop. Shots come in bursts of k volleys spaced shootingRate apart, with a
 * waitTime pause between bursts. Each volley spreads three shots around a target point that Update
 * locks and refreshes only every (k1 - 1) * shootingRate + waitTime seconds. The caller polls
 * CanAttack and calls Attack, which checks it again.
 */
using UnityEngine;

public class weapon8 : MonoBehaviour
{
    // Prefab of the shot
    // prefab
    public Transform shotPrefab;

    //触发攻击后五连发的时间间隔
    public float shootingRate = 0.2f;


    public int k = 5;
    public float waitTime = 2f;
    public float shootCooldomnpro = 2f;

    public Transform target;
    private float shootCooldown;

    public float x;
    public float y;
    public float xk;
    public float yk;
    public float positionTime;

    public int k1;

    //声音
    public AudioSource music;
    public AudioClip shot;
    public fly8 stop;
    //判断是否不移动
    public bool isstop;




    void Awake()
    {
        music = gameObject.GetComponent<AudioSource>();
        shot = Resources.Load<AudioClip>("xiaoguaishot");
        music.loop = false;
        music.clip = shot;
    }
    /// <summary>
    /// Square root by Newton's iteration from the starting guess n, stopping when x squared is
    /// within 0.0002 of n; for n = 9 the estimates are 9, 5, 3.4, about 3.02, then values ever
    /// closer to 3.
    /// </summary>
    float Sqr(float n)
    {
        double x = n;
        while (true)
        {
            if (x * x > n - 0.0002 && x * x < n + 0.0002)
                break;
            x = 0.5f * (x + n / x);
        }
        return (float)x;
    }
    void Start()
    {
        k1 = k;
    }
    void Update()
    {
        // isstop mirrors the fly8 flag each frame, and CanAttack stays false until it is true.
        isstop = stop.isstop;
        if (shootCooldown > 0)
            shootCooldown -= Time.deltaTime;
        // The between-burst pause counts down every frame, including the first 2 seconds after
        // spawn, and CanAttack refills it from waitTime.
        if (shootCooldomnpro > 0)
            shootCooldomnpro -= Time.deltaTime;
        if (positionTime > 0)//判断锁定时间，没到锁定时间就一直锁定当前坐标
        {
            positionTime -= Time.deltaTime;
            // While the lock lasts the method returns early, so the target is not re-read, and the
            // timers above must stay ahead of this return. With the defaults the lock is (5 - 1) *
            // 0.2 + 2 = 2.8 s, one burst plus one pause.
            return;
        }
        x = target.transform.position.x;
        y = target.transform.position.y;
        //锁定时间到了就给重新锁定时间，也就是重新锁定坐标个数的五倍的时间
        positionTime = (k1 - 1) * shootingRate + waitTime;

    }

    public void Attack(bool isEnemy)
    {
        if (CanAttack)
        {
            music.Play();//播放声音
            // Setting shootCooldown here spaces the volleys of a burst by shootingRate.
            shootCooldown = shootingRate;
            //创建一个左中右分别射击的子弹
            var shotTransform1 = Instantiate(shotPrefab);
            var shotTransform2 = Instantiate(shotPrefab);
            var shotTransform3 = Instantiate(shotPrefab);


            // 设置子弹的坐标
            shotTransform1.position = transform.position;
            shotTransform2.position = transform.position;
            shotTransform3.position = transform.position;

            //获取小怪的位置
            float xm = transform.position.x;
            float ym = transform.position.y;

            //获取第一个子弹的脚本
            var shotScript1 = shotTransform1.gameObject.GetComponent<ShotScript>();
            //判断此子弹数是不是属于怪物
            if (shotScript1 != null)
            {
                //如果是怪物的子弹赋值小怪
                shotScript1.isEnemyShot = isEnemy;

            }
            //获取第一个子弹的移动脚本
            var moveScript1 = shotTransform1.gameObject.GetComponent<MoveScript>();
            //获取第二个子弹的脚本
            var shotScript2 = shotTransform2.gameObject.GetComponent<ShotScript>();
            //判断此子弹数是不是属于怪物
            if (shotScript2 != null)
            {
                //如果是怪物的子弹赋值小怪
                shotScript2.isEnemyShot = isEnemy;
            }
            //获取第二个子弹的移动脚本
            var moveScript2 = shotTransform2.gameObject.GetComponent<MoveScript>();

            //获取第三个子弹的脚本
            var shotScript3 = shotTransform3.gameObject.GetComponent<ShotScript>();
            //判断此子弹数是不是属于怪物
            if (shotScript3 != null)
            {
                //如果是怪物的子弹赋值小怪
                shotScript3.isEnemyShot = isEnemy;
            }
            //获取第三个子弹的移动脚本
            var moveScript3 = shotTransform3.gameObject.GetComponent<MoveScript>();

            //计算到玩家的距离的平方
            float distance = ((x - xm) * (x - xm) + (y - ym) * (y - ym));
            //方法上调用方法开算算数平方根
            float c = Sqr(distance);
            //利用三角函数计算sinA与cosB的值，这里调用还敌人的坐标计算的
            float angle0 = (x - xm) / c;
            // angle1 and angle0 are the sine and cosine of the direction to the locked point;
            // angle2 and angle3 shift the cosine by 0.5 to tilt the side shots' sprites.
            float angle1 = (y - ym) / c;
            float angle2 = angle0 - 0.5f;
            float angle3 = angle0 + 0.5f;
            //通过cosA的值得到A的度数
            float angle = (float)(-System.Math.Acos(angle0) * 180 / System.Math.PI);

            //调用四元数的函数求出三组xyz的值
            Vector3 zheng = new Vector3(0, 0, 1);
            // Each LookRotation keeps forward on +z and uses the vector as up, so a shot's local
            // right ends up 90 degrees clockwise of that vector; for the middle shot that is the
            // aim direction.
            Vector3 zuo = new Vector3(-angle1, angle0, 0);
            Vector3 zuoo = new Vector3(-angle1, angle2, 0);
            Vector3 youy = new Vector3(-angle1, angle3, 0);

            //为每个子弹的弧度进行赋值
            shotTransform2.rotation = Quaternion.LookRotation(zheng, zuoo);
            shotTransform1.rotation = Quaternion.LookRotation(zheng, zuo);
            shotTransform3.rotation = Quaternion.LookRotation(zheng, youy);

            // acos gives only 0 to 180 degrees, so this test on the vertical offset picks the turn
            // signs. The object turns in steps, reading transform.right after each, then turns
            // back. With the target 45 degrees up-right, angle is -45 and the turns of 25, +40 and
            // -20 give 25, 65 and 45 degrees; the final 315 completes 360.
            if (y > ym)//vec2.y>vec1.y
            {
                angle += 20f;
                transform.Rotate(new Vector3(0, 0, -angle));
                if (moveScript3 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript3.direction = transform.right;
                }

                //子弹的速度，因为是打向人类，所以给大一点的速度
                moveScript3.speed = new Vector2(3, 3);

                transform.Rotate(new Vector3(0, 0, 40));
                if (moveScript2 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript2.direction = transform.right;
                }

                //子弹的速度，因为是打向人类，所以给大一点的速度
                moveScript2.speed = new Vector2(3, 3);

                transform.Rotate(new Vector3(0, 0, -20));
                if (moveScript1 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript1.direction = transform.right;
                }
                moveScript1.speed = new Vector2(3, 3);

                angle = angle - 20f;
                var angle22 = 360f + angle;
                transform.Rotate(new Vector3(0, 0, angle22));
            }
            else
            {
                // Target at or below: angle already equals the aim angle, so the turns use the
                // opposite signs, and the final 360 - angle again completes a full circle.
                angle += 20f;
                transform.Rotate(new Vector3(0, 0, angle));
                if (moveScript3 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript3.direction = transform.right;
                }

                //子弹的速度，因为是打向人类，所以给大一点的速度
                moveScript3.speed = new Vector2(3, 3);

                transform.Rotate(new Vector3(0, 0, -40));
                if (moveScript2 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript2.direction = transform.right;
                }
                //子弹的速度，因为是打向人类，所以给大一点的速度
                moveScript2.speed = new Vector2(3, 3);

                transform.Rotate(new Vector3(0, 0, 20));
                if (moveScript1 != null)
                {
                    //重新设置下脚本让子弹移动起来，并向前移动
                    moveScript1.direction = transform.right;
                }
                moveScript1.speed = new Vector2(3, 3);

                angle = angle - 20f;
                var angle22 = 360f - angle;
                transform.Rotate(new Vector3(0, 0, angle22));
            }
            k--;
        }
    }

    //weapon8的射击需要达到或者正在射击，所以可以射击的方法会跟weappn1不太一样
    public bool CanAttack
    {
        get
        {

            if (k <= 0)
            {
                // Once k is zero, reading the getter refills k and restarts the waitTime pause.
                k = k1;
                shootCooldomnpro = waitTime;
            }
            return shootCooldown <= 0f && shootCooldomnpro <= 0f && isstop;
            // shootCooldown <= 0f当前时间达到冷却时间的时候执行
        }
    }
}
