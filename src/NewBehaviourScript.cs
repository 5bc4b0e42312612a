using UnityEngine;

/// <summary>
/// Power-up marker; it only logs when it appears.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("HPUP");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
