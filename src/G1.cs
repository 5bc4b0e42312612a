/*
 * Sprays bullets in random directions while Eye.CanShoot holds, and halts its walker meanwhile
 * through IsMove. Update starts Radom once when the flag rises and stops it once when it falls,
 * using Once and Once1 as a latch. Bullets go through CreatBullet into tempBullets, and
 * ClearBulletsList destroys them once self is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class G1 : MonoBehaviour
{
    // Start is called before the first frame update

    public Transform firPoint;
    public bulletMover bulletTemplate;
    public List<bulletMover> tempBullets;//子弹池
    public GameObject self;
    public EyeCheck Eye;
    public float Time;
    public bool Once = true;
    public bool Once1 = true;
    public bool IsMove = true;
    private Vector3 bulletRotate;
    public int D;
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

        if (Eye.CanShoot&&Once)
        {
            // GMove reads IsMove and stands still while this is false.
            IsMove = false;
            //开始处理
            StartCoroutine(Radom(D, firPoint.transform.position));
            Once = false;
            Once1 = true;
        }

        if (!Eye.CanShoot&&Once1)
        {
            IsMove = true;
            StopAllCoroutines();
            Once1 = false;
            Once = true;
        }
    }

    IEnumerator Radom(int num,Vector3 creatPoint)
    {
        while (true)
        {
            // Volleys of D + 1 bullets (i runs 0..num), 0.2 s apart, with 3 s between volleys.
            for (int i = 0; i <= num; i++)
            {
                //开始生成
                System.Random ra = new System.Random();
                // Next(-10, 10) excludes 10, and the loops below reject 0, so each component is a
                // nonzero value in −1.0..0.9 in steps of 0.1; the direction is never zero and
                // never along the x or y axis.
                int ran1 = ra.Next(-10, 10);
                int ran2 = ra.Next(-10, 10);
                while (ran1 == 0)
                {
                    ran1 = ra.Next(-10, 10);
                }
                while (ran2 == 0)
                {
                    ran2 = ra.Next(-10, 10);
                }
                float x = ran1;
                float y = ran2;
                float x1 = x / 10f;
                float y1 = y / 10f;
                bulletRotate = new Vector3(x1, y1, 0);//子弹方向
                CreatBullet(bulletRotate, creatPoint);
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(3f);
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
