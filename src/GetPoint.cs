using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-source kill counter; totalPoint reads it from its first five children.
/// </summary>
public class GetPoint : MonoBehaviour
{
    public int Point;

    // Start is called before the first frame update
    void Start()
    {
        Point = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PointUp()
    {
        Point = Point + 1;

    }
    
}
