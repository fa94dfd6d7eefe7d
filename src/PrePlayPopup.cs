/*
 * Fills the restaurant overview popup: Start sets a static instance, reads the current restaurant
 * and level, and computes target fractions for kitchen upgrades, completed levels, interior
 * upgrades and four interior item levels. It also writes level, star, coin, gem and
 * served-customer statistics and picks the play or unlock buttons. Update then grows each fill
 * image and slider toward its target every frame. Every per-restaurant lookup indexes arrays with
 * CurrentRestaurant - 1, so the current restaurant must be loaded before the other steps run.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrePlayPopup : MonoBehaviour
{

	public Image KitchenUpgradesLoaderTimer;
	public GameObject KitchenUpgradesLoaderPercentage;
	public float kitchenUpgradePercentage;
	public Image RestaurantLoaderTimer;
	public GameObject RestaurantLoaderPercentage;
	public float RestaurantLevelsPercentage;
	public float InteriorPercentage;
	public int CurrentRestaurant;
	public int CurrentRestaurantLevel;


	public GameObject BoostDishPriceSlider;
	public GameObject BoostCookingTimeSlider;
	public GameObject TipsIncreaseSlider;
	public GameObject ClientsWaitingTimeSlider;
	public int AquariumLvl;
	public int TablesLvl;
	public int TVLvl;
	public int PlantsLvl;

	public float interiorUpgradePercentage;
	public float DishPricePercentage;
	public float CookingTimePercentage;
	public float TipsIncreasePercentage;
	public float ClientsWaitingPercentage;
	public Image interiorUpgradesLoaderTimer;
	public GameObject interiorUpgradesLoaderPercentage;

	public GameObject PlayBtn;
	public GameObject UnlockBtn;

	/// <summary>
	/// Set in Start to the popup created most recently; it still points to this popup after it is
	/// destroyed.
	/// </summary>
	public static PrePlayPopup instance;

	public GameObject nbrCompletedLevels;
	public GameObject nbr3StarsLevels;
	public GameObject nbr2StarsLevels;
	public GameObject nbr1StarsLevels;

	public Text totalCustomerServed;
	public Text totalDishServed;
	public Text totalCoins;
	public Text totalGems;
	public GameObject upgradeKitchenBtnShine;
	public GameObject upgradeInteriorBtnShine;
	public GameObject upgradeKitchenBtn;
	public GameObject upgradeInteriorBtn;
	public GameObject UnlockPreviousRestTxt;
	public GameObject UnlockPreviousRestLevels;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		// Must run first: every later step uses CurrentRestaurant.
		reloadCurrentRestaurantLvls();
        
        setPopupTitle();

		setKitchenUpgradesPercentage();
        setRestaurantLevelsPercentage();
        setInteriorPercentage();
        setBoostUpgradesPercentage();
		setLevelStatistics();
		showTotalCoinsAndGems();
		showServedInfo();
		
		showButtons();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each bar grows at a fixed rate until it reaches its target, so 0.5 per second fills a
		// full bar in two seconds. It stops on the first frame at or above the target and may pass
		// it by one frame's step.
		if (KitchenUpgradesLoaderTimer.fillAmount < kitchenUpgradePercentage)
		{
			KitchenUpgradesLoaderTimer.fillAmount += 0.5f * Time.deltaTime;
		}
		if(RestaurantLoaderTimer.fillAmount < RestaurantLevelsPercentage)
        {
			RestaurantLoaderTimer.fillAmount += 0.55f * Time.deltaTime;
		}

        if (interiorUpgradesLoaderTimer.fillAmount < interiorUpgradePercentage)
        {
            interiorUpgradesLoaderTimer.fillAmount += 0.5f * Time.deltaTime;
        }
		// The four sliders grow faster, at 0.7 per second, toward the item-level fractions from
		// setBoostUpgradesPercentage.
		if (BoostDishPriceSlider.GetComponent<Slider>().value < DishPricePercentage)
		{
			BoostDishPriceSlider.GetComponent<Slider>().value += 0.7f * Time.deltaTime;
		}
		if (BoostCookingTimeSlider.GetComponent<Slider>().value < CookingTimePercentage)
		{
			BoostCookingTimeSlider.GetComponent<Slider>().value += 0.7f * Time.deltaTime;
		}
		if (TipsIncreaseSlider.GetComponent<Slider>().value < TipsIncreasePercentage)
		{
			TipsIncreaseSlider.GetComponent<Slider>().value += 0.7f * Time.deltaTime;
		}
		if (ClientsWaitingTimeSlider.GetComponent<Slider>().value <ClientsWaitingPercentage)
		{
			ClientsWaitingTimeSlider.GetComponent<Slider>().value += 0.7f * Time.deltaTime;
		}
	}

    public void loadInteriorUpgradeScene()
    {
		StartCoroutine(GlobalFunctions.instance.LoadNewScene("InteriorUpgrade"));
    }

	public void setKitchenUpgradesPercentage()
	{
		// Fraction = stored upgrades / restaurant maximum; for example 3 of 12 gives 0.25 and
		// shows "25%". The float cast keeps the division from being integer division.
		kitchenUpgradePercentage = ((float)PlayerPrefs.GetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_KITCHEN_UPGRADES")) / GameConstant.RESTAURANT_MAX_KITCHEN_UPGRADES[CurrentRestaurant-1];
		// A stored value of zero or less, including a key that is missing, prints "0%".
		if (PlayerPrefs.GetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_KITCHEN_UPGRADES")<=0)
        {
			KitchenUpgradesLoaderPercentage.GetComponent<Text>().text = 0 + "%";
		}
        else
        {
			// The cast truncates, so 1 of 3 shows "33%".
			KitchenUpgradesLoaderPercentage.GetComponent<Text>().text = (int)(kitchenUpgradePercentage * 100) + "%";
		}
	}

    public void setRestaurantLevelsPercentage()
    {
        // Same calculation over completed levels, divided by the restaurant's level count.
        RestaurantLevelsPercentage = ((float)LevelsSet.getNbrCompletedLevelsPerRestaurant()) / GameConstant.RESTAURANT_MAX_LEVELS[CurrentRestaurant-1];
        if (LevelsSet.getNbrCompletedLevelsPerRestaurant() <=0)
        {
            RestaurantLoaderPercentage.GetComponent<Text>().text = 0 + "%";
        }
        else
        {
            RestaurantLoaderPercentage.GetComponent<Text>().text = (int)(RestaurantLevelsPercentage * 100) + "%";
        }
    }
    public void setInteriorPercentage()
    {
        interiorUpgradePercentage = ((float)PlayerPrefs.GetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_INTERIOR_UPGRADES")) / GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[CurrentRestaurant - 1];
        
        if (PlayerPrefs.GetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_INTERIOR_UPGRADES")<=0)
        {
            interiorUpgradesLoaderPercentage.GetComponent<Text>().text = 0 + "%";
        }
        else
        {
            interiorUpgradesLoaderPercentage.GetComponent<Text>().text = (int)(interiorUpgradePercentage * 100) + "%";
        }
    }
    public void setLevelStatistics()
    {
        nbrCompletedLevels.transform.Find("LvlNumber").GetComponent<Text>().text = "" + LevelsSet.getNbrCompletedLevelsPerRestaurant();
        // Each row shows a count and a fill of count / restaurant level count; for example 6
        // three-star levels out of 20 fill 0.3 of the bar.
        nbrCompletedLevels.transform.Find("Fill").GetComponent<Image>().fillAmount = ((float)LevelsSet.getNbrCompletedLevelsPerRestaurant()) / GameConstant.RESTAURANT_MAX_LEVELS[CurrentRestaurant - 1];

        nbr3StarsLevels.transform.Find("LvlNumber").GetComponent<Text>().text = "" + LevelsSet.getStarsNbrLevels(3);
        nbr3StarsLevels.transform.Find("Fill").GetComponent<Image>().fillAmount = ((float)LevelsSet.getStarsNbrLevels(3)) / GameConstant.RESTAURANT_MAX_LEVELS[CurrentRestaurant - 1];

        nbr2StarsLevels.transform.Find("LvlNumber").GetComponent<Text>().text = "" + LevelsSet.getStarsNbrLevels(2);
        nbr2StarsLevels.transform.Find("Fill").GetComponent<Image>().fillAmount = ((float)LevelsSet.getStarsNbrLevels(2)) / GameConstant.RESTAURANT_MAX_LEVELS[CurrentRestaurant - 1];

        nbr1StarsLevels.transform.Find("LvlNumber").GetComponent<Text>().text = "" + LevelsSet.getStarsNbrLevels(1);
        nbr1StarsLevels.transform.Find("Fill").GetComponent<Image>().fillAmount = ((float)LevelsSet.getStarsNbrLevels(1)) / GameConstant.RESTAURANT_MAX_LEVELS[CurrentRestaurant - 1];
    }

    /// <summary>
    /// Turns each interior item level into a fraction of the per-item maximum; for example level 2
    /// of 5 gives a slider target of 0.4, and level 0 gives 0.
    /// </summary>
    public void setBoostUpgradesPercentage()
    {
		getCurrentInteriorLevels();
        if (AquariumLvl==0)
        {
			DishPricePercentage = 0;
		}
        else
        {
			DishPricePercentage = (float)AquariumLvl / GameConstant.maxInteriorUpgradeLevelPerItem;
		}
		if (TablesLvl == 0)
        {
			CookingTimePercentage = 0;
		}
		else
		{
			CookingTimePercentage = (float)TablesLvl / GameConstant.maxInteriorUpgradeLevelPerItem;
		}
		if (TVLvl == 0)
		{
			TipsIncreasePercentage = 0;
		}
		else
		{
			TipsIncreasePercentage = (float)TVLvl / GameConstant.maxInteriorUpgradeLevelPerItem;
		}
		if (PlantsLvl == 0)
		{
			ClientsWaitingPercentage = 0;
		}
		else
		{
			ClientsWaitingPercentage = (float)PlantsLvl / GameConstant.maxInteriorUpgradeLevelPerItem;
		}
	}

    /// <summary>
    /// Both values come from LevelsSet, not from PlayerPrefs.
    /// </summary>
    public void reloadCurrentRestaurantLvls()
    {
		CurrentRestaurant = LevelsSet.getCurrentRestaurant();
		CurrentRestaurantLevel = LevelsSet.getCurrentLevelRestaurant();
    }
    public void setPopupTitle()
    {
		Text Title = gameObject.transform.Find("BG/RestaurantTitle").GetComponent<Text>();
		// Restaurant numbers start at 1, so restaurant 1 takes the first name.
		Title.text = GameConstant.RESTAURANT_NAME[CurrentRestaurant-1];
    }

	public void getCurrentInteriorLevels()
    {
		// Item levels are stored per restaurant under keys like "Aquarium_2"; a missing key reads
		// as 0.
		AquariumLvl = PlayerPrefs.GetInt("Aquarium_" + CurrentRestaurant);
		TablesLvl = PlayerPrefs.GetInt("Tables_" + CurrentRestaurant);
		TVLvl = PlayerPrefs.GetInt("TV_" + CurrentRestaurant);
		PlantsLvl = PlayerPrefs.GetInt("Plants_" + CurrentRestaurant);
	}

	public void showTotalCoinsAndGems()
    {
		// Totals are read per restaurant under keys of the form "Restaurant" + number +
		// "_totalCoins".
		totalCoins.text = PlayerPrefs.GetInt("Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalCoins").ToString();
		totalGems.text= PlayerPrefs.GetInt("Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalGems").ToString();
	}
	public void showServedInfo()
    {
		totalCustomerServed.text = PlayerPrefs.GetInt("Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalCustomers").ToString();
		totalDishServed.text = PlayerPrefs.GetInt("Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalDishes").ToString();
    }
    public void ClosePreplay()
    {
        SoundManager.instance.SoundButtonClick();
        Destroy(this.gameObject);
    }
    public void showButtons()
    {
        // A restaurant at or below the highest unlocked one can be played and upgraded, and the
        // unlock prompts are hidden.
        if (GlobalFunctions.getUnlockedRestaurant() >= CurrentRestaurant)
        {
            PlayBtn.SetActive(true);
            UnlockBtn.SetActive(false);
            UnlockPreviousRestTxt.SetActive(false);
            UnlockPreviousRestLevels.SetActive(false);
            upgradeKitchenBtnShine.SetActive(true);
            upgradeInteriorBtnShine.SetActive(true);
            upgradeKitchenBtn.SetActive(true);
            upgradeInteriorBtn.SetActive(true);
            
        }
        else
        {
            // Negative here; for example unlocked 2 and current 3 give -1.
            int unlockedOffset = GlobalFunctions.getUnlockedRestaurant() - CurrentRestaurant;
            // Only the restaurant right after the highest unlocked one (offset -1) offers the
            // unlock button and its level requirement; for offsets of -2 or below, such as current
            // 4 with unlocked 2, only the text about unlocking earlier restaurants appears.
            if (unlockedOffset > -2 )
            {
                UnlockBtn.SetActive(true);
                UnlockPreviousRestLevels.SetActive(true);
            }
            else
            {
                UnlockPreviousRestTxt.SetActive(true);
            }  
            PlayBtn.SetActive(false);
            upgradeKitchenBtnShine.SetActive(false);
            upgradeInteriorBtnShine.SetActive(false);
            upgradeKitchenBtn.SetActive(false);
            upgradeInteriorBtn.SetActive(false);
        }
    }
}
