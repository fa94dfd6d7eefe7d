/*
 * Adds an ingredient to a dish on tap. The DraggableItem object is passed to FoodStages.updateDish
 * with each DishContainer child, last to first, until one dish accepts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TappableIngredient : MonoBehaviour
{
    public GameObject DraggableItem;

    // Use this for initialization 
    Transform startParent;
    Transform canvas;
    public GameObject DishContainer;
    void Awake()
    {

    }

    void Start()
    {
     
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void ProcessIngredientFood()
    {
        for (int i = DishContainer.transform.childCount-1; i >=0; --i)
        {
            if (FoodStages.instance.updateDish(DraggableItem, DishContainer.transform.GetChild(i).gameObject))
            {
                break;
            }
        }
        SoundManager.instance.Sound_TapFood();
    }
    /// <summary>
    /// Like ProcessIngredientFood, but hides this object once a dish has taken the ingredient; the
    /// sound plays either way.
    /// </summary>
    public void ProcessIngredientFoodWithHide()
    {
        for (int i = DishContainer.transform.childCount-1; i >=0; --i)
        {
            if (FoodStages.instance.updateDish(DraggableItem, DishContainer.transform.GetChild(i).gameObject))
            {
               
                    this.gameObject.SetActive(false);
                
                break;
            }
        }
        SoundManager.instance.Sound_TapFood();
    }



}
