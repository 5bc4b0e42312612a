/*
 * Moves the object by dir × speed × frame time only while the health script reports the boss
 * active; Boss writes dir and speed.
 */
using UnityEngine;

public class BossMove : MonoBehaviour
{
    public HealthScript ttt;
    public Vector3 dir;
    public float speed;
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if(ttt.BossActive)
        {
            transform.position = transform.position + dir * speed * Time.deltaTime;
        }
    }
}
