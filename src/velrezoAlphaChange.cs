using UnityEngine.UI;
using UnityEngine;

public class velrezoAlphaChange : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private float alphavalue = 1;
    // Update is called once per frame
    void Update()
    {
        // Fades by 0.01 per frame, so roughly 100 frames, tied to frame rate rather than time.
        alphavalue -= 0.01f;
        if (alphavalue <= 0)
        {
            // Clamping to exactly 0 lets the equality check below destroy the object.
            alphavalue = 0;
        }
        Debug.Log(alphavalue);
        gameObject.GetComponent<Image>().color = new Color(0, 0, 0, alphavalue);
        if (alphavalue == 0)
        {
            Destroy(gameObject);
        }
    }
}
