using UnityEngine;

/// <summary>
/// Holding the left mouse button asks the weapon to fire every frame; the cooldown limits the rate.
/// </summary>
public class MechBallShoot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            MechBallWeapon weapon = GetComponent<MechBallWeapon>();
            if (weapon != null)
            {
                weapon.Attack(true);
            }
        }
    }
}
