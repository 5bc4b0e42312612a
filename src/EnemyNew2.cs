/*
 * On start, creates the bullet list and runs Round with three ring bursts. Each cycle of Round
 * fires full rings, then delayed rings spawned around the fire point, then destroys every bullet
 * it recorded. It repeats while self is not null. Update also clears the list on every frame once
 * self is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyNew2 : MonoBehaviour
{
    public bulletMover bulletTemplate;
    public Transform firPoint;
    public List<bulletMover> tempBullets;
    public GameObject self;
    // Start is called before the first frame update
    void Start()
    {
        tempBullets = new List<bulletMover>();
        // The fire point's position is captured now. The first phase of each cycle fires from this
        // value, or from the value reset at the end of the previous cycle, not from where the fire
        // point is at that moment.
        StartCoroutine(Round(3 , firPoint.transform.position));
        Debug.Log(firPoint.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (self == null)
        {

            ClearBulletsList();
            print(123123123);

        }
    }

    IEnumerator Round(int number ,Vector3 creatPoint)
    {
        // The condition is checked only between cycles, so a cycle already started runs to its
        // end.
        while (self != null)
        {
            Vector3 bulletDir = firPoint.transform.up;
            Quaternion rotateQuate = Quaternion.AngleAxis(10, Vector3.forward);

            for (int i = 0; i < number; i++)
            {
                // 36 bullets 10° apart form a full ring, repeated number times 2 s apart.
                for (int j = 0; j < 36; ++j)
                {
                    CreatBullet(bulletDir, creatPoint);

                    bulletDir = rotateQuate * bulletDir;
                }
                yield return new WaitForSeconds(2f);
            }
            yield return new WaitForSeconds(3f);

            // The direction is reset and the step becomes 20°, so each of the 8 inner loops makes
            // a full ring of 18.
            bulletDir = firPoint.transform.up;
            rotateQuate = Quaternion.AngleAxis(20, Vector3.forward);
            float distance = 1;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 18; ++j)
                {
                    creatPoint = firPoint.transform.position + bulletDir * distance;
                    bulletMover bullet = CreatBullet(bulletDir, creatPoint);
                    // The bullet is frozen and handed to its DirChangeMoveMode coroutine, which
                    // runs on this enemy.
                    bullet.isMove = false;
                    StartCoroutine(bullet.DirChangeMoveMode(10, 0.4f, 15));


                    bulletDir = rotateQuate * bulletDir;
                }
                yield return new WaitForSeconds(0.2f);

            }
            yield return new WaitForSeconds(3f);
            // Destroys every bullet of the finished cycle, including ones still in flight, so no
            // bullet outlives its cycle by more than about 3 s.
            ClearBulletsList();
            // Resets the origin that the next cycle's first phase uses.
            creatPoint = firPoint.transform.position;

        }
    }

    /// <summary>
    /// Fires 12 bullets 30° apart, a full ring, per round, with 5 s between rounds.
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
    /// Fires the same 8 delayed rings as the second phase of Round, each spawned 1 unit out.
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
    /// This does not set speed, so each bullet keeps the prefab's value.
    /// </summary>
    public bulletMover CreatBullet(Vector3 dir, Vector3 creatPoint)

    {
        bulletMover bullet = Instantiate(bulletTemplate, creatPoint, Quaternion.identity);
        print(creatPoint);

        bullet.gameObject.SetActive(true);
        bullet.dir = dir;
        tempBullets.Add(bullet);
        return bullet;
    }

    public void ClearBulletsList()
    {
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
