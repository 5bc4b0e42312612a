/*
 * Patrols left then right at 1 unit per second, 1.6 s each way, and mirrors Self to face the way
 * it moves.
 */
using UnityEngine;

public class FMove : MonoBehaviour
{
    public bool FaceLeft = true;
    private Vector3 Dir;
    public GameObject Self;
    private float speed = 1f;
    private float TimeMoveLeft = 1.6f;
    private float TimeMoveRight = 1.6f;
    private float TimeMoveLeftp;
    private float TimeMoveRightp;
    // Start is called before the first frame update
    void Start()
    {
        TimeMoveLeftp = TimeMoveLeft;
        TimeMoveRightp = TimeMoveRight;
    }

    // Update is called once per frame
    void Update()
    {
        // Each leg runs until its timer drops below zero; both timers are then refilled from the
        // copies saved in Start, in a frame with no movement, and the cycle repeats.
        if (TimeMoveLeft >= 0f)
        {
            TimeMoveLeft -= Time.deltaTime;
            FaceLeft = true;
            Dir = new Vector3(-1f, 0, 0);//向量单位化
            this.transform.position += Dir * speed * Time.deltaTime;
        }
        else if (TimeMoveRight >= 0f)
        {
            TimeMoveRight -= Time.deltaTime;
            FaceLeft = false;
            Dir = new Vector3(1f, 0, 0);//向量单位化
            this.transform.position += Dir * speed * Time.deltaTime;
        }
        else
        {
            TimeMoveLeft = TimeMoveLeftp;
            TimeMoveRight = TimeMoveRightp;
        }


        // Positive x scale while facing left, negative while facing right.
        if (FaceLeft)
        {
            Self.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            Self.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}
