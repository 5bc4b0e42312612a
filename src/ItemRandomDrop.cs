/*
 * Drops a random number of stat pickups at this object's position when ItemDrop is called, loading
 * the pickup prefabs from Resources by path.
 */
using UnityEngine;

public class ItemRandomDrop : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ItemDrop() //random drop hpUp atkUp atkSpdUp
    {
        GameObject itemHpUp = (GameObject)Resources.Load("Prefabs/hpUp");
        GameObject itemAtkUp = (GameObject)Resources.Load("Prefabs/atkUp");
        GameObject itemAtkSpdUp = (GameObject)Resources.Load("Prefabs/atkSpdUp");
        // The int overload of Random.Range excludes the maximum, so 0 to 3 items drop.
        int dropCount = Random.Range(0, 4);
        float offsetX = 0;
        for (int i = 0; i < dropCount; i++)
        {
            // These thresholds give roughly a 20% chance of hpUp, 40% of atkUp and 40% of
            // atkSpdUp.
            float item = Random.Range(0f, 1f);
            if (item < 0.2)
            {
                itemHpUp = Instantiate(itemHpUp);
                itemHpUp.transform.position = new Vector3(gameObject.transform.position.x + offsetX, gameObject.transform.position.y, gameObject.transform.position.z);
                // Each drop shifts the next one 0.3 units right, so three drops sit at x, x + 0.3
                // and x + 0.6.
                offsetX = offsetX + 0.3f;
            }
            else if ((item >= 0.2) && (item < 0.6))
            {
                itemAtkUp = Instantiate(itemAtkUp);
                itemAtkUp.transform.position = new Vector3(gameObject.transform.position.x + offsetX, gameObject.transform.position.y, gameObject.transform.position.z);
                offsetX = offsetX + 0.3f;
            }
            else if ((item >= 0.6) && (item <= 1))
            {
                itemAtkSpdUp = Instantiate(itemAtkSpdUp);
                itemAtkSpdUp.transform.position = new Vector3(gameObject.transform.position.x + offsetX, gameObject.transform.position.y, gameObject.transform.position.z);
                offsetX = offsetX + 0.3f;
            }
        }
    }
}
