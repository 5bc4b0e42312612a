using UnityEngine;

public class WeaponManger : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice outlives the scene load; it stays 0 until a button is clicked.
    /// </summary>
    public static int weaponnum;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each handler stores a 1-based weapon number, which WeaponChange reads after the first scene
    /// loads.
    /// </summary>
    public void onClick1() { 
        weaponnum = 1;
        DontDestroyOnLoad(gameObject);//加载时不销毁 加载第一个武器
        Application.LoadLevel("01-FirstScene");//加载第一个场景 起始场景：
    }
    public void onClick2()
    {
        weaponnum = 2;
        DontDestroyOnLoad(gameObject);
        Application.LoadLevel("01-FirstScene");
    }
    public void onClick3() {
        weaponnum = 3;

        DontDestroyOnLoad(gameObject);
        Application.LoadLevel("01-FirstScene");
    }
}
