/*
 * Order spot holding its order ID, food IDs and coin object; customerInPlace is cleared each time
 * it is enabled, and the static instance points to the one that woke last.
 */
using UnityEngine;

public class OrderPlace : MonoBehaviour
{
    public static OrderPlace instance = null;
    public GameObject Coins;
    public int OrderID;
    public int[] idFood;
    public bool customerInPlace;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        customerInPlace = false;
    }

}
