using UnityEngine;
using UnityEngine.UI;
public class ChangeCard : MonoBehaviour
{
    //定义image图片组件
    Image image;
    Image image1;
    Image image2;
    Image image3;
    Image imagetemp;
    public GameObject[] cardPrefabs;
    int selectedIndex=0;
    public int length;
    public Transform cardSpawn;//卡牌生成位置
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            selectedIndex--;
            // Wraps from the first card to the last; length must be at least 1.
            if (selectedIndex == -1)
            {
                selectedIndex = length - 1;
            }
            CardShow();
        }
        if (Input.GetKeyDown(KeyCode.E)) 
        
        {

            selectedIndex++;
            // Safe with %, since selectedIndex is never negative at this point.
            selectedIndex %= length;//对卡片数目（正数）取余  随着键盘事件selectedIndex的值应该 0到2循环往复
            CardShow();
        }
    }
    /// <summary>
    /// No card changes state until Q or E is first pressed; length must not exceed
    /// cardPrefabs.Length.
    /// </summary>
    void CardShow() 
    {
        cardPrefabs[selectedIndex].SetActive(true);//数组中第selectedIndex张卡片被激活
        for (int i = 0; i < length; i++) 
        {
            if (i != selectedIndex) 
            {
                cardPrefabs[i].SetActive(false);//不是index的卡片，都不被激活
            }
        }

    }

    /// <summary>
    /// The index of the selected card, which xuliAttack charges.
    /// </summary>
    public int useCard()
    {
        return selectedIndex;
    }
}
