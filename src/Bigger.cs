/*
 * Scales the object up to 1.2 times its normal size while the pointer is over it, and sets it back
 * to 1 when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Bigger : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale=new Vector3( 1.2f, 1.2f,1.2f);

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

    }
    
}
