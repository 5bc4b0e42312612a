/*
 * Fires a shot at speed 8 whenever a collider tagged "hairBall" enters this trigger. The shot is
 * aimed along the line between this object and the collider, using the same direction math as
 * MechBallWeapon. No cooldown applies, so each entering collider fires one shot.
 */
using System;
using UnityEngine;

public class Mfashe : MonoBehaviour
{
    float x, y, ey, ex;
    public Transform shotPrefab;
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Newton's square root: it repeats Sn = (Sn + n / Sn) / 2 until Sn squared is within 0.0002 of
    /// n.
    /// </summary>
    float Sqr(float n)
    //开平方处理
    {
        double Sn = n;
        while (!(Sn * Sn > (n - 0.0002) && Sn * Sn < (n + 0.0002)))
            Sn = 0.5f * (Sn + n / Sn);
        return (float)Sn;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "hairBall")
        {
            x = transform.position.x;
            y = transform.position.y;
            ex = collision.transform.position.x;
            ey = collision.transform.position.y;
            Transform shot = Instantiate(shotPrefab);

            shot.position = transform.position;

            MoveScript move = shot.gameObject.GetComponent<MoveScript>();
            float _distance2 = (x - ex) * (x - ex) + (y - ey) * (y - ey);
            //距离
            float _distance = Sqr(_distance2);
            //距离比
            float cosA = (x - ex) / _distance;
            float cosB = (y - ey) / _distance;
            // cosA and cosB are the unit vector from the collider to this object; acos maps cosA
            // to 0..180 degrees, negated here.
            float angle = (float)(-(Math.Acos(cosA) * (180 / Math.PI)));//枪口旋转角度（不用弧度制了）
            Vector3 Z_Dir = new Vector3(0f, 0f, 1f);
            Vector3 _Dir = new Vector3(-cosB, cosA, 0f);
            // With forward on +z, the shot's local right axis becomes (cosA, cosB).
            shot.rotation = Quaternion.LookRotation(Z_Dir, _Dir);
            if (y > ey)
            {
                // Both Rotate calls in each branch sum to 360 or 0 degrees, restoring this
                // transform after transform.right is read for the shot's direction.
                transform.Rotate(new Vector3(0f, 0f, 180f - angle));
                if (move != null)
                {
                    move.direction = transform.right; // towards in local space is right in sprite space
                }
                move.speed = new Vector2(8, 8);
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
                move.speed = new Vector2(8, 8);
                float angle2 = 180f - angle;
                transform.Rotate(new Vector3(0f, 0f, angle2));
            }
        }
    }
}
