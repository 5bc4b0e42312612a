using UnityEngine;

/// <summary>
/// Copies the score from the nearest totalPoint above this object's parent every frame.
/// </summary>
public class GetToPoint : MonoBehaviour
{

    public int Point;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        Point = transform.parent.GetComponentInParent<totalPoint>().Point;
    }
}
