/*
 * While the HealthScript in move has whetherMove8 set, drives the rigidbody straight down at
 * speed.y for timeup seconds. It then zeroes the velocity and raises isstop, which weapon8 waits
 * for before firing.
 */
using UnityEngine;

public class fly8 : MonoBehaviour
{
    //速度
    public Vector2 speed = new Vector2(1, 1);
    //方向
    public Vector2 direction = new Vector2(0, 0);
    public HealthScript move;
    public bool whethermove;
    public float fixedtimeup;
    //移动方式
    public Vector2 movement;
    public float timeup = 5;
    //判断是否不移动
    public bool isstop;
    void Start()
    {

        fixedtimeup = timeup;
    }
    void Update()
    {
        whethermove = move.whetherMove8;
        // When whetherMove8 is false neither branch runs, so movement keeps its last value.
        if (timeup > 0 && whethermove == true)
        {
            direction = new Vector2(0, -1);
            timeup -= Time.deltaTime;
            movement = new Vector2(
                speed.x * direction.x,
                speed.y * direction.y);

        }
        else if (whethermove == true)
        {
            isstop = true;
            movement = new Vector2(
                0,
                0);
        }


    }
    void FixedUpdate()
    {
        // Apply movement to the rigidbody
        GetComponent<Rigidbody2D>().velocity = movement;
    }

}
