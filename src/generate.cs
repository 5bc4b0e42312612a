/*
 * Spawns one wave of six enemies each time EM.IsShow becomes true: two copies each of enemy1,
 * enemy2 and enemy3, parented under EnemyGen1, EnemyGen2 and EnemyGen3. Each pair is placed 5 and
 * 10 units to the right of the sum of its parent's position and Trigger's position. Each enemy
 * gets health from the wave counter D and is told D through its F1, F2 or G1 component. Clearing
 * the flag afterward limits this to one wave per time it is set.
 */
using UnityEngine;

public class generate : MonoBehaviour
{
    public EnvMove EM;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject EnemyGen1;
    public GameObject EnemyGen2;
    public GameObject EnemyGen3;
    public Transform Trigger;
    public int num;
    public int num2;
    public int num3;
    private int W1;
    private int W2;
    public int D;
    void Start()
    {
        // The first two groups get D + W1 health and the third gets D + W2, so wave 1 gives 4, 4
        // and 5 and wave 3 gives 6, 6 and 7.
        W1 = 3;
        W2 = 4;
        D = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (EM.IsShow==true)
        {
            for (int i = 0; i <= 1; i++)
            {
                GameObject Enemy1 = Instantiate(enemy1);
                Enemy1.transform.parent = EnemyGen1.transform;
                
            }
            // The pair just created is read back as the last two children, relying on reparenting
            // to append each new instance at the end.
            num = EnemyGen1.transform.childCount;
            EnemyGen1.transform.GetChild(num - 2).transform.position = EnemyGen1.transform.position + Trigger.position + new Vector3(5, -1, 0);
            EnemyGen1.transform.GetChild(num - 2).GetComponent<XiaoguaiHealthScript>().hp = D + W1;
            EnemyGen1.transform.GetChild(num - 2).GetComponent<F1>().D = D;
            EnemyGen1.transform.GetChild(num - 1).transform.position = EnemyGen1.transform.position + Trigger.position + new Vector3(10, -1, 0);
            EnemyGen1.transform.GetChild(num - 1).GetComponent<XiaoguaiHealthScript>().hp = D + W1;
            EnemyGen1.transform.GetChild(num - 1).GetComponent<F1>().D = D;

            for (int i = 0; i <= 1; i++)
            {
                GameObject Enemy2 = Instantiate(enemy2);
                Enemy2.transform.parent = EnemyGen2.transform;
            }
            num2 = EnemyGen2.transform.childCount;
            EnemyGen2.transform.GetChild(num2 - 2).transform.position = EnemyGen2.transform.position + Trigger.position + new Vector3(5, 0, 0);
            EnemyGen2.transform.GetChild(num2 - 2).GetComponent<XiaoguaiHealthScript>().hp = D + W1;
            EnemyGen2.transform.GetChild(num2 - 2).GetComponent<F2>().D = D;
            EnemyGen2.transform.GetChild(num2 - 1).transform.position = EnemyGen2.transform.position + Trigger.position + new Vector3(10, 0, 0);
            EnemyGen2.transform.GetChild(num2 - 1).GetComponent<XiaoguaiHealthScript>().hp = D + W1;
            EnemyGen2.transform.GetChild(num2 - 1).GetComponent<F2>().D = D;

            for (int i = 0; i <= 1; i++)
            {
                GameObject Enemy3 = Instantiate(enemy3);
                Enemy3.transform.parent = EnemyGen3.transform;
            }
            num3 = EnemyGen3.transform.childCount;
            // The third pair spawns 2.4 units lower than the enemy2 pair, whose offset has no
            // vertical shift.
            EnemyGen3.transform.GetChild(num3 - 2).transform.position = EnemyGen3.transform.position + Trigger.position + new Vector3(5, -2.4f, 0);
            EnemyGen3.transform.GetChild(num3 - 2).GetComponent<XiaoguaiHealthScript>().hp = D + W2;
            EnemyGen3.transform.GetChild(num3 - 2).GetComponent<G1>().D = D;
            EnemyGen3.transform.GetChild(num3 - 1).transform.position = EnemyGen3.transform.position + Trigger.position + new Vector3(10, -2.4f, 0);
            EnemyGen3.transform.GetChild(num3 - 1).GetComponent<XiaoguaiHealthScript>().hp = D + W2;
            EnemyGen3.transform.GetChild(num3 - 1).GetComponent<G1>().D = D;

            EM.IsShow = false;
            // D counts waves, so health rises by one with each wave.
            D = D + 1;
        }
    }          
}
