/*
 * Collects every F2 and F2J2 component among its children once, in Awake. Each frame it calls
 * Attack(true) on each one whose CanAttack is true.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    private F2[] F2;
    private F2J2[] F2J2;

    private void Awake()
    {
        // Only children present at Awake are found; enemies added later are never polled.
        F2 = GetComponentsInChildren<F2>();
        F2J2 = GetComponentsInChildren<F2J2>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        foreach(var enemyFlayingInsects in F2)
        {
            // Unity's == treats destroyed components as null, so enemies destroyed since Awake are
            // skipped.
            if(enemyFlayingInsects != null)
            {
                if(enemyFlayingInsects.CanAttack==true)
                {
                    enemyFlayingInsects.Attack(true);
                }
            }
        }
        foreach (var enemyFlayingCaltrop in F2J2)
        {
            if (enemyFlayingCaltrop != null)
            {
                if (enemyFlayingCaltrop.CanAttack == true)
                {
                    enemyFlayingCaltrop.Attack(true);
                }
            }
        }
    }
}
