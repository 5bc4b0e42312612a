using UnityEngine;

public class choose : MonoBehaviour
{
    //储存要切换的武器
    public GameObject[] weapon;
    int index = 0;
    public static int i;
    GameObject[] weaponshow;
    // Start is called before the first frame update
    void Start()
    {
        weaponshow = new GameObject[weapon.Length];
        //游戏开始时选择第一个武器
        SelectWeapon(0);
    }
   
    // Update is called once per frame
    void Update()
    {
        //键盘向左键
        if (Input.GetKeyDown(KeyCode.A))
        {
            index++;
            // Wraps using weapon.Length, while SelectWeapon counts child transforms, so both
            // counts should match.
            if (index >= weapon.Length)
            {
                index = 0;
            }
            // Only the child at this index stays active; an index past the last child hides all of
            // them.
            SelectWeapon(index);
        }
        //键盘向右键
        if (Input.GetKeyDown(KeyCode.D))
        {
            index--;
            if (index < 0)
            {
                // Pressing D on the first weapon jumps to the last.
                index = weapon.Length-1;
            }
            SelectWeapon(index);
        }
    }
    /// <summary>
    /// 选择武器
    /// </summary>
    /// <param name="index"></param>
    void SelectWeapon(int index)
    {
        //遍历所有武器
        for (int i = 0; i < transform.childCount; i++)
        {
            //下标如果等于武器序号，显示武器
            if (i == index)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            //否则不显示
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
