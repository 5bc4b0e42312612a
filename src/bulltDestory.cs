using UnityEngine;


public class bulltDestory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each object carrying this component is destroyed 5 seconds after it starts, whatever it
        // is doing.
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
