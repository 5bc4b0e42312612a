/*
 * A triple-shot enemy weapon that waits until the target comes within about 1.7 units, then, after
 * reactionTime seconds, fires bursts of five volleys spaced shootingRate apart. Bursts are
 * separated by a shootCooldomnplus pause. Each volley aims at the target position sampled on the
 * burst's first shot, sending one shot straight at it and two more 20 degrees to either side. The
 * caller polls CanAttack and calls Attack; CanAttack refills k from k1 and starts the pause once k
 * reaches zero, and Update counts down all three timers.
 */
using UnityEngine;

public class testweaponScript : MonoBehaviour
{
    //射击发射物素材
    public Transform shotPrefab;

    //五连发射击冷却间隔
    public float shootingRate = 0.2f;
    //连发次数
    private int k = 5;
    //触发射击冷却
    public float reactionTime = 2f;
    //变数两间隔
    public float shootCooldomnplus = 2f;
    //目标数据
    public Transform target;
    //发射间隔冷却时间
    private float shootCooldown;
    //目标x坐标
    private float x;
    //目标y坐标
    private float y;
    //目标当前x坐标
    private float xx;
    //目标当前y坐标
    private float yy;
    //变数两间隙
    private float shootCooldomnplus1;
    //连发次数
    private int k1;
    //射击音效
    public AudioSource music;
    public AudioClip shot;

    //可射击
    public bool canshot;
    //停止射击
    private bool shootstop;




    void Awake()
    {
        music = gameObject.GetComponent<AudioSource>();
        shot = Resources.Load<AudioClip>("xiaoguaishot");
        music.loop = false;
        music.clip = shot;
    }
    //开平方函数
    float Sqr(float n)
    {
        // Square root by Newton's iteration starting from n itself, stopping once x squared is
        // within 0.0002 of n; for n = 4 the estimates run 4, 2.5, 2.05, about 2.0006, then about
        // 2.0.
        double x = n;
        while (true)
        {
            if (x * x > n - 0.0002 && x * x < n + 0.0002)
                break;
            x = 0.5f * (x + n / x);
        }
        return (float)x;
    }
    // Start is called before the first frame update
    void Start()
    {
        k1 = k;
        shootCooldomnplus1 = shootCooldomnplus;
    }

    // Update is called once per frame
    void Update()
    {
        //射击冷却等待
        if (shootCooldown > 0)
            shootCooldown -= Time.deltaTime;
        //触发射击冷却等待
        if (canshot == true)
        {
            // reactionTime only starts counting after canshot is set, so the first volley comes
            // reactionTime seconds after the target first gets in range. It is never refilled, so
            // later bursts are paced only by the pause.
            if (reactionTime > 0)
                reactionTime -= Time.deltaTime;
        }
        //变数两间隙
        if (shootstop == true)
        {
            // The pause runs only while shootstop is set, and reaching zero clears shootstop,
            // which CanAttack needs before the next burst.
            if (shootCooldomnplus > 0)
                shootCooldomnplus -= Time.deltaTime;
            else
                shootstop = false;
        }
        //每一帧获取目标位置
        xx = target.transform.position.x;
        yy = target.transform.position.y;
        //出怪的位置
        float xm = transform.position.x;
        float ym = transform.position.y;
        //求出两点的距离
        float dis = ((xx - xm) * (xx - xm) + (yy - ym) * (yy - ym));
        // dis is the squared distance and Sqr turns it into the distance; canshot latches on, and
        // nothing here turns it off again.
        if (Sqr(dis) <= 1.7)
        {
            canshot = true;
        }

    }


    public void Attack(bool isEnemy)
    {
        if (CanAttack)
        {
            //播放声音
            music.Play();
            //冷却时间获得
            shootCooldown = shootingRate;
            // On the last volley of a burst (k == 1) the pause timer is refilled, so the countdown
            // that starts when CanAttack sets shootstop begins at full length.
            if (k == 1)
            {
                //变数两间隔获得
                shootCooldomnplus = shootCooldomnplus1;
            }
            // k == 5 marks the first volley of a burst, so all five volleys aim at where the
            // target was when the burst began.
            if (k == 5)
            {
                //单次开始瞄准目标获得位置
                x = target.transform.position.x;
                y = target.transform.position.y;
            }


            //创建发射物
            var shotTransform1 = Instantiate(shotPrefab);
            var shotTransform2 = Instantiate(shotPrefab);
            var shotTransform3 = Instantiate(shotPrefab);

            //发射位置
            shotTransform1.position = transform.position;
            shotTransform2.position = transform.position;
            shotTransform3.position = transform.position;


            //发射起点的坐标
            float xm = transform.position.x;
            float ym = transform.position.y;

            //目标
            var shotScript1 = shotTransform1.gameObject.GetComponent<ShotScript>();
            if (shotScript1 != null)
            {
                shotScript1.isEnemyShot = isEnemy;

            }
            var moveScript1 = shotTransform1.gameObject.GetComponent<MoveScript>();

            var shotScript2 = shotTransform2.gameObject.GetComponent<ShotScript>();
            if (shotScript2 != null)
            {
                shotScript2.isEnemyShot = isEnemy;
            }
            var moveScript2 = shotTransform2.gameObject.GetComponent<MoveScript>();

            var shotScript3 = shotTransform3.gameObject.GetComponent<ShotScript>();
            if (shotScript3 != null)
            {
                shotScript3.isEnemyShot = isEnemy;
            }
            var moveScript3 = shotTransform3.gameObject.GetComponent<MoveScript>();

            // angle0 and angle1 are the cosine and sine of the aim direction toward the locked
            // point. angle is minus their acos in degrees, so it lies between -180 and 0 and loses
            // which side of the horizontal the target is on; the y test below recovers that.
            float distance = ((x - xm) * (x - xm) + (y - ym) * (y - ym));

            float c = Sqr(distance);
            float angle0 = (x - xm) / c;
            float angle = (float)(-System.Math.Acos(angle0) * 180 / System.Math.PI);
            float angle2;
            float angle3;
            float angle1 = (y - ym) / c;




            Vector3 z = new Vector3(0, 0, 1);
            // With forward fixed on +z and up set to the aim direction turned 90 degrees, the
            // middle shot's local right axis points along the aim.
            Vector3 zuo = new Vector3(-angle1, angle0, 0);

            shotTransform1.rotation = Quaternion.LookRotation(z, zuo);
            //角度转弧度公式为：（Degree*Π）/180,其中Π为PI，约等于3.14
            if (y > ym)//vec2.y>vec1.y
            {
                double angle22 = (-angle + 20f) / 180f * System.Math.PI;
                angle2 = (float)System.Math.Cos(angle22);
                float angle222 = (float)System.Math.Sin(angle22);
                Vector3 zuoo = new Vector3(-angle222, angle2, 0);
                shotTransform2.rotation = Quaternion.LookRotation(z, zuoo);

                double angle33 = (-angle - 20f) / 180f * System.Math.PI;
                angle3 = (float)System.Math.Cos(angle33);
                float angle333 = (float)System.Math.Sin(angle33);
                Vector3 youy = new Vector3(-angle333, angle3, 0);
                shotTransform3.rotation = Quaternion.LookRotation(z, youy);




                angle = angle + 20f;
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

                // The last turn brings the total to 360 degrees, so this object ends up facing as
                // before the volley; in the 45 degree example, 25 + 40 - 20 + 315 = 360.
                angle = angle - 20f;
                var angle22222 = 360f + angle;
                transform.Rotate(new Vector3(0, 0, angle22222));
            }
            else
            {
                // Target at or below this object: angle itself is theta, so the signs flip. Shot
                // two goes to theta - 20 and shot three to theta + 20, and the closing turn of 360
                // - theta again completes a full circle.
                double angle22 = (angle - 20f) / 180f * System.Math.PI;
                angle2 = (float)System.Math.Cos(angle22);
                float angle222 = (float)System.Math.Sin(angle22);
                Vector3 zuoo = new Vector3(-angle222, angle2, 0);
                shotTransform2.rotation = Quaternion.LookRotation(z, zuoo);

                double angle33 = (angle + 20f) / 180f * System.Math.PI;
                angle3 = (float)System.Math.Cos(angle33);
                float angle333 = (float)System.Math.Sin(angle33);
                Vector3 youy = new Vector3(-angle333, angle3, 0);
                shotTransform3.rotation = Quaternion.LookRotation(z, youy);




                angle = angle + 20f;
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
                var angle22222 = 360f - angle;
                transform.Rotate(new Vector3(0, 0, angle22222));
            }
            k--;//开枪次数一
        }
    }

    public bool CanAttack
    {
        get
        {
            // Reading this getter changes state: once the fifth volley has dropped k to zero, the
            // first read refills k and starts the pause, so it returns false until the pause ends.
            if (k <= 0)
            {
                k = k1;
                shootstop = true;
            }
            //射击冷却、触发冷却、变数两间隔
            return shootCooldown <= 0f && reactionTime <= 0f && shootstop == false;
        }
    }
}
