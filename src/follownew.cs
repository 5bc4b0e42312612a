/*
 * In LateUpdate, places this object at the target plus offset with the target's y removed. The
 * object follows in x and z, and its height stays at offset.y.
 */
using UnityEngine;

public class follownew : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    private Vector3 y;
 

    void LateUpdate()
    {
        if (target)
        {
            y = new Vector3(0, target.position.y, 0);

            transform.position = target.position + offset-y;

        }
    }
}
