/*
 * Shows the pre-level mission popup: it pauses the game state, shows the coin goal and level
 * title, and lays out three booster panels (no-burn, profit, fast-cook) from PlayerPrefs counts
 * and level thresholds. Start caches the three counts, and BuyBooster adds to those cached values.
 * UseBooster spends one and sets a GameSetting flag that gameplay reads. hideMissionPopup resumes
 * play, shows the profit marker on unlocked dishes when that boost is on, logs analytics and
 * destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionPopup : MonoBehaviour
{
    public Text coinsGoal;
    public Text LevelTitle;
    public GameObject LevelTypeContainer;
    public GameObject noBurnBoost;
    public GameObject profitBoost;
    public GameObject fastCooking;
    int settime;


    public GameObject[] Dishes;
    /// <summary>
    /// Booster counts read once in Start; BuyBooster adds its purchase amount to these, not to a
    /// fresh PlayerPrefs read.
    /// </summary>
    int noBurnBoostValue;
    int profitBoostValue;
    int fastCookingValue;
    // Start is called before the first frame update
    void Start()
    {
        noBurnBoostValue = PlayerPrefs.GetInt("noBurnBoost");
        profitBoostValue = PlayerPrefs.GetInt("profitBoost");
        fastCookingValue = PlayerPrefs.GetInt("fastCookBoost");
        coinsGoal.text = GameSetting.STAR1.ToString();
        LevelTitle.text = "Level " + GameSetting.currentLevel.ToString();
        // Holds gameplay in the paused state until hideMissionPopup switches it back to playing.
        GameSetting._gameState = GameSetting.GameState.isPause;
        ShowBoosters();
        GlobalFunctions.ShowLevelTypes(LevelTypeContainer);
        checkForBoosterTutorial();
        
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void hideMissionPopup()
    {
        // The state and time scale are restored before the dish lookup and Destroy, so play
        // resumes however the profit branch goes.
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        
            Time.timeScale = 1;
        
        // Only unlocked dishes get the profit marker; locked children of both dish containers are
        // skipped.
        if (GameSetting.profitBoostActive)
        {
            // Looks the containers up by path under the object tagged "Canvas"; a missing tag or
            // path would end this method with an exception before the popup is destroyed.
            var dishesRight = GameObject.FindGameObjectWithTag("Canvas").transform.Find("DishesContainer/DishesRight");
            foreach (Transform dish in dishesRight.transform)
            {
                if (dish.GetComponent<UnlockItem>().Unlocked)
                {
                    dish.GetComponent<TappableDish>().ProfitBioImage.SetActive(true);
                }

            }
            var dishesLeft = GameObject.FindGameObjectWithTag("Canvas").transform.Find("DishesContainer/DishesLeft");
            foreach (Transform dish in dishesLeft.transform)
            {
                if (dish.GetComponent<UnlockItem>().Unlocked)
                {
                    dish.GetComponent<TappableDish>().ProfitBioImage.SetActive(true);
                }

            }
        }
       
        // Restaurant Analytics Of Level Progress
        FireAnalyticsRestaurant.instance.AnalyticsLevelRestaurantProgress();
        SoundManager.instance.SoundButtonClick();
        Destroy(this.gameObject);
    }


    /// <summary>
    /// Each panel goes through the same three steps: unlock, then either a count with a use button
    /// or a gem-priced buy button.
    /// </summary>
    public void ShowBoosters()
    {
        // A booster is unlocked once the current level reaches its show level, or in any
        // restaurant after the first; with a show level of 5, level 3 of restaurant 1 stays
        // locked, but level 3 of restaurant 2 is unlocked.
        if (GameConstant.noBurnBoostLevelShow <= GameSetting.currentLevel || GameSetting.currentRestaurant > 1)
        {
            noBurnBoost.transform.Find("Locker").gameObject.SetActive(false);
            // Reads the count again from PlayerPrefs for the test but prints the cached value,
            // which is the same when called from Start.
            if (PlayerPrefs.GetInt("noBurnBoost") > 0)
            {
                // Shows the count as "X" plus the number, for example "X3".
                noBurnBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + noBurnBoostValue.ToString();
                noBurnBoost.transform.Find("currentNumber").gameObject.SetActive(true);
                noBurnBoost.transform.Find("btn-use").gameObject.SetActive(true);
            }
            else
            {
                noBurnBoost.transform.Find("btn-buy/cost").GetComponent<Text>().text = GameConstant.noBurnBoostGemCost.ToString();
                noBurnBoost.transform.Find("btn-buy").gameObject.SetActive(true);
            }
        }
        if (GameConstant.profitBoostLevelShow <= GameSetting.currentLevel || GameSetting.currentRestaurant > 1)
        {
            profitBoost.transform.Find("Locker").gameObject.SetActive(false);
            if (PlayerPrefs.GetInt("profitBoost") > 0)
            {
                profitBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + profitBoostValue.ToString();
                profitBoost.transform.Find("currentNumber").gameObject.SetActive(true);
                profitBoost.transform.Find("btn-use").gameObject.SetActive(true);
            }
            else
            {
                profitBoost.transform.Find("btn-buy/cost").GetComponent<Text>().text = GameConstant.profitBoostGemCost.ToString();
                profitBoost.transform.Find("btn-buy").gameObject.SetActive(true);
            }
        }
        if (GameConstant.fastCookBoostLevelShow <= GameSetting.currentLevel || GameSetting.currentRestaurant > 1)
        {
            fastCooking.transform.Find("Locker").gameObject.SetActive(false);
            if (PlayerPrefs.GetInt("fastCookBoost") > 0)
            {
                fastCooking.transform.Find("currentNumber").GetComponent<Text>().text = "X" + fastCookingValue.ToString();
                fastCooking.transform.Find("currentNumber").gameObject.SetActive(true);
                fastCooking.transform.Find("btn-use").gameObject.SetActive(true);
            }
            else
            {
                fastCooking.transform.Find("btn-buy/cost").GetComponent<Text>().text = GameConstant.fastCookBoostGemCost.ToString();
                fastCooking.transform.Find("btn-buy").gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Spends one of the named booster, hides its use button so it can be spent only once per
    /// popup, refreshes the count label and raises the matching GameSetting flag; an unknown name
    /// does nothing.
    /// </summary>
    public void UseBooster(string boosterType)
    {
        switch (boosterType)
        {
            case "noBurnBoost":
                // Decrements the stored count without a lower bound; the use button is only shown
                // when the count was positive.
                PlayerPrefs.SetInt("noBurnBoost", PlayerPrefs.GetInt("noBurnBoost") - 1);
                noBurnBoost.transform.Find("btn-use").gameObject.SetActive(false);
                noBurnBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("noBurnBoost").ToString();
                GameSetting.burnBoostActive = true;
                break;
            case "profitBoost":
                PlayerPrefs.SetInt("profitBoost", PlayerPrefs.GetInt("profitBoost") - 1);
                profitBoost.transform.Find("btn-use").gameObject.SetActive(false);
                profitBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("profitBoost").ToString();
                GameSetting.profitBoostActive = true;
                break;
            case "fastCookBoost":
                PlayerPrefs.SetInt("fastCookBoost", PlayerPrefs.GetInt("fastCookBoost") - 1);
                fastCooking.transform.Find("btn-use").gameObject.SetActive(false);
                fastCooking.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("fastCookBoost").ToString();
                GameSetting.fastCookBoostActive = true;
                break;
        }
    }
    /// <summary>
    /// Buys a pack of the named booster when the gem check passes, then swaps the buy button for
    /// the use button and count; with too few gems or an unknown name nothing changes.
    /// </summary>
    public void BuyBooster(string boosterType)
    {
        switch (boosterType)
        {
            case "noBurnBoost":
                if (GlobalFunctions.checkEnoughGems(GameConstant.noBurnBoostGemCost))
                {

                    // New count = cached count + pack size; for example a cached 0 and a pack of 3
                    // stores 3 and shows "X3".
                    PlayerPrefs.SetInt("noBurnBoost", noBurnBoostValue + GameConstant.noBurnBoostValueOnPurchase);
                    noBurnBoost.transform.Find("btn-use").gameObject.SetActive(true);
                    noBurnBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("noBurnBoost").ToString();
                    noBurnBoost.transform.Find("currentNumber").gameObject.SetActive(true);
                    noBurnBoost.transform.Find("btn-buy").gameObject.SetActive(false);
                    // Gems are subtracted only after the count and buttons are updated, inside the
                    // same successful check.
                    GlobalFunctions.SubtractGems(GameConstant.noBurnBoostGemCost);
                }
                break;
            case "profitBoost":
                if (GlobalFunctions.checkEnoughGems(GameConstant.profitBoostGemCost))
                {
                    PlayerPrefs.SetInt("profitBoost", profitBoostValue + GameConstant.profitBoostValueOnPurchase);
                    profitBoost.transform.Find("btn-use").gameObject.SetActive(true);
                    profitBoost.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("profitBoost").ToString();
                    profitBoost.transform.Find("currentNumber").gameObject.SetActive(true);
                    profitBoost.transform.Find("btn-buy").gameObject.SetActive(false);
                    GlobalFunctions.SubtractGems(GameConstant.profitBoostGemCost);
                }
                break;
            case "fastCookBoost":
                if (GlobalFunctions.checkEnoughGems(GameConstant.fastCookBoostGemCost))
                {
                    PlayerPrefs.SetInt("fastCookBoost", fastCookingValue + GameConstant.fastCookBoostValueOnPurchase);
                    fastCooking.transform.Find("btn-use").gameObject.SetActive(true);
                    fastCooking.transform.Find("currentNumber").GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("fastCookBoost").ToString();
                    fastCooking.transform.Find("currentNumber").gameObject.SetActive(true);
                    fastCooking.transform.Find("btn-buy").gameObject.SetActive(false);
                    GlobalFunctions.SubtractGems(GameConstant.fastCookBoostGemCost);
                }
                break;
        }
    }

    /// <summary>
    /// In restaurant 1 only, forces the tutorial on the level where any booster first appears, as
    /// its show level.
    /// </summary>
    public void checkForBoosterTutorial()
    {
        if (GameSetting.currentRestaurant == 1)
        {
            if (GameSetting.currentLevel == GameConstant.noBurnBoostLevelShow || GameSetting.currentLevel == GameConstant.profitBoostLevelShow || GameSetting.currentLevel == GameConstant.fastCookBoostLevelShow)
            {
                TutorialController.instance.forceTutorialShow = true;
            }
        }
    }


}
