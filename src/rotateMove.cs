using UnityEngine;

/// <summary>
/// Sets a constant velocity of (w*direction.x, tao*direction.y); with the defaults that is (1, 2).
/// </summary>
public class rotateMove : MonoBehaviour
{
    //w和tao分别为横纵坐标系的速率
    //横纵坐标系的速率和，也就是合速率为速度
    public float w = 1f;
    public float tao = 2;
    //方向
    public Vector2 direction = new Vector2(1, 1);
    public float vw;
    //横纵坐标系的速率和，也就是合速率为速度
    private Vector2 speed;
    //方向和速度的合成
    private Vector2 movement;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //定义该函数的横纵坐标系的速率和，也就是合速率为速度
        speed = new Vector2(w, tao);
        // Recomputed every frame, so changes made to w, tao or direction in the inspector take
        // effect right away.
        movement = new Vector2(

                speed.x * direction.x,
                speed.y * direction.y);
    }

    void FixedUpdate()
    {
        // 赋值给子弹的物体刚体
        GetComponent<Rigidbody2D>().velocity = movement;
    }
}
