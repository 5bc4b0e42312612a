using UnityEngine;

public class ItemGroundCheck : MonoBehaviour
{
    public Rigidbody2D ItemRigid;

    // Start is called before the first frame update
    void Start()
    {
        // Gives a dropped item an upward pop of 4 units/s before gravity pulls it down.
        ItemRigid.velocity = new Vector2(0, 4);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "ground")
        {
            // Landing on "ground" stops the item and removes gravity so it stays put.
            ItemRigid.velocity = new Vector2(0, 0);
            ItemRigid.gravityScale = 0;
        }
    }
}
