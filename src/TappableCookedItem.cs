/*
 * Handles a tap on a cooked item at a station: a finished item goes onto the first dish that
 * accepts it, and a burned item is discarded for a coin penalty. The item object itself is passed
 * to FoodStages.updateDish, which matches its name against recipe stages. Its Clock child's
 * CookingTimer tells whether it is done.
 */
using UnityEngine;
using UnityEngine.UI;


public class TappableCookedItem : MonoBehaviour
{
    public enum FoodTypeEnum
    {
        Ingredient,
        Servable,
        CookedIngredient
    }
    public bool SingleItem;
    public static TappableCookedItem instance; // Use this for initialization
    Transform startParent;
    Transform canvas;
    public bool isBurned;
    public GameObject DishContainer;
    public Sprite initialImage;
    public string dishMatchingName;
    public FoodTypeEnum itemType;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
       
    }
    // Update is called once per frame
    void Update()
    {

    }


    public void ProcessFood()
    {
        if (gameObject != null && gameObject.transform.GetComponent<Animator>() != null)
        {
            gameObject.transform.GetComponent<Animator>().Play("WobbleEffect");
        }
        SoundManager.instance.Sound_TapFood();
        // An item that is neither burned nor done only wobbles and plays the sound.
        if (!isBurned)
        {
            if (gameObject.transform.Find("Clock").GetComponent<CookingTimer>().isDone)
            {
                // Walks the dish slots from last to first and stops at the first active one that
                // accepts the item.
                for (int i = DishContainer.transform.childCount; i > 0; --i)
                {

                    if (DishContainer.transform.GetChild(i - 1))
                    {
                        Transform child = DishContainer.transform.GetChild(i - 1);
                        if (child.gameObject.activeInHierarchy)
                        {
                            // A plate with no real combo entries yet (history empty, or holding
                            // only the seed entry) is switched to dishMatchingName, so updateDish
                            // looks the item up under that dish.
                            if (dishMatchingName != null && dishMatchingName != string.Empty && child.GetComponent<TappableDish>().lastLevelComboName.Count <= 1)
                            {
                                child.GetComponent<TappableDish>().foodID = dishMatchingName;
                                child.GetComponent<TappableDish>().foodStage.comboName = dishMatchingName;
                            }

                            if (FoodStages.instance.updateDish(gameObject, child.gameObject))
                            {
                                // On success the item returns to its empty state: starting sprite,
                                // reset timer, hidden, with its noBurn marker hidden and any smoke
                                // removed.
                                gameObject.GetComponent<Image>().sprite = initialImage;

                                gameObject.transform.Find("Clock").GetComponent<CookingTimer>().ResetTimer();

                                gameObject.SetActive(false);

                                gameObject.transform.parent.Find("noBurn").gameObject.SetActive(false);

                                if (gameObject.transform.Find("burnSmoke") != null)
                                {
                                    Destroy(gameObject.transform.Find("burnSmoke").gameObject);
                                }

                                break;
                            }
                        }
                    }
                }
            }

        }
        else
        {
            // A burned item is discarded and, outside the tutorial, BURN_FOOD_VALUE coins are
            // taken.
            isBurned = false;
            gameObject.transform.Find("Clock").GetComponent<CookingTimer>().ResetTimer();
            gameObject.GetComponent<Image>().sprite = initialImage;
            gameObject.SetActive(false);
            if (!TutorialController.isTutorial)
            {
                GameSetting.Current_Coins -= GameConstant.BURN_FOOD_VALUE;
            }
            SoundManager.instance.SoundRecycleBin();
            GameTopBar.instance.updateProgressCoin();
        }
    }

}
