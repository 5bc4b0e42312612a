/*
 * Moves the player with the arrow keys: it faces the sprite left or right and translates along
 * local right at 2 units per second. It also drives the "Remu2Run" animator flag and pushes the
 * body upward while the up arrow is held.
 */
using UnityEngine;
public class PlayerCtrl : MonoBehaviour
{
    public Animator m_Anim;
    private Rigidbody2D m_RigidBody;
    private float m_Speed = 2.0f;
    private void Awake()
    {
        m_RigidBody = GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Local right is world right at yaw 0.
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            m_Anim.SetBool("Remu2Run", true);
            transform.Translate(Vector2.right * m_Speed * Time.deltaTime);
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            // Releasing either arrow clears the run flag. Because holding right is checked first,
            // releasing left while right is still held does not stop the animation.
            m_Anim.SetBool("Remu2Run", false);
            transform.Translate(new Vector2(0, 0));
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            // A 180 degree yaw turns local right into world left.
            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            m_Anim.SetBool("Remu2Run", true);
            transform.Translate(Vector2.right * m_Speed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // The force is added every frame the key is held, so the total push depends on frame
            // rate and hold time.
            m_RigidBody.AddForce(new Vector2(0, 30));
        }
    }

}
