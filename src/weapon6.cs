/*
 * Fires aimed three-shot volleys in bursts at a target once the linked fly6 has stopped. Update
 * runs down the shot cooldown, the pause between bursts and positionTime, which snapshots the
 * target's position once per cycle so a whole burst aims at one point. Attack spreads three shots
 * 20 degrees apart around that point by turning this object, reading its right axis, then turning
 * it back; CanAttack counts shots through k.
 */
using UnityEngine;

public class weapon6 : MonoBehaviour
{
    public Transform shotPrefab;
    public Transform target;
    public float shootingRate = 0.2f;
    /// <summary>
    /// Shots left in the current burst; Start copies it to k1 so the full count can be restored.
    /// </summary>
    public int k = 5;
    public float waitTime = 2f;
    public float shootCooldomnpro = 2f;//每一次循环的时间
    private float shootCooldown;
    public float x;
    public float y;
    public float xk;
    public float yk;
    public float positionTime;
    public int k1;
    public AudioSource music;
    public AudioClip shot;
    public fly6 stop;
    public bool isstop;
    void Awake()
    {
        music = gameObject.GetComponent<AudioSource>();
        shot = Resources.Load<AudioClip>("xiaoguaishot");
        music.loop = false;
        music.clip = shot;
    }

    /// <summary>
    /// Newton's square root starting from n, stopping once x*x is within 0.0002 of n: for 9 the
    /// guesses run 9, 5, 3.4, 3.0235, 3.00009, then about 3, which passes; 0 returns 0 at once.
    /// </summary>
    float Sqr(float n)
    {
        double x = n;
        while (true)
        {
            if (x * x > n - 0.0002 && x * x < n + 0.0002)//控制精度
                break;
            else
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
        isstop = stop.isstop;
        if (shootCooldown > 0)//子弹冷却时间
        {
            shootCooldown -= Time.deltaTime;
        }
        if (shootCooldomnpro > 0)//子弹发射一组的时间
        {
            shootCooldomnpro -= Time.deltaTime;
        }
        if (positionTime > 0)
        {
            positionTime -= Time.deltaTime;
        }
        else
        {
            x = target.transform.position.x;
            y = target.transform.position.y;
            // E.g. (5-1)*0.2 + 2 = 2.8 s, one burst and its pause, so the aim point is refreshed
            // about once per burst.
            positionTime = (k1 - 1) * shootingRate + waitTime;
            //一次循环的时间为发射离散子弹时间和等待时间
        }
    }
    public void Attack(bool isEnemy)//武器攻击,包括武器的特殊造型
    {
        if (CanAttack)
        {
            music.Play();
            shootCooldown = shootingRate;
            //创建一个射击对象
            var shotTransform = Instantiate(shotPrefab);
            var shotTransform1 = Instantiate(shotPrefab);
            var shotTransform2 = Instantiate(shotPrefab);
            // 设置射击对象的位置
            shotTransform.position = transform.position;
            shotTransform1.position = transform.position;
            shotTransform2.position = transform.position;
            float x1 = transform.position.x;//敌人位置
            float y1 = transform.position.y;

            ShotScript shot0 = shotTransform.gameObject.GetComponent<ShotScript>();
            if (shot0 != null)
            {
                shot0.isEnemyShot = isEnemy;
            }
            //让射击对象相对于当前物体方向为dirction
            MoveScript move = shotTransform.gameObject.GetComponent<MoveScript>();
            ShotScript shot1 = shotTransform1.gameObject.GetComponent<ShotScript>();
            if (shot1 != null)
            {
                shot1.isEnemyShot = isEnemy;
            }
            MoveScript move1 = shotTransform1.gameObject.GetComponent<MoveScript>();
            ShotScript shot2 = shotTransform2.gameObject.GetComponent<ShotScript>();
            if (shot2 != null)
            {
                shot2.isEnemyShot = isEnemy;
            }
            MoveScript move2 = shotTransform2.gameObject.GetComponent<MoveScript>();

            // 计算当前射击方向的方向导数
            float c1 = (x - x1) * (x - x1) + (y - y1) * (y - y1);
            // c2 is the distance, so xx and yy form the unit vector toward the snapshotted point:
            // weapon at (0,0), point at (3,4) gives c1 = 25, c2 = 5, xx = 0.6, yy = 0.8 and deg =
            // -53.13.
            float c2 = Sqr(c1);
            float xx = (x - x1) / c2;
            float yy = (y - y1) / c2;
            float x2 = xx - 0.5f;
            float x3 = xx + 0.5f;
            float deg = (float)-(System.Math.Acos(xx) * 180 / System.Math.PI);

            Vector3 a1 = new Vector3(0f, 0f, 1f);
            Vector3 a2 = new Vector3(-(yy), xx, 0f);
            Vector3 a3 = new Vector3(-(yy), x2, 0f);
            Vector3 a4 = new Vector3(-(yy), x3, 0f);
            // With forward +z, the up vector (-yy, xx) leaves the middle shot's right axis
            // pointing at the target; shifting its y by 0.5 either way tilts the side shots'
            // sprites.
            shotTransform1.rotation = Quaternion.LookRotation(a1, a3);
            shotTransform.rotation = Quaternion.LookRotation(a1, a2);
            shotTransform2.rotation = Quaternion.LookRotation(a1, a4);
            // Acos drops the angle's sign, so this branch picks the turn direction. In the example
            // an unrotated weapon turns to 33.13 degrees for move2, 73.13 for move1 and 53.13 for
            // move, straight at the target; the four turns sum to 360.
            if (y > y1)
            {
                deg = deg + 20;
                transform.Rotate(new Vector3(0f, 0f, -deg));
                if (move2 != null)
                {
                    move2.direction = this.transform.right;//转向目标
                }
                move2.speed = new Vector2(3f, 3f);
                transform.Rotate(new Vector3(0f, 0f, 40));
                if (move1 != null)
                {
                    move1.direction = this.transform.right;//转向目标
                }
                move1.speed = new Vector2(3f, 3f);
                transform.Rotate(new Vector3(0f, 0f, -20));
                if (move != null)
                {
                    move.direction = this.transform.right; //转向目标
                }
                move.speed = new Vector2(3f, 3f);
                deg = deg - 20;
                float rotate1 = 360 + deg;
                transform.Rotate(new Vector3(0f, 0f, rotate1));
            }
            else
            {
                // Mirror of the branch above: aim point (3,-4) gives -33.13, -73.13 and -53.13
                // degrees, and the turns again sum to 360.
                deg = deg + 20;
                transform.Rotate(new Vector3(0f, 0f, deg));
                if (move2 != null)
                {
                    move2.direction = this.transform.right;//转向目标
                }
                move2.speed = new Vector2(3f, 3f);
                transform.Rotate(new Vector3(0f, 0f, -40));
                if (move1 != null)
                {
                    move1.direction = this.transform.right;//转向目标
                }
                move1.speed = new Vector2(3f, 3f);
                transform.Rotate(new Vector3(0f, 0f, 20));
                if (move != null)
                {
                    move.direction = this.transform.right; //转向目标
                }
                move.speed = new Vector2(3f, 3f);
                deg = deg - 20;
                float rotate1 = 360 - deg;
                transform.Rotate(new Vector3(0f, 0f, rotate1));
            }

            k = k - 1;
        }
    }

    public bool CanAttack
    {

        // Reading the property has a side effect: the first read after a burst's last shot refills
        // k and sets the pause to waitTime, so the pause starts then.
        get
        {
            // 射击对象生成完成则重新设置时间和位置等待再次生成
            if (k <= 0)
            {
                k = k1;
                shootCooldomnpro = waitTime;
            }
            return shootCooldown <= 0f && shootCooldomnpro <= 0f && isstop;
            //当连续发射完子弹，且武器冷却时间已过，且已经过了等待时间时才能生成离散子弹
        }
    }
}
