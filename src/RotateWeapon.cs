/*
 * Fires rings of sixteen bullets in bursts once a target has come near. Update runs the timers and
 * measures the planar distance to target, using the Newton square root in Sqr, to latch canshot,
 * which lets reactionTime start counting down. Attack is called from outside and is gated by
 * CanAttack, which needs the per-volley cooldown, the reaction delay and the pause between bursts
 * all to have expired. Each volley spreads its bullets 22.5 degrees apart and leaves the object
 * turned a further 10 degrees. k counts volleys down, and CanAttack refills it and starts the
 * pause that Update then runs down.
 */
using UnityEngine;

public class RotateWeapon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the starting values so a burst can be refilled: k1 restores k in CanAttack, and
        // shootCooldomnplus1 restores the pause in Attack.
        k1 = k;
        shootCooldomnplus1 = shootCooldomnplus;
        BulletNumPlus = BulletNum;
    }

    // Update is called once per frame
    void Update()
    {
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
        // reactionTime only starts draining after the target has once come within range; nothing
        // in this class sets canshot back to false.
        if (canshot)
        {
            if (reactionTime > 0)
            {
                reactionTime -= Time.deltaTime;
            }
        }
        // Runs down the pause between bursts while it is active; once it reaches zero, shootstop
        // clears and CanAttack can pass again.
        if (shootstop && shootCooldomnplus > 0)
        {
            shootCooldomnplus -= Time.deltaTime;
        }
        else
        {
            shootstop = false;
        }
        x = target.transform.position.x;
        y = target.transform.position.y;
        float Bx = transform.position.x;
        float By = transform.position.y;

        // Squared planar distance to the target, with z ignored; Sqr turns it into the real
        // distance, so the check below tests for a range of 1.7 units.
        float dis = (x - Bx) * (x - Bx) + (y - By) * (y - By);
        if (Sqr(dis) <= 1.7 )
        {
            canshot = true;
        }
    }

    //自制开平方算法
    float Sqr(float n)
    {
        // Newton iteration that starts from m = n and stops once m squared is within 0.0002 of n.
        // For n = 4, m goes 4, 2.5, 2.05, 2.0006, 2.0000001, and 4.0000004 lies inside the band,
        // so 2 is returned. For n = 0 the first test already passes and 0 comes back.
        double m = n;
        while (!(m * m > n - 0.0002 && m * m < n + 0.0002))
        {
            m = 0.5f * (m + n / m);
        }
        return (float)m;
    }



    /// <summary>
    /// Prefab cloned sixteen times per volley; its ShotScript and rotateMove components, when
    /// present, are set up in Attack.
    /// </summary>
    public Transform shotPrefab;
    public Transform target;
    /// <summary>
    /// Seconds between volleys within a burst, copied into shootCooldown on each shot.
    /// </summary>
    public float shootingRate = 0.20f;
    private float shootCooldown;
    private float x;
    private float y;
    private float shootCooldomnplus1;
    private int k1;
    /// <summary>
    /// Volleys left in the current burst; Attack counts it down and CanAttack refills it from k1
    /// when it reaches zero.
    /// </summary>
    private int k = 10;
    /// <summary>
    /// Delay in seconds after the target first comes in range before any volley can fire.
    /// </summary>
    public float reactionTime = 2f;
    /// <summary>
    /// Pause in seconds between bursts, counted down in Update while shootstop is set.
    /// </summary>
    public float shootCooldomnplus=2f;
    public AudioSource music; //申明
    public AudioClip shot; //申明
    public int BulletNum;
    public int BulletNumPlus;
    private float BulletAngle;
    public bool canshot;
    private bool shootstop;
    void Awake()
    {
        // GetComponent gives null when the object has no AudioSource, and the next lines would
        // then throw, so one must be attached.
        music = this.gameObject.GetComponent<AudioSource>(); //对应上这个物体的组件
        // Loads the clip by its path from a Resources folder.
        shot = (AudioClip)Resources.Load("xiaoguaishot");  //对应上这个音效音乐
        music.loop = false;  //默认循环播放设为否
        music.clip = shot;
    }
    public void Attack(bool isEnemy)
    {
        if (CanAttack)
        {
            print(1);
            music.Play();  //Play片段
            shootCooldown = shootingRate;
            // Before the last volley of a burst, the pause is refilled so the coming stop lasts
            // the full starting time.
            if (k==1)
            {
                shootCooldomnplus = shootCooldomnplus1;
            }

            // Sixteen bullets, all spawned at this object's position.
            Transform shotTransform = Instantiate(shotPrefab);
            Transform shotTransform1 = Instantiate(shotPrefab);
            Transform shotTransform2 = Instantiate(shotPrefab);
            Transform shotTransform3 = Instantiate(shotPrefab);
            Transform shotTransform4 = Instantiate(shotPrefab);
            Transform shotTransform5 = Instantiate(shotPrefab);
            Transform shotTransform6 = Instantiate(shotPrefab);
            Transform shotTransform7 = Instantiate(shotPrefab);
            Transform shotTransform8 = Instantiate(shotPrefab);
            Transform shotTransform9 = Instantiate(shotPrefab);
            Transform shotTransform10 = Instantiate(shotPrefab);
            Transform shotTransform11 = Instantiate(shotPrefab);
            Transform shotTransform12 = Instantiate(shotPrefab);
            Transform shotTransform13 = Instantiate(shotPrefab);
            Transform shotTransform14 = Instantiate(shotPrefab);
            Transform shotTransform15 = Instantiate(shotPrefab);

            shotTransform.position = transform.position;
            shotTransform1.position = transform.position;
            shotTransform2.position = transform.position;
            shotTransform3.position = transform.position;
            shotTransform4.position = transform.position;
            shotTransform5.position = transform.position;
            shotTransform6.position = transform.position;
            shotTransform7.position = transform.position;
            shotTransform8.position = transform.position;
            shotTransform9.position = transform.position;
            shotTransform10.position = transform.position;
            shotTransform11.position = transform.position;
            shotTransform12.position = transform.position;
            shotTransform13.position = transform.position;
            shotTransform14.position = transform.position;
            shotTransform15.position = transform.position;

            // Only the first four bullets take isEnemyShot from the argument; the other twelve
            // keep the prefab's setting.
            ShotScript shot = shotTransform.gameObject.GetComponent<ShotScript>();
            if (shot != null)
            {
                shot.isEnemyShot = isEnemy;
            }
            rotateMove move = shotTransform.gameObject.GetComponent<rotateMove>();

            ShotScript shot1 = shotTransform1.gameObject.GetComponent<ShotScript>();
            if (shot1 != null)
            {
                shot1.isEnemyShot = isEnemy;
            }
            rotateMove move1 = shotTransform1.gameObject.GetComponent<rotateMove>();

            ShotScript shot2 = shotTransform2.gameObject.GetComponent<ShotScript>();
            if (shot2 != null)
            {
                shot2.isEnemyShot = isEnemy;
            }
            rotateMove move2 = shotTransform2.gameObject.GetComponent<rotateMove>();

            ShotScript shot3 = shotTransform3.gameObject.GetComponent<ShotScript>();
            if (shot3 != null)
            {
                shot3.isEnemyShot = isEnemy;
            }
            rotateMove move3 = shotTransform3.gameObject.GetComponent<rotateMove>();
            rotateMove move4 = shotTransform4.gameObject.GetComponent<rotateMove>();
            rotateMove move5 = shotTransform5.gameObject.GetComponent<rotateMove>();
            rotateMove move6 = shotTransform6.gameObject.GetComponent<rotateMove>();
            rotateMove move7 = shotTransform7.gameObject.GetComponent<rotateMove>();
            rotateMove move8 = shotTransform8.gameObject.GetComponent<rotateMove>();
            rotateMove move9 = shotTransform9.gameObject.GetComponent<rotateMove>();
            rotateMove move10 = shotTransform10.gameObject.GetComponent<rotateMove>();
            rotateMove move11 = shotTransform11.gameObject.GetComponent<rotateMove>();
            rotateMove move12 = shotTransform12.gameObject.GetComponent<rotateMove>();
            rotateMove move13 = shotTransform13.gameObject.GetComponent<rotateMove>();
            rotateMove move14 = shotTransform14.gameObject.GetComponent<rotateMove>();
            rotateMove move15 = shotTransform15.gameObject.GetComponent<rotateMove>();

            // Each bullet's heading is this object's local x axis right after a rotation. The ring
            // therefore starts 10 degrees past the current facing and steps by 22.5 degrees; only
            // the angles matter, not the order of the move variables.
            transform.Rotate(new Vector3(0, 0, 10));
            if (move3 != null)
            {
                move3.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move9 != null)
            {
                move9.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move10 != null)
            {
                move10.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move11 != null)
            {
                move11.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move2 != null)
            {
                move2.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move15 != null)
            {
                move15.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move14 != null)
            {
                move14.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move13 != null)
            {
                move13.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move!=null)
            {
                move.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move4 != null)
            {
                move4.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move5 != null)
            {
                move5.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move6 != null)
            {
                move6.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move1 != null)
            {
                move1.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move7 != null)
            {
                move7.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move8 != null)
            {
                move8.direction = transform.right;
            }
            transform.Rotate(new Vector3(0, 0, 22.5f));
            if (move12 != null)
            {
                move12.direction = transform.right;
            }
            // This last turn brings the total to 10 + 16 × 22.5 = 370 degrees, so each volley's
            // ring sits 10 degrees on from the previous one.
            transform.Rotate(new Vector3(0, 0, 22.5f));
            k = k - 1;
            // After the last volley of a burst the object turns back 50 degrees. With the default
            // of ten volleys, 10 × 10 − 50 leaves a net turn of 50 degrees per burst.
            if (k == 0)
            {
                transform.Rotate(new Vector3(0, 0, -50f));
            }
        }
    }

   

    /// <summary>
    /// Reading this property has a side effect. When the burst is used up it refills k and starts
    /// the pause, so that read returns false, and attacks stay blocked until Update clears
    /// shootstop.
    /// </summary>
    public bool CanAttack
    {
        get
        {
            if (k<=0)
            {
                k = k1;
                shootstop = true;
            }
            return shootCooldown <= 0f && reactionTime <= 0 && shootstop == false;
        }
    }

    public void GeneratingBullets()
    {
    }
}
