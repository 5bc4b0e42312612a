/*
 * Fires a shot toward the mouse cursor when Attack is called and the cooldown has run out; Update
 * counts the cooldown down. Each shot takes its damage from pI.numAU and its speed from bulletS.
 * Its direction comes from this transform's right axis, which is briefly rotated toward the
 * target.
 */
using System;
using UnityEngine;
using static System.Math;

public class MechBallWeapon : MonoBehaviour
{
    Vector2 mousePosition;
    public Transform shotPrefab;

    // 射击的目标
    public Transform target;//currently not using
    public float shootingRate = 1;
    public Rigidbody2D ReimuRigid;
    float x,y;
    float shootCooldown;
    Vector2 speed, direction,MWP;
    public pickItem pI;
    public float bulletS;
    public AudioSource music;
    public AudioClip shoot;

    void Start()
    {
        shootCooldown = 0f;
    }

    /// <summary>
    /// Computes a square root by Newton's iteration, stopping once Sn squared is within 0.0002 of
    /// n; for n = 4 the steps are 2.5, 2.05, 2.0006, then about 2.0.
    /// </summary>
    float Sqr(float n)
    {
        double Sn = n;
        while (!(Sn * Sn > (n - 0.0002) && Sn * Sn < (n + 0.0002)))
            Sn = 0.5f * (Sn + n / Sn);
        return (float)Sn;
    }


    // Update is called once per frame
    void Update()
    {
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
    }

    public void Attack(bool isEnemy)
    {
        if (CanAttack)
        {
            // Each numSu point shortens the cooldown by 0.02 s, so shootingRate 1 with numSu 10
            // gives 0.8 s.
            shootCooldown = shootingRate - pI.numSu * 0.02f;
            x = transform.position.x;
            y = transform.position.y;
            Transform shot = Instantiate(shotPrefab);
            music.loop = false;
            music.clip = shoot;
            music.Play();
            shot.position = transform.position;
            mousePosition = Input.mousePosition;
            MWP = Camera.main.ScreenToWorldPoint(mousePosition);
            float px = MWP.x;
            float py = MWP.y;
            shot.gameObject.GetComponent<ShotScript>().damage = pI.numAU;
            MoveScript move = shot.gameObject.GetComponent<MoveScript>();
            //枪口现位置到鼠标位置的距离的平方
            float _distance2 = (x - px) * (x - px) + (y - py) * (y - py);
            //距离
            float _distance = Sqr(_distance2);
            //距离比
            float cosA = (x - px) / _distance;
            // cosA and cosB form the unit vector from the cursor to the muzzle; angle is
            // -acos(cosA) in degrees, between -180 and 0.
            float cosB = (y - py) / _distance;
            float angle = (float)(-(Math.Acos(cosA) * (180 / Math.PI)));//枪口旋转角度（不用弧度制了）
            Vector3 Z_Dir = new Vector3(0f, 0f, 1f);
            Vector3 _Dir = new Vector3(-cosB, cosA, 0f);
            // Unity derives right as up × forward, so the shot's local right axis becomes (cosA,
            // cosB).
            shot.rotation = Quaternion.LookRotation(Z_Dir, _Dir);
            if (y > py)
            {
                // The two Rotate calls in each branch add up to 360 or 0 degrees, so this
                // transform ends where it started and is turned only long enough to read
                // transform.right.
                transform.Rotate(new Vector3(0f, 0f, 180f - angle));
                if (move != null)
                {
                    move.direction = transform.right; // towards in local space is right in sprite space
                }
                move.speed = new Vector2(bulletS, bulletS);
                float angle2 = 180f + angle;
                transform.Rotate(new Vector3(0f, 0f, angle2));
            }
            else
            {
                transform.Rotate(new Vector3(0f, 0f, angle - 180f));
                if (move != null)
                {
                    move.direction = transform.right; // towards in local space is right in sprite space
                }
                move.speed = new Vector2(bulletS, bulletS);
                float angle2 = 180f - angle;
                transform.Rotate(new Vector3(0f, 0f, angle2));
            }
        }

    }
    /// <summary>
    /// True once the cooldown has reached zero or gone below it.
    /// </summary>
    public bool CanAttack
    {
        get
        {
            return shootCooldown <= 0f;
        }
    }
}
