using UnityEngine;

public class EnvMove1 : MonoBehaviour
{
    public Transform E1;
    public CharacterController2D Reimu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "check")
        {
            // Only leftward jumps, by the same 39.9 units as EnvMove.
            if (Reimu.m_FacingRight == false)
            {


                E1.position = E1.position + new Vector3(-39.9f, 0, 0);
            }
        }
    }
}
