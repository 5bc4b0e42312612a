using UnityEngine;

/// <summary>
/// After a 2-second wait, spawns one laser at this position; isShot blocks any repeat.
/// </summary>
public class laserScript : MonoBehaviour
{
    float waiteTime = 2;
    public Transform laser;
    public bool isShot = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (waiteTime > 0)
        {
            waiteTime = waiteTime - Time.deltaTime;
        }
        if (waiteTime <= 0 && isShot == false)
        {
            isShot = true;
            Transform shot = Instantiate(laser);
            shot.position = transform.position;
        }
    }
}
