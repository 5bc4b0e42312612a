using UnityEngine;


public class MoveScript : MonoBehaviour
{
    // 1 - Designer variables

    /// <summary>
    /// Object speed
    /// </summary>
    public Vector2 speed = new Vector2(10, 10);

    /// <summary>
    /// Moving direction
    /// </summary>
    public Vector2 direction = new Vector2(1, 0);

    private Vector2 movement;
    public Transform shotPrefab;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Components multiply separately, so speed (10,10) with direction (1,0) gives velocity
        // (10,0).
        movement = new Vector2(
      speed.x * direction.x,
      speed.y * direction.y);



    }
    /// <summary>
    /// The velocity computed in Update is applied here on the physics step.
    /// </summary>
    void FixedUpdate()
    {
        // Apply movement to the rigidbody
        GetComponent<Rigidbody2D>().velocity = movement;
    }
 
}
