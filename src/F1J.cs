/*
 * Fires the same two-phase radial rings as F1, with timings that scale with D. Update starts Round
 * once when Eye.CanShoot rises and stops every coroutine once when it falls. Round fixes its wave
 * interval, ring-wave count and cycle pause from D before looping, and bullets made by CreatBullet
 * are tracked in tempBullets for ClearBulletsList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class F1J : MonoBehaviour
{
    // Start is called before the first frame update

    public bulletMover bulletTemplate;
    public Transform firPoint;
    public List<bulletMover> tempBullets;//子弹池
    public GameObject self;
    public EyeCheck Eye;
    public int D;
    private int num1;
    private float Time1, Time2;
    public bool Once = true;
    public bool Once1 = true;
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

        if(Eye.CanShoot&&Once)
        {
            // D = 3 gives 4 opening waves; D above 7 gives none.
            if (D <= 7)
            {
                int a = 7 - D;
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
        if (!Eye.CanShoot && Once1)
        {
            print("Eyefalse");
            StopAllCoroutines();
            Once1 = false;
            Once = true;
        }
    }

    IEnumerator Round(int number,Vector3 creatPoint)
    {//创建多波子弹
        // The wave interval shrinks by 0.01 s per D from 0.6 s and is floored at 0.1 s, which is
        // reached at D = 50.
        Time1 = 0.6f - 0.01f*D;
        if(Time1 < 0.1f)
        {
            Time1 = 0.1f;//波间间隔
        }
        if (D <= 7)//D7之前第一波和第二波子弹数量改变
        {
            num1 = D + 3;
        }
        else
        {
            num1 = 10;
        }
        // Pause after each cycle: D = 3 gives 2 s, and D of 5 or more gives none.
        Time2 = 5 - D;
        if (Time2 < 0)
        {
            Time2 = 0;
        }
        while (self != null)
        {
            Vector3 bulletDir = firPoint.transform.up;//子弹方向
            // D + 7 bullets per opening wave, e.g. 10 bullets 36° apart for D = 3; a full wave
            // turns the direction exactly once around.
            Quaternion rotateQuate = Quaternion.AngleAxis((360f/(D + 7)), Vector3.forward);//偏移角度
            for (int i = 0; i < number; i++)
            {
                for (int a = 0; a < D + 7; a++)
                {
                    CreatBullet(bulletDir, creatPoint);
                    bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
                }
                yield return new WaitForSeconds(Time1);
            }
            yield return new WaitForSeconds(0);
            bulletDir = firPoint.transform.up;//子弹方向
            rotateQuate = Quaternion.AngleAxis((360f/(D+9)), Vector3.forward);//偏移角度
            float distance = 1f;
            // Unlike F1 this runs num1 waves, not num1 + 1: D = 3 gives 6 waves of 12 bullets 30°
            // apart.
            for (int i = 0; i < num1; i++)
            {
                for (int a = 0; a < D + 9; a++)
                {
                    creatPoint = firPoint.transform.position + bulletDir * distance;

                    bulletMover bullet = CreatBullet(bulletDir, creatPoint);
                    bullet.isMove = false;
                    bullet.StartCoroutine(bullet.DirChangeMoveMode(10f, 0.4f, 15));
                    bulletDir = rotateQuate * bulletDir;//子弹按视角偏移
                }

                yield return new WaitForSeconds(Time1);
            }

            yield return new WaitForSeconds(Time2);
            // Resets the spawn point the ring phase overwrote, so the next opening phase fires
            // from the fire point's current position.
            creatPoint = firPoint.transform.position;
        }
    }

    public bulletMover CreatBullet(Vector3 dir, Vector3 creatPoint)
    {
        bulletMover bullet = GameObject.Instantiate<bulletMover>(bulletTemplate, creatPoint, Quaternion.identity);
        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        tempBullets.Add(bullet);
        music.loop = false;
        music.clip = shoot;
        // Play restarts the clip for every bullet, so a wave created in one frame sounds as one
        // shot.
        music.Play();
        return bullet;
    }

    public void ClearBulletsList()
    {
        if (tempBullets.Count > 0)
        {
            for (int i = tempBullets.Count - 1; i >= 0; i--)
            {
                GameObject.Destroy(tempBullets[i].gameObject);
            }
        }
        tempBullets.Clear();
    }
}
