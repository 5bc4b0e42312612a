/*
 * Patrols left then right for 1 s each at 0.8 units per second, pausing whenever G.IsMove is
 * false, and mirrors Self at 0.4 scale to face its direction.
 */
using UnityEngine;

public class GMove : MonoBehaviour
{
    public bool FaceLeft = true;
    private Vector3 Dir;
    public GameObject Self;
    public G1 G;
    private float speed = 0.8f;
    private float TimeMoveLeft =1f;
    private float TimeMoveRight =1f;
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
        // While stopped, the leg timers are not touched, so the patrol resumes mid-leg when G1
        // sets IsMove back to true.
        if(!G.IsMove)
        {
            Dir = new Vector3(0, 0, 0);//向量单位化
            this.transform.position += Dir * speed * Time.deltaTime;
        }
        if (TimeMoveLeft >= 0f && G.IsMove)
        {
            TimeMoveLeft -= Time.deltaTime;
            FaceLeft = true;
            Dir = new Vector3(-1f, 0, 0);//向量单位化
            this.transform.position += Dir * speed * Time.deltaTime;
        }
        else if (TimeMoveRight >= 0f && G.IsMove)
        {
            TimeMoveRight -= Time.deltaTime;
            FaceLeft = false;
            Dir = new Vector3(1f, 0, 0);//向量单位化
            this.transform.position += Dir * speed * Time.deltaTime;
        }
        else if(G.IsMove)
        {
            TimeMoveLeft = TimeMoveLeftp;
            TimeMoveRight = TimeMoveRightp;
        }
        // A negative x scale faces left here, the opposite sign to FMove.
        if (FaceLeft)
        {
            Self.transform.localScale = new Vector3(-0.4f, 0.4f, 0.4f);
        }
        else
        {
            Self.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
    }
}
