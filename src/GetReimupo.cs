using UnityEngine;

/// <summary>
/// Gives other components the position of the Reimu transform.
/// </summary>
public class GetReimupo : MonoBehaviour
{
    // Start is called before the first frame update
    public Transform Reimu;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3 Getpo()
    {
        return Reimu.position;

    }
}
