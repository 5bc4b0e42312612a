using UnityEngine;

public class Destroy : MonoBehaviour
{
    /// <summary>
    /// Lifetime in seconds; being private, it cannot be changed from the Inspector.
    /// </summary>
    float Dtime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,Dtime);//1秒后自动销毁
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
