/*
 * Fires radial bullet rings from firPoint while Eye.CanShoot is true. Update starts Round once
 * each time the flag rises and stops all coroutines once each time it falls, with Once and Once1
 * acting as a two-state latch. Round alternates an opening phase of moving rings with a phase of
 * held rings around the fire point until self is gone. CreatBullet records each bullet in
 * tempBullets so ClearBulletsList can destroy them all once self is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class F1 : MonoBehaviour
{
    // Start is called before the first frame update

    public bulletMover bulletTemplate;
    public Transform firPoint;
    public List<bulletMover> tempBullets;//子弹池
    public GameObject self;
    public EyeCheck Eye;
    public XiaoguaiHealthScript XH;
    public int D;
    public bool Once = true;
    public bool Once1 = true;
    public int num1;
    public AudioSource music;
    public AudioClip shoot;
    void Start()
    {
        tempBullets = new List<bulletMover>();
    }

    // Update is called once per frame
    void Update()
    {
        if (self == null)
        {
            ClearBulletsList();
        }

        if (Eye.CanShoot && Once)
        {
            // Fewer opening waves at higher D: D = 4 gives 6 waves, and D above 10 gives none.
            if (D <= 10)
            {
                int a = 10 - D;
                StartCoroutine(Round(a, firPoint.transform.position));
                Once = false;
                Once1 = true;
            }
            else
            {
                StartCoroutine(Round(0, firPoint.transform.position));
                Once = false;
                Once1 = true;
            }
        }
        if (!Eye.CanShoot&&Once1)
        {

            // Stops Round; the held bullets run their own DirChangeMoveMode and still set off.
            StopAllCoroutines();
            Once1 = false;
            Once = true;
        }
    }

    IEnumerator Round(int number,Vector3 creatPoint)
    {//创建多波子弹
        // The ring phase runs i = 0..num1, so D = 2 gives num1 = 5 and 6 waves; D of 8 or more is
        // capped at 11 waves.
        if (D <= 7)//D7之前第一波和第二波子弹数量改变
        {
            num1 = D + 3;
        }
        else
        {
            num1 = 10;
        }
        while (self != null)
        {
            {
                Vector3 bulletDir = firPoint.transform.up;//子弹方向
                // D + 3 bullets 360/(D+3)° apart, e.g. 5 bullets 72° apart for D = 2; a full wave
                // turns the direction exactly once around, so every wave repeats the same
                // directions.
                Quaternion rotateQuate = Quaternion.AngleAxis(360f / (D+3), Vector3.forward);//偏移角度
                for (int i = 0; i < number; i++)
                {
                    for (int a = 0; a < D+3; a++)
                    {
                        CreatBullet(bulletDir, creatPoint);
                        bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
                    }
                    yield return new WaitForSeconds(1f);
                }
                yield return new WaitForSeconds(0);
                bulletDir = firPoint.transform.up;//子弹方向
                rotateQuate = Quaternion.AngleAxis(360f / (D+7), Vector3.forward);//偏移角度
                float distance = 1f;
                for (int i = 0; i <= num1; i++)
                {
                    for (int a = 0; a < D + 7; a++)
                    {
                        // Each bullet starts 1 unit out along its own direction, making a ring of
                        // D + 7 around the fire point, e.g. 9 bullets 40° apart for D = 2.
                        creatPoint = firPoint.transform.position + bulletDir*distance;

                        bulletMover bullet = CreatBullet(bulletDir, creatPoint);
                        // Held in place until DirChangeMoveMode, running on the bullet, sets it
                        // moving.
                        bullet.isMove = false;
                        bullet.StartCoroutine(bullet.DirChangeMoveMode(10f, 0.4f, 15));
                        bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
                    }

                    yield return new WaitForSeconds(0.2f);
                }

                yield return new WaitForSeconds(3f);
                // The ring phase overwrote creatPoint; this puts the next opening phase back on
                // the fire point's current position, whereas the first pass used the position from
                // when Round was started.
                creatPoint = firPoint.transform.position;
            }
            
        }
    }

    IEnumerator FirRound(int number, Vector3 creatPoint)
    {//创建一波子弹
        Vector3 bulletDir = firPoint.transform.up;//子弹方向
        // Twelve bullets 30° apart close the circle; waves are 5 s apart.
        Quaternion rotateQuate = Quaternion.AngleAxis( 30, Vector3.forward);//偏移角度
        for (int i = 0; i < number; i++)
        {
            for (int a = 0; a < 12; a++)
            {
                CreatBullet(bulletDir, creatPoint);
                bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
            }
            yield return new WaitForSeconds(5f);
        }
        yield return null;
    }

    IEnumerator FireBallBulle()
    {//按顺序变换方向
        Vector3 bulletDir = firPoint.transform.up;//子弹方向
        // Eight waves of 18 held bullets 20° apart on a radius-1 ring, 0.2 s apart.
        Quaternion rotateQuate = Quaternion.AngleAxis(20f, Vector3.forward);//偏移角度
        float distance = 1f;
        for (int i = 0; i < 8; i++)
        {
            for (int a = 0; a < 18; a++)
            {
                Vector3 creatPoint = firPoint.transform.position + bulletDir*distance;

                bulletMover bullet = CreatBullet(bulletDir, creatPoint);
                bullet.isMove = false;
                bullet.StartCoroutine(bullet.DirChangeMoveMode(10f, 0.4f, 15));
                bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
            }

            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
    }

    public bulletMover CreatBullet(Vector3 dir, Vector3 creatPoint)
    {
        // Instantiate copies the template's active state, so SetActive(true) makes the clone
        // active even if the template is kept inactive.
        bulletMover bullet = GameObject.Instantiate<bulletMover>(bulletTemplate, creatPoint, Quaternion.identity);
        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        tempBullets.Add(bullet);
        music.loop = false;
        music.clip = shoot;
        music.Play();
        return bullet;
    }

    public void ClearBulletsList()
    {
        if (tempBullets.Count > 0)
        {
            // Destroy takes effect at the end of the frame; the Clear below drops the references
            // so repeated calls while self stays null destroy nothing more.
            for (int i = tempBullets.Count - 1; i >= 0; i--)
            {
                GameObject.Destroy(tempBullets[i].gameObject);
            }
        }
        tempBullets.Clear();
    }
}
