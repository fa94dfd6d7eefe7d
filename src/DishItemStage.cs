using UnityEngine;

public class DishItemStage : MonoBehaviour
{

    public ItemStage itemStage;
    public bool DishCompleted;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
