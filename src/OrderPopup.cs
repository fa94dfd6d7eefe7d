/*
 * Food icons of an order; SetDone swaps one icon for the done sprite, grows it to 1.2 times its
 * size in 0.4 seconds, then shrinks it to zero over 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderPopup : MonoBehaviour
{

    public Image[] listFood;

    void Start()
    {

    }

    /// <summary>
    /// id indexes listFood directly, so it must lie between 0 and Length minus 1.
    /// </summary>
    public void SetDone(int id)
    {
        if (listFood != null)
        {
            listFood[id].sprite = Resources.Load<Sprite>("Images/done_order");
            listFood[id].SetNativeSize();
            LeanTween.scale(listFood[id].gameObject, new Vector3(1.2f, 1.2f, 1), 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
           {
               // Unity's null check skips the shrink tween if the image was destroyed during the
               // first tween.
               if (listFood[id])
               {
                   LeanTween.scale(listFood[id].gameObject, Vector3.zero, 1.5f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                   {
                   });
               }
           });
        }
    }

}
