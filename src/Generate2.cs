/*
 * Spawns one wave of enemies each time EM.IsShow becomes true: two enemy1 copies under EnemyGen1
 * and one enemy2 copy under EnemyGen2. Each is placed relative to Trigger and given health that
 * grows with the wave counter D. The flag is cleared after the wave, so a wave spawns once per
 * time other code sets it.
 */
using UnityEngine;

public class Generate2 : MonoBehaviour
{
    public EnvMove EM;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject EnemyGen1;
    public GameObject EnemyGen2;
    public Transform Trigger;
    public int num;
    public int num2;
    private int w1;
    private int w2;
    public int D;
    void Start()
    {
        // The first group's health is D * w2 + w1, so wave 1 gives 8 and wave 2 gives 11.
        w1 = 5;
        w2 = 3;
        D = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (EM.IsShow == true)
        {
            for (int i = 0; i <= 1; i++)
            {
                GameObject Enemy1 = Instantiate(enemy1);
                Enemy1.transform.parent = EnemyGen1.transform;

            }
            // The two new instances are read back as the last two children, which relies on
            // reparenting appending them at the end of the child list.
            num = EnemyGen1.transform.childCount;
            EnemyGen1.transform.GetChild(num - 2).transform.position = EnemyGen1.transform.position + Trigger.position + new Vector3(4, -2.4f, 0);
            EnemyGen1.transform.GetChild(num - 2).GetComponent<XiaoguaiHealthScript>().hp = D * w2 + w1;
            EnemyGen1.transform.GetChild(num - 2).GetComponent<G1>().D = D;
            EnemyGen1.transform.GetChild(num - 1).transform.position = EnemyGen1.transform.position + Trigger.position + new Vector3(14, -1.4f, 0);
            EnemyGen1.transform.GetChild(num - 1).GetComponent<XiaoguaiHealthScript>().hp = D * w2 + w1;
            EnemyGen1.transform.GetChild(num - 1).GetComponent<G1>().D = D;

            GameObject Enemy2 = Instantiate(enemy2);
            Enemy2.transform.parent = EnemyGen2.transform;
            num2 = EnemyGen2.transform.childCount;
            EnemyGen2.transform.GetChild(num2 - 1).transform.position = EnemyGen2.transform.position + Trigger.position + new Vector3(5, 0, 0);
            // The second group scales quadratically: D * D + w1 gives 6 at wave 1 and 14 at wave
            // 3.
            EnemyGen2.transform.GetChild(num2 - 1).GetComponent<XiaoguaiHealthScript>().hp = D * D + w1;
            EnemyGen2.transform.GetChild(num2 - 1).GetComponent<F1J>().D = D;
            EnemyGen2.transform.GetChild(num2 - 1).GetComponent<F2J2>().D = D;

            EM.IsShow = false;
            D = D + 1;
        }
    }
}
