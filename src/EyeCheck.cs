/*
 * CanShoot tracks whether a collider tagged "check" is inside this trigger: it is set on enter and
 * on every stay, and cleared on exit.
 */
using UnityEngine;

public class EyeCheck : MonoBehaviour
{
    public bool CanShoot;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="check")
        {
            CanShoot = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "check")
        {
            CanShoot = false;
        }
    }

    /// <summary>
    /// If two tagged colliders overlap and one leaves, its exit clears the flag, but the next stay
    /// event sets it again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "check")
        {
            CanShoot = true;
        }
    }
}
