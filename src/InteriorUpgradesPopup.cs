/*
 * Popup that shows one interior item's preview and animated progress bars for the current
 * restaurant. InteriorUpgrades.showPopup calls setInteriorType right after Instantiate; it
 * switches on the preview for the item's saved level and computes the target values. Update then
 * moves the radial fill and four sliders up toward those targets every frame. The overall bar is
 * the number of upgrades bought over the restaurant's maximum, and each slider is one item's level
 * over the per-item maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteriorUpgradesPopup : MonoBehaviour {

    public string interiorType;
    public GameObject UpgradeArea;
    public int currentRestaurant;

    public Image UpgradesLoaderTimer;
    public GameObject UpgradesLoaderPercentage;

    public float UpgradePercentage;
    public float DishPricePercentage;
    public float CookingTimePercentage;
    public float TipsIncreasePercentage;
    public float ClientsWaitingPercentage;

    /// <summary>
    /// Set in Start; InteriorUpgradesPopupItem.Upgrade uses it to destroy the open popup.
    /// </summary>
    public static InteriorUpgradesPopup instance;

    public GameObject BoostDishPriceSlider;
    public GameObject BoostCookingTimeSlider;
    public GameObject TipsIncreaseSlider;
    public GameObject ClientsWaitingTimeSlider;

    public int AquariumLvl;
    public int TablesLvl;
    public int TVLvl;
    public int PlantsLvl;

    void OnEnable ()
    {
    }
	
    void Start()
    {
        instance = this;
    }

	// Update is called once per frame
	void Update ()
    {
        // The fill grows by 0.5 per second until it reaches the target, so going from empty to
        // full takes about 2 seconds; it only ever rises.
        if (UpgradesLoaderTimer.fillAmount < UpgradePercentage)
        {
            UpgradesLoaderTimer.fillAmount += 0.5f * Time.deltaTime;
        }

        // Sliders grow by 0.7 per second; for example, a target of 0.6 is reached from 0 in about
        // 0.86 seconds.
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

        if (ClientsWaitingTimeSlider.GetComponent<Slider>().value < ClientsWaitingPercentage)
        {
            ClientsWaitingTimeSlider.GetComponent<Slider>().value += 0.7f * Time.deltaTime;
        }

    }

    public void closePopup()
    {
        SoundManager.instance.SoundButtonClick();
        // Destroys the whole popup object, not just this component.
        Destroy(this.gameObject);

    }

    /// <summary>
    /// Builds the preview path from the saved level of that item; for example, Plants at level 2 in
    /// restaurant 1 gives "Restaurant1/Plants/level2". The bar targets are computed after the
    /// preview is shown.
    /// </summary>
    public void setInteriorType(string InteriorType)
    {
        currentRestaurant = LevelsSet.getCurrentRestaurant();
        UpgradeArea.transform.Find("Restaurant" + currentRestaurant + "/" + InteriorType).gameObject.SetActive(true);


        UpgradeArea.transform.Find("Restaurant" + currentRestaurant + "/" + InteriorType + "/level" + PlayerPrefs.GetInt(InteriorType + "_" + currentRestaurant)).gameObject.SetActive(true);
        UpgradeArea.transform.Find("Restaurant" + currentRestaurant).gameObject.SetActive(true);
        setUpgradesPercentage();
        setBoostUpgradesPercentage();
    }

    public void setUpgradesPercentage()
    {
        // The constant array is indexed by restaurant minus one, so restaurant 1 uses element 0.
        // The float cast avoids integer division: 3 of 12 gives 0.25, shown as "25%".
        UpgradePercentage = (float)PlayerPrefs.GetInt("RESTAURANT_"+ currentRestaurant + "_MAX_INTERIOR_UPGRADES") / GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[currentRestaurant-1];

        // A count of zero or below is shown as "0%".
        if (PlayerPrefs.GetInt("RESTAURANT_" + currentRestaurant + "_MAX_INTERIOR_UPGRADES") <= 0)
        {
            UpgradesLoaderPercentage.GetComponent<Text>().text = 0 + "%";
        }
        else
        {
            // The int cast truncates, so 0.666 is shown as "66%".
            UpgradesLoaderPercentage.GetComponent<Text>().text = (int)(UpgradePercentage * 100) + "%";

        }

    }

    public void setBoostUpgradesPercentage()
    {
        // Reads the levels for currentRestaurant, which setInteriorType must already have set.
        getCurrentInteriorLevels();

        // The zero branch gives the same value the division would; a nonzero level such as 2 of a
        // maximum of 5 gives 0.4.
        if (AquariumLvl == 0)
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

    public void getCurrentInteriorLevels()
    {
        AquariumLvl = PlayerPrefs.GetInt("Aquarium_" + currentRestaurant);
        TablesLvl = PlayerPrefs.GetInt("Tables_" + currentRestaurant);
        TVLvl = PlayerPrefs.GetInt("TV_" + currentRestaurant);
        PlantsLvl = PlayerPrefs.GetInt("Plants_" + currentRestaurant);
    }


}
