using UnityEngine;

public class WeaponChange : MonoBehaviour
{
    /// <summary>
    /// Z cycles children 0, 1, 2 by count % 3; starting at 3, the first press shows child 1,
    /// whatever Start chose.
    /// </summary>
    public int count = 3;
    // Start is called before the first frame update
    void Start()
    {
        // weaponnum is 1-based, so subtract one for the child index; an unset 0 gives -1 and hides
        // every child.
        SelectWeapon(WeaponManger.weaponnum-1);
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
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {


            count++;
            if (count % 3 == 0)
            {
                SelectWeapon(0);
            }
            else if (count % 3 == 1)
            {
                SelectWeapon(1);

            }
            else {
                SelectWeapon(2);
            }


        }
    }
}
