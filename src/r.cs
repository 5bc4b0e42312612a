using UnityEngine;

public class r : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 1080 degrees per second is three full turns a second, independent of frame rate.
        transform.Rotate(0, 0, 1080 * Time.deltaTime);
    }
}
