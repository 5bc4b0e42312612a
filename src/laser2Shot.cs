using UnityEngine;

/// <summary>
/// Fires one laser2 from ShotPoint when this object starts; it never fires again.
/// </summary>
public class laser2Shot : MonoBehaviour
{
    public Transform laser2;
    public Transform ShotPoint;
    // Start is called before the first frame update
    void Start()
    {
        Transform shot = Instantiate(laser2);
        shot.position = ShotPoint.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
