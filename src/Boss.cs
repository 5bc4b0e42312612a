/*
 * Runs the boss's bullet patterns once the health script reports the boss active and a five-second
 * countdown has passed. Update starts one endless pattern coroutine, Round, and also copies the
 * player's position into x and y each frame for the aimed spread in FirShotgun. Round steers
 * BossMove by writing its dir and speed between volleys. The CreatBullet variants clone prefabs
 * and record every clone in tempBullets. When the self reference turns null, all coroutines are
 * stopped and every recorded bullet is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    public HealthScript ttt;


    public Transform Reimu;
    /// <summary>
    /// Seconds counted down in Update before the pattern may start; it keeps falling below zero
    /// afterwards, which does no harm.
    /// </summary>
    private float WaitTime=5f;
    /// <summary>
    /// Makes sure the pattern coroutine and the fresh bullet list are created only once.
    /// </summary>
    private bool once = true;
    public bulletMover bulletTemplate;
    public bulletMover bullet1;
    public bulletMover bullet2;
    public bulletMover bullet3;
    public Transform firPoint;
    public List<bulletMover> tempBullets;

    public GameObject self;
    private float x;
    private float y;
    public BossMove move;
    
    /// <summary>
    /// Square root by Newton's method: it starts at x = n and repeats x = (x + n/x) / 2 until x*x
    /// is within 0.0002 of n. For n = 4 the steps are 4, 2.5, 2.05, 2.0006, 2.0000001. For n = 0
    /// the loop is skipped and 0 is returned.
    /// </summary>
    float Sqr(float n)
    {
        double x = n;

        while (x * x <= n - 0.0002 || x * x >= n + 0.0002)
        {
            x = 0.5f * (x + n / x);
        }
        return (float)x;
    }
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        WaitTime -= Time.deltaTime;
        // All three conditions must hold at once. Clearing once on the first pass keeps later
        // frames from restarting the pattern or replacing the list.
        if(ttt.BossActive&&once&&WaitTime<0)
        {
            gameObject.SetActive(true);
            // The list is assigned here, before any CreatBullet call adds to it.
            tempBullets = new List<bulletMover>();
            StartCoroutine(Round(7, firPoint.transform.position));
            once = false;
            Debug.Log(once);
        }
        if(self==null)//控制boss消失后弹幕结束
        {
            // This runs on every frame while self is null, so the list is cleared again each
            // frame.
            StopAllCoroutines();
            ClearBulletsList();
        }
        // Cached for FirShotgun, which aims relative to the player's position when it starts.
        x = Reimu.position.x;
        y = Reimu.position.y;
    }

    /// <summary>
    /// Moves left for two seconds, then loops forever through three phases: fanned sweeps, a spiral
    /// of rings, and delayed full rings. The creatPoint argument is overwritten before it is read.
    /// </summary>
    IEnumerator Round(int number ,Vector3 creatPoint)
    {
        move.dir = new Vector3(-1, 0, 0);
        move.speed = 1;
        yield return new WaitForSeconds(2);
        move.dir = new Vector3(0, 0, 0);
        move.speed = 0;
        while (true)
        {
            // Phase one is three sweeps. Each sweep restarts the base direction at (-1,-1,0),
            // which has length about 1.41 and is not normalised.
            for (int j=0;j<3;j++)
            {
            
            Vector3 bulletDir1 = new Vector3(-1, -1, 0);

            Quaternion rotateQuate1 = Quaternion.AngleAxis(10, Vector3.forward);
                var leftRota = Quaternion.AngleAxis(-30, Vector3.forward);
                var RightRota = Quaternion.AngleAxis(30, Vector3.forward);
            for (int i = 0; i < 10; i++)
            {
                        // Fires three bullets per volley. k = 0 fires along the base direction. k
                        // = 1 turns +30° and fires. k = 2 turns -60° to reach -30°, fires, then
                        // turns +30° back to the base.
                        for (int k=0;k<3;k++)
                        {
                            switch (k)
                            {
                                case 0:
                                    CreatBullet1(bulletDir1, firPoint.transform.position);
                                    break;
                                case 1:
                                    bulletDir1 = RightRota * bulletDir1;
                                    CreatBullet3(bulletDir1, firPoint.transform.position);
                                    break;
                                default:
                                    bulletDir1 = leftRota * leftRota * bulletDir1;
                                    CreatBullet2(bulletDir1, firPoint.transform.position);
                                        bulletDir1 = RightRota * bulletDir1;
                                    break;
                            }
                        }
                    // The boss drifts left on sweeps 0 and 2 and right on sweep 1.
                    if (j%2==0)
                    {
                        move.dir = new Vector3(-1, 0, 0);
                        move.speed = 1;
                    }
                    else
                    {
                        move.dir = new Vector3(1,0, 0);
                        move.speed = 1;
                    }
                    // Turning the fan 10° after each of the ten volleys makes a sweep fire at 0°,
                    // 10°, … 90° from the starting direction.
                    bulletDir1 = rotateQuate1 * bulletDir1;
                    
                yield return new WaitForSeconds(0.2f);
            }
            }
            move.dir = new Vector3(0, 0, 0);
            move.speed = 0;
            yield return new WaitForSeconds(0);
            creatPoint = firPoint.transform.position;


            Vector3 bulletDir = firPoint.transform.up;
                Quaternion rotateQuate = Quaternion.AngleAxis(10, Vector3.forward);

                // Phase two gives each round 12 bullets 10° apart. The direction is not reset
                // between rounds, so 7 rounds cover 840° as a spiral of 84 bullets.
                for (int i = 0; i < number; i++)
                {
                    for (int a= 0; a < 12; a++)
                    {
                        CreatBullet(bulletDir, creatPoint);

                        bulletDir = rotateQuate * bulletDir;
                    }
                    yield return new WaitForSeconds(0.2f);
                }

                yield return new WaitForSeconds(0);
            
            creatPoint = firPoint.transform.position;
            move.dir = new Vector3(1, 0, 0);
            move.speed = 1;
            yield return new WaitForSeconds(2);
            move.dir = new Vector3(0, 0, 0);
            move.speed = 0;
            bulletDir = firPoint.transform.up;
            rotateQuate = Quaternion.AngleAxis(20, Vector3.forward);
            float distance = 1;
            // Phase three fires 8 full rings of 18 bullets 20° apart. Each bullet spawns 1 unit
            // out along its own direction.
            for (int i = 0; i < 8; i++)
            {
                for (int a = 0; a < 18; a++)
                {
                    creatPoint = firPoint.transform.position + bulletDir * distance;
                    bulletMover bullet = CreatBullet2(bulletDir, creatPoint);
                    // The bullet is frozen here and its later motion is handed to its
                    // DirChangeMoveMode coroutine, which runs on the boss.
                    bullet.isMove = false;
                    StartCoroutine(bullet.DirChangeMoveMode(10, 0.4f, 15));


                    bulletDir = rotateQuate * bulletDir;
                    // CreatBullet2 has already set speed to 1, so each phase-three bullet ends up
                    // at 1.5.
                    bullet.speed += 0.5f;
                }
                yield return new WaitForSeconds(0.2f);

            }
            yield return new WaitForSeconds(3);
            creatPoint = firPoint.transform.position;

        }
    }

    /// <summary>
    /// Builds the unit vector from the boss to the cached player position and then rotates it 90°.
    /// For a player 3 right and 4 up, the distance is 5 and V = (-0.8, 0.6). It then fires ten
    /// volleys of a three-bullet fan (0°, +30°, -30°), 0.5 s apart, without turning between
    /// volleys.
    /// </summary>
    IEnumerator FirShotgun()
    {
        float chashux = transform.position.x;
        float chashuy = transform.position.y;
        float chash= (x - chashux) * (x - chashux) + (y - chashuy) * (y - chashuy);
        float jc =Sqr(chash);
        float dcosa = (x - chashux) / jc;
        float dsina = (y - chashuy) / jc;
        Vector3 V= new Vector3(-dsina, dcosa);


        Vector3 bulletDir = V;
        var leftRota = Quaternion.AngleAxis(-30, Vector3.forward);
        var RightRota = Quaternion.AngleAxis(30, Vector3.forward);
        for (int i = 0; i < 10; i++)
        {

            for (int j = 0; j < 3; j++)
            {
                switch (j)
                {
                    case 0:
                        CreatBullet2(bulletDir, firPoint.transform.position);
                        break;
                    case 1:
                        bulletDir = RightRota * bulletDir;
                        CreatBullet2(bulletDir, firPoint.transform.position);
                        break;
                    default:
                        bulletDir = leftRota * leftRota * bulletDir;
                        CreatBullet2(bulletDir, firPoint.transform.position);
                        bulletDir = RightRota * bulletDir;
                        break;
                }

            }
            yield return new WaitForSeconds(0.5f);
        }
    }


    /// <summary>
    /// Each round fires 12 bullets 30° apart, a full circle, so every round repeats the same
    /// directions, with 5 s between rounds.
    /// </summary>
    IEnumerator FirRound(int number, Vector3 creatPoint)
    {

        Vector3 bulletDir = firPoint.transform.up;
        Quaternion rotateQuate = Quaternion.AngleAxis(30, Vector3.forward);

        for (int i = 0; i < number; i++)
        {
            for (int j = 0; j < 12; ++j)
            {
                CreatBullet(bulletDir, creatPoint);

                bulletDir = rotateQuate * bulletDir;
            }
            yield return new WaitForSeconds(5f);
        }
        yield return null;
    }

    /// <summary>
    /// Fires the same 8 delayed rings as phase three of Round, but uses bulletTemplate and leaves
    /// speed at 1.
    /// </summary>
    IEnumerator FireBallBulle()
    {

        Vector3 bulletDir = firPoint.transform.up;
        Quaternion rotateQuate = Quaternion.AngleAxis(20, Vector3.forward);
        float distance = 1;
        for (int k = 0; k < 8; k++)
        {
            for (int i = 0; i < 18; i++)
            {
                Vector3 creatPoi = firPoint.transform.position + bulletDir * distance;
                bulletMover bullet = CreatBullet(bulletDir, creatPoi);
                bullet.isMove = false;
                StartCoroutine(bullet.DirChangeMoveMode(10, 0.4f, 15));


                bulletDir = rotateQuate * bulletDir;
            }
            yield return new WaitForSeconds(0.2f);

        }
        yield return null;
    }

    /// <summary>
    /// Clones the prefab at the given point without rotation and activates the clone. It sets the
    /// direction and a speed of 1, and records the bullet so ClearBulletsList can destroy it. The
    /// three variants below differ only in which prefab they clone.
    /// </summary>
    public bulletMover CreatBullet(Vector3 dir, Vector3 creatPoint)

    {
        bulletMover bullet = Instantiate(bulletTemplate, creatPoint, Quaternion.identity);

        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        bullet.speed = 1;
        tempBullets.Add(bullet);
        return bullet;
    }
    public bulletMover CreatBullet1(Vector3 dir, Vector3 creatPoint)

    {
        bulletMover bullet = Instantiate(bullet1, creatPoint, Quaternion.identity);

        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        bullet.speed = 1;
        tempBullets.Add(bullet);
        return bullet;
    }
    public bulletMover CreatBullet2(Vector3 dir, Vector3 creatPoint)

    {
        bulletMover bullet = Instantiate(bullet2, creatPoint, Quaternion.identity);

        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        bullet.speed = 1;
        tempBullets.Add(bullet);
        return bullet;
    }
    public bulletMover CreatBullet3(Vector3 dir, Vector3 creatPoint)

    {
        bulletMover bullet = Instantiate(bullet3, creatPoint, Quaternion.identity);

        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        bullet.speed = 1;
        tempBullets.Add(bullet);
        return bullet;
    }

    public void ClearBulletsList()
    {
        // The list is emptied whether or not it held anything.
        if (tempBullets.Count > 0)
        {
            for (int i = tempBullets.Count - 1; i >= 0; i--)
            {
                Destroy(tempBullets[i].gameObject);

            }
        }
        tempBullets.Clear();
    }
}
