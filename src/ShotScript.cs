using UnityEngine;

/// <summary>
/// Carries damage and a side flag; the shot removes itself after 5 seconds whether or not it hits.
/// </summary>
public class ShotScript : MonoBehaviour
{

    // 1 - Designer variables

    /// <summary>
    /// Damage inflicted
    /// </summary>
    public int damage = 1;

    public bool isEnemyShot;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5); // 5-sec lifetime
    }

    // Update is called once per frame
    void Update()
    {
       
    }

}
