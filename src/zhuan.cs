using UnityEngine;

/// <summary>
/// Spins at 180 degrees per second; its hairBall trigger does nothing.
/// </summary>
public class zhuan : MonoBehaviour
{
    public float ex, ey;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, 180f * Time.deltaTime);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "hairBall")
        {
        }
    }
}
