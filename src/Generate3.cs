/*
 * When EM.IsShow is set, spawns one enemy under Enemy3 at world position (6, 0, 0), clears the
 * flag so it fires once, and counts waves in D.
 */
using UnityEngine;

public class Generate3 : MonoBehaviour
{
    public EnvMove EM;
    public GameObject enemy;
    public GameObject Enemy3;
    public int D = 1;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (EM.IsShow == true)
        {
            GameObject Enemy = Instantiate(enemy);
            Enemy.transform.parent = Enemy3.transform;
            Enemy.transform.position = new Vector3(6, 0, 0);
            EM.IsShow = false;
            D = D + 1;
        }
    }
}
