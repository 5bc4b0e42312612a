/*
 * Makes MechBall trail Remu. Each frame, Update computes a velocity proportional to how far the
 * ball is from Remu, and FixedUpdate applies it to the Rigidbody2D. While show is false, the last
 * computed speed is kept, so the ball keeps its previous velocity.
 */
using UnityEngine;

public class MechBallMove : MonoBehaviour
{
    public Transform Remu;

    float Rx, Mx, Ry, My, DisY;
    float Distance = 0.3f;
    float Speed = 4;
    public bool show = true;

    Vector2 MechBallSpeed, MechBallDirection,movement;

    float DifferX, DifferY;
    float RSX, RSY, MSX, MSY, RDX, RDY, MDX, MDY;
    public Transform MechBall;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Rx = Remu.transform.position.x;
        Ry = Remu.transform.position.y;
        Mx = MechBall.transform.position.x;
        My = MechBall.transform.position.y;
        DifferX = Mx - Rx;
        DifferY = My - Ry;

        if (show == true)
        {
            // Outside a ±Distance dead zone on x, speed grows linearly with the excess: DifferX =
            // 0.6 gives 4 / 0.3 * (0.6 - 0.3) = 4, and MDX = -1 moves the ball back toward Remu.
            if (DifferX > Distance)
            {
                MSX = Speed / Distance * DifferX - Speed / Distance * Distance;
                MDX = -1;
            }
            else
            {
                if (DifferX <= Distance && DifferX >= -Distance)
                {
                    MSX = 0;
                    MDX = 0;
                }
                else
                {
                    MSX = -Speed / Distance * DifferX + -Speed / Distance * Distance;
                    MDX = 1;
                }
            }
            // DisY keeps its default of 0, so both branches reduce to a y velocity of -20 *
            // DifferY, for example -2 when the ball is 0.1 above Remu.
            if (DifferY > DisY)
            {
                MSY = Speed / 0.2f * DifferY - Speed / 0.2f * (DisY );
                MDY = -1;
            }
            else
            {
                MSY = -Speed / 0.2f * DifferY + Speed / 0.2f * (DisY );
                MDY = 1;
            }
            MechBallSpeed = new Vector2(MSX, MSY);
            MechBallDirection = new Vector2(MDX, MDY);
        }
        movement = MechBallSpeed * MechBallDirection;
    }

    private void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = movement;
    }
}
