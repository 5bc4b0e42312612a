/*
 * Gathers the weapon components found on this object and its children into one array per weapon
 * type in Awake. Then, on every physics step, it walks twelve of those arrays and fires each
 * weapon whose CanAttack is true, passing true so the shots are marked as enemy shots. Timing,
 * bursts and aiming live inside each weapon's own CanAttack and Attack. This script only polls
 * them, so a weapon fires at most once per physics step and its own cooldowns set the real rate.
 */
using UnityEngine;

public class XiaoguaiEnmyScipt : MonoBehaviour
{
    XiaoguaiWeaponScript[] weapons;
    randomShotScript[] weapons1;
    xiaoguaiweapon2[] weapons2;
    weapon3[] weapons3;
    weapon4[] weapons4;
    weapon5[] weapons5;
    radomweapon5[] radweapon5;
    weapon6[] weapons6;
    weapon7[] weapons7;
    radomweapon7[] radweapon7;
    weapon8[] weapons8;
    testweaponScript[] testweapon;
    RotateWeapon[] rotateweapon;
    laserWeapon[] laserweapon;
    /// <summary>
    /// The lookups run only once, so weapons added to the hierarchy later are never polled. Called
    /// without arguments, GetComponentsInChildren also skips components on objects that are
    /// inactive at this moment.
    /// </summary>
    void Awake()
    {
        weapons = GetComponentsInChildren<XiaoguaiWeaponScript>();
        weapons1 = GetComponentsInChildren<randomShotScript>();
        weapons2 = GetComponentsInChildren<xiaoguaiweapon2>();
        weapons3 = GetComponentsInChildren<weapon3>();
        weapons4 = GetComponentsInChildren<weapon4>();
        weapons5 = GetComponentsInChildren<weapon5>();
        radweapon5 = GetComponentsInChildren<radomweapon5>();
        weapons6 = GetComponentsInChildren<weapon6>();
        weapons7 = GetComponentsInChildren<weapon7>();
        radweapon7 = GetComponentsInChildren<radomweapon7>();
        weapons8 = GetComponentsInChildren<weapon8>();
        testweapon = GetComponentsInChildren<testweaponScript>();
        rotateweapon = GetComponentsInChildren<RotateWeapon>();
        laserweapon = GetComponentsInChildren<laserWeapon>();



    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Polling runs in FixedUpdate, so no weapon can fire faster than one volley per physics step,
    /// however short its own cooldown is.
    /// </summary>
    void FixedUpdate()
    {
        foreach (xiaoguaiweapon2 weapon in weapons2)
        {
            // The cached arrays still hold components whose objects have since been destroyed, and
            // Unity's overloaded null comparison reports those as null so they are skipped. Attack
            // checks CanAttack again itself, and for several weapons that getter also resets burst
            // counters.
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon3 weapon in weapons3)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon4 weapon in weapons4)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon5 weapon in weapons5)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (radomweapon5 weapon in radweapon5)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon6 weapon in weapons6)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon7 weapon in weapons7)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (radomweapon7 weapon in radweapon7)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (weapon8 weapon in weapons8)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (testweaponScript weapon in testweapon)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (RotateWeapon weapon in rotateweapon)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
        foreach (laserWeapon weapon in laserweapon)
        {
            if (weapon != null && weapon.CanAttack)
            {
                weapon.Attack(true);
            }
        }
    }
}
