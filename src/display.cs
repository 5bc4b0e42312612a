using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows tttt's sprite only while the "Crouch" button is held.
/// </summary>
public class display : MonoBehaviour
{
    public Transform tttt;
    public SpriteRenderer m;
    // Start is called before the first frame update
    void Start()
    {
        m = tttt.GetComponent<SpriteRenderer>();
        m.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Crouch"))
        {
            m.enabled = true;
        }
        if (Input.GetButtonUp("Crouch"))
        {
            m.enabled = false;
        }
    }
}
