/*
 * On start, creates the bullet list and runs FireTurbine. FireTurbine launches a one-round
 * FirRound every 0.05 s, each from the next point of an outward spiral around the fire point.
 * Every bullet is recorded, and all of them are destroyed while self is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyNew1 : MonoBehaviour
{
    public bulletMover bulletTemplate;
    public Transform firPoint;
    public List<bulletMover> tempBullets;

    public GameObject self;
    // Start is called before the first frame update
    void Start()
    {
        tempBullets = new List<bulletMover>();
        StartCoroutine(FireTurbine());
        Debug.Log(firPoint.position);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while self is null, so clearing repeats each frame.
        if(self==null)
        {
            
            ClearBulletsList();
            print(123123123);

        }
    }

    /// <summary>
    /// Fires 12 bullets 30° apart, a full ring, per round. With number = 1, as called here, it
    /// fires one ring and then waits 5 s before finishing.
    /// </summary>
    IEnumerator FirRound(int number ,Vector3 creatPoint)
    {

        Vector3 bulletDir = firPoint.transform.up;
        Quaternion rotateQuate = Quaternion.AngleAxis(30, Vector3.forward);

        for(int i=0;i<number;i++)
        {
            for(int j=0;j<12;++j)
            {
                CreatBullet(bulletDir, creatPoint);

                bulletDir = rotateQuate * bulletDir;
            }
            yield return new WaitForSeconds(5f);
        }
        yield return null;
    }

    IEnumerator FireTurbine()
    {

        Vector3 bulletDir = firPoint.transform.up;
        Quaternion rotateQuate = Quaternion.AngleAxis(20, Vector3.forward);
        // The angle grows 20° and the radius 0.1 per step, so 18 steps make one full turn. The
        // rings move outward from a radius of 0.3 to 2.0 (0.3 + 17 × 0.1).
        float radius = 0.3f;
        float distance = 0.1f; 
        for(int i=0;i<18;i++)
        {
            Vector3 creatPoi = firPoint.transform.position+ bulletDir*radius;
            StartCoroutine(FirRound(1, creatPoi));
            yield return new WaitForSeconds(0.05f);

            bulletDir = rotateQuate * bulletDir;
            radius += distance;
        }
    }
    /// <summary>
    /// Unlike Boss, this does not set speed, so each bullet keeps the prefab's value.
    /// </summary>
    public bulletMover CreatBullet(Vector3 dir,Vector3 creatPoint)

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
        if(tempBullets.Count>0)
        {
            for (int i = tempBullets.Count - 1; i >= 0; i--)
            {
                Destroy(tempBullets[i].gameObject);

            }
        }
        tempBullets.Clear();
    }

}
