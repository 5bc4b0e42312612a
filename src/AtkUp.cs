using UnityEngine;

/// <summary>
/// Power-up marker; it only logs when it appears.
/// </summary>
public class AtkUp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("atkUp");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
