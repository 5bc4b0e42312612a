using System.Collections;
using UnityEngine;

/// <summary>
/// A pattern bullet: moves along dir at speed each frame while isMove. dir is not normalised, so
/// its length scales the speed (G1 counts on that).
/// </summary>
public class bulletMover : MonoBehaviour
{
    public Vector3 dir;
    public float speed = 1f;
    public int damage = 1;
    public bool isMove = true;

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            transform.position += dir * speed * Time.deltaTime;
        }
    }

    /// <summary>
    /// A held bullet stays still for interval seconds, is set going, then its dir turns by angle
    /// degrees every interval seconds, times times. speed is left as the caller set it. The enemy
    /// runs this coroutine (F1 and F1J on the bullet), so it ends quietly once the bullet is
    /// destroyed.
    /// </summary>
    public IEnumerator DirChangeMoveMode(float angle, float interval, int times)
    {
        yield return new WaitForSeconds(interval);
        if (this == null)
        {
            yield break;
        }
        isMove = true;
        Quaternion turn = Quaternion.AngleAxis(angle, Vector3.forward);
        for (int i = 0; i < times; i++)
        {
            yield return new WaitForSeconds(interval);
            if (this == null)
            {
                yield break;
            }
            dir = turn * dir;
        }
    }
}
