using UnityEngine;


/// <summary>
/// Copies the total from totalPoint into k every frame.
/// </summary>
public class SIwang : MonoBehaviour
{
    public int k;
    public totalPoint TP;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        k = TP.PointTotal();
    }
}
