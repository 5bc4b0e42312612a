using UnityEngine;

/// <summary>
/// Expanding, spinning field that eats "shot" objects and removes itself once large.
/// </summary>
public class kuosan : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localScale.x < 30)
        {
            // Growth of 5% per frame is tied to frame rate; starting from scale 1 it passes 30 in
            // about 70 frames.
            transform.localScale *= 1.05f;
        }
        else
        {
            Destroy(gameObject);
        }
        // Rotates at 180 degrees per second regardless of frame rate.
        transform.Rotate(0f, 0f, 180f * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "shot")
        {
            Destroy(otherCollider.gameObject);
        }
    }
}
