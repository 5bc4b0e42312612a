/*
 * Spawns the explosion prefab at this object's position and rotation when a collider tagged Enemy
 * enters its trigger.
 */
using UnityEngine;

public class Destroyparticle : MonoBehaviour
{
    public GameObject explosion;
    private void OnTriggerEnter2D(Collider2D otherCollider)
    {

        if (otherCollider.tag == "Enemy")
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
    }
}
