/*
 * Fires a single laser shot once the linked laserMove raises canshot, then holds canmove false for
 * 10.5 seconds, which laserMove reads to stop the boss.
 */
using UnityEngine;



public class laserWeapon : MonoBehaviour
{
    public Transform shotPrefab;
    public Transform target;
    public laserMove ttt;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (attack)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
        }
        if (time <= 0)
        {
            attack = false;
        }

        if (attack)
        {
            canmove=false;
        }
        else { canmove = true; }
    }
    private bool isonce = true;
    public bool canmove = true;

    private float time = 10.5f;
    private bool attack=false;
    public void Attack(bool isEnemy)
    {
        // isonce and the timer, which is never reset, limit this to one shot for the object's
        // lifetime.
        if (CanAttack && isonce)
        {
            attack = true;
            isonce = false;
            Transform shotTransform = Instantiate(shotPrefab);
            shotTransform.position = transform.position;
        }
    }
    public bool CanAttack
    {
        get
        {
            return ttt.canshot;  
        }
    }

}
