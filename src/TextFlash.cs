using UnityEngine;
using UnityEngine.UI;
public class TextFlash : MonoBehaviour
{
    public Text UIText;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Doubling deltaTime makes timer % 2 cross 1 every half second: half a second shown, half
        // hidden.
        timer+=Time.deltaTime*2;
        if (timer % 2 > 1) 
        {
            UIText.text = "";
            
        }
        else 
        {
            UIText.text = "按空格确定武器";
        }
    }
}
