/*
 * When a collider tagged "check" enters this trigger, moves E1 39.9 units ahead of the player in
 * the direction it faces, but only if E1 lies behind. It then shifts this object 0.3 units the
 * other way. B and IsShow count wraps to the right.
 */
using UnityEngine;

public class EnvMove : MonoBehaviour
{
    public bool B=true ;
    
    public Transform E1;
    public CharacterController2D Reimu;
    public bool IsShow;

    
    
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
           
          
            

            // The two checks test opposite facings, so at most one runs per trigger.
            if (Reimu.m_FacingRight==true&& E1.position.x<Reimu.transform.position.x)
            {

                E1.position = E1.position + new Vector3(39.9f, 0, 0);
                transform.position = transform.position - new Vector3(0.3f, 0, 0);
                // A right wrap sets IsShow only if no left wrap came just before it. Otherwise it
                // only re-arms B, so the next right wrap sets it. IsShow is never cleared here.
                if(B==true)
                {
                    IsShow = true;
                }
                else 
                {
                   B=true;
                }

            }
             if (Reimu.m_FacingRight == false && E1.position.x>Reimu.transform.position.x)
            {

                E1.position = E1.position - new Vector3(39.9f, 0, 0);
                transform.position = transform.position + new Vector3(0.3f, 0, 0);
            B = false;
            }



           
        }
       

    }
}
