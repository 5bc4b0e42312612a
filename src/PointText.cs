using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Placeholder for score text; it holds no logic.
/// </summary>
public class PointText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
