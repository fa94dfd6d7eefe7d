/*
 * Marks achievements as earned and decides whether to show a warning sign. OnEnable caches the
 * current restaurant and level. Start then runs every check method, and each one compares the
 * cached level or a stored counter against a threshold. When a check passes, it writes 1 to its
 * PlayerPrefs key Achievement_N, unless that key already holds 2 or more. After all checks, the
 * keys are scanned and the sign is shown if any holds 1. Achievements reads the same keys to draw
 * its buttons and writes 2 to a key when that reward is claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementWarning : MonoBehaviour {
	public GameObject achievementWarning;
	/// <summary>
	/// Static handle set in OnEnable, so it points at the most recently enabled instance.
	/// </summary>
	public static AchievementWarning instance;
	public int currentRestaurant;
	public int currentRestaurantLevel;

	/// <summary>
	/// OnEnable runs before Start, so the level checks in Start see fresh values. The values are
	/// not refreshed afterwards, so a later call to checkForNewAchievements uses those from the
	/// last enable.
	/// </summary>
	void OnEnable(){
		instance = this;
		currentRestaurant = LevelsSet.getCurrentRestaurant ();
		currentRestaurantLevel = LevelsSet.getCurrentLevelRestaurant ();
	}
	// Use this for initialization
	void Start () {
        // Start only ever switches the sign on; hiding it is left to hideWarningSign.
        if (checkForNewAchievements()) { 
			achievementWarning.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void hideWarningSign(){
		achievementWarning.SetActive (false);
	}

	/// <summary>
	/// Returns true when at least one achievement is earned but not yet claimed. The checks run
	/// before the scan so that progress made since the last call is written first. Calling this
	/// writes to PlayerPrefs even when the result is ignored.
	/// </summary>
	public bool checkForNewAchievements(){

		firstLevelFinish ();
		LevelTenFinish ();
		LevelTwentyFinish ();
		LevelThirtyFinish ();
		hundredCustomerServedFinish ();
		twoHundredCustomerServedFinish ();
		threeHundredCustomerServedFinish ();
		twoHundredDishesServedFinish ();
		fourHundredDishesServedFinish ();
		sixHundredDishesServedFinish ();
		unlockAllRestaurants ();
		getFiveHundredCoins ();
		getThreeThousandCoins ();
		getSixThousandCoins ();
		getTwentyGems ();
		getFiftyGems ();
		getOneHundredGems ();
		fullyUpgradeRestOneInterior ();
		fullyUpgradeRestTwoInterior ();
		fullyUpgradeRestThreeInterior ();
		fullyUpgradeRestOneKitchen ();
		fullyUpgradeRestTwoKitchen ();
		fullyUpgradeRestThreeKitchen ();
		makeFirstPurschase ();
   
		// Scans keys from Achievement_0 upward, bounded by the first dimension of AchievementList,
		// and returns at the first key holding 1. Unset keys read as 0 and claimed ones as 2, so
		// neither counts.
		for (int i = 0; i <= GameConstant.AchievementList.GetLength(0); i++) {
			if (PlayerPrefs.GetInt("Achievement_"+i) == 1){
				return true;
			}
		}

		return false;


	}

	/// <summary>
	/// Every check has this shape. PlayerPrefs.GetInt returns 0 for an absent key, so the
	/// less-than-2 test lets a first success write 1 and lets a repeat write 1 again harmlessly. A
	/// claimed value of 2 is never turned back into 1.
	/// </summary>
	public void firstLevelFinish(){
		if (currentRestaurant == 1 && currentRestaurantLevel >= 1) {
			if (PlayerPrefs.GetInt ("Achievement_0") < 2) {
				PlayerPrefs.SetInt ("Achievement_0", 1);
			}
		}
	}

	/// <summary>
	/// The level thresholds are cumulative. At level 30 in restaurant 1, this check, the first one,
	/// and the twenty and thirty checks all write 1 in the same pass. In any other restaurant none
	/// of the four fire.
	/// </summary>
	public void LevelTenFinish(){
		if (currentRestaurant == 1 && currentRestaurantLevel >= 10) {
			if (PlayerPrefs.GetInt ("Achievement_1") < 2) {
				PlayerPrefs.SetInt ("Achievement_1", 1);
			}
		}
	}

	public void LevelTwentyFinish(){
		if (currentRestaurant == 1 && currentRestaurantLevel >= 20) {
			if (PlayerPrefs.GetInt ("Achievement_2") < 2) {
				PlayerPrefs.SetInt ("Achievement_2", 1);
			}
		}
	}

	public void LevelThirtyFinish(){
		if (currentRestaurant == 1 && currentRestaurantLevel >= 30) {
			if (PlayerPrefs.GetInt ("Achievement_3") < 2) {
				PlayerPrefs.SetInt ("Achievement_3", 1);
			}
		}
	}

	/// <summary>
	/// The customer, dish, coin and gem checks read counters stored under Restaurant1_ keys. For
	/// example, 250 stored customers sets Achievement_4 and Achievement_5 but not Achievement_6.
	/// </summary>
	public void hundredCustomerServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCustomers") >= 100) {
			if (PlayerPrefs.GetInt ("Achievement_4") < 2) {
				PlayerPrefs.SetInt ("Achievement_4", 1);
			}
		}
	}

	public void twoHundredCustomerServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCustomers") >= 200) {
			if (PlayerPrefs.GetInt ("Achievement_5") < 2) {
				PlayerPrefs.SetInt ("Achievement_5", 1);
			}
		}
	}

	public void threeHundredCustomerServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCustomers") >= 300) {
			if (PlayerPrefs.GetInt ("Achievement_6") < 2) {
				PlayerPrefs.SetInt ("Achievement_6", 1);
			}
		}
	}

	public void twoHundredDishesServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalDishes") >= 200) {
			if (PlayerPrefs.GetInt ("Achievement_7") < 2) {
				PlayerPrefs.SetInt ("Achievement_7", 1);
			}
		}
	}

	public void fourHundredDishesServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalDishes") >= 400) {
			if (PlayerPrefs.GetInt ("Achievement_8") < 2) {
				PlayerPrefs.SetInt ("Achievement_8", 1);
			}
		}
	}

	public void sixHundredDishesServedFinish(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalDishes") >= 600) {
			if (PlayerPrefs.GetInt ("Achievement_9") < 2) {
				PlayerPrefs.SetInt ("Achievement_9", 1);
			}
		}
	}

	/// <summary>
	/// Compares the unlocked restaurant count from GlobalFunctions with the total in GameConstant;
	/// reaching or exceeding it earns Achievement_10.
	/// </summary>
	public void unlockAllRestaurants(){
		if (GlobalFunctions.getUnlockedRestaurant() >= GameConstant.RestaurantsNumber) {
			if (PlayerPrefs.GetInt ("Achievement_10") < 2) {
				PlayerPrefs.SetInt ("Achievement_10", 1);
			}
		}
	}

	public void getFiveHundredCoins(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCoins") >= 500) {
			if (PlayerPrefs.GetInt ("Achievement_11") < 2) {
				PlayerPrefs.SetInt ("Achievement_11", 1);
			}
		}
	}

	public void getThreeThousandCoins(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCoins") >= 3000) {
			if (PlayerPrefs.GetInt ("Achievement_12") < 2) {
				PlayerPrefs.SetInt ("Achievement_12", 1);
			}
		}
	}

	public void getSixThousandCoins(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalCoins") >= 6000) {
			if (PlayerPrefs.GetInt ("Achievement_13") < 2) {
				PlayerPrefs.SetInt ("Achievement_13", 1);
			}
		}
	}

	public void getTwentyGems(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalGems") >= 20) {
			if (PlayerPrefs.GetInt ("Achievement_14") < 2) {
				PlayerPrefs.SetInt ("Achievement_14", 1);
			}
		}
	}

	public void getFiftyGems(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalGems") >= 50) {
			if (PlayerPrefs.GetInt ("Achievement_15") < 2) {
				PlayerPrefs.SetInt ("Achievement_15", 1);
			}
		}
	}

	public void getOneHundredGems(){
		if (PlayerPrefs.GetInt ("Restaurant1_totalGems") >= 100) {
			if (PlayerPrefs.GetInt ("Achievement_16") < 2) {
				PlayerPrefs.SetInt ("Achievement_16", 1);
			}
		}
	}

	/// <summary>
	/// The upgrade checks need exact equality with the per-restaurant maximum, indexed 0 to 2 for
	/// restaurants 1 to 3. A stored value other than that maximum does not pass.
	/// </summary>
	public void fullyUpgradeRestOneInterior(){
		if (PlayerPrefs.GetInt ("RESTAURANT_1_MAX_INTERIOR_UPGRADES") == GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[0]) {
			if (PlayerPrefs.GetInt ("Achievement_17") < 2) {
				PlayerPrefs.SetInt ("Achievement_17", 1);
			}
		}
	}

	public void fullyUpgradeRestTwoInterior(){
		if (PlayerPrefs.GetInt ("RESTAURANT_2_MAX_INTERIOR_UPGRADES") == GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[1]) {
			if (PlayerPrefs.GetInt ("Achievement_18") < 2) {
				PlayerPrefs.SetInt ("Achievement_18", 1);
			}
		}
	}

	public void fullyUpgradeRestThreeInterior(){
		if (PlayerPrefs.GetInt ("RESTAURANT_3_MAX_INTERIOR_UPGRADES") == GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[2]) {
			if (PlayerPrefs.GetInt ("Achievement_19") < 2) {
				PlayerPrefs.SetInt ("Achievement_19", 1);
			}
		}
	}

	public void fullyUpgradeRestOneKitchen(){
		if (PlayerPrefs.GetInt ("RESTAURANT_1_MAX_KITCHEN_UPGRADES") == GameConstant.RESTAURANT_MAX_KITCHEN_UPGRADES[0]) {
			if (PlayerPrefs.GetInt ("Achievement_20") < 2) {
				PlayerPrefs.SetInt ("Achievement_20", 1);
			}
		}
	}

	public void fullyUpgradeRestTwoKitchen(){
		if (PlayerPrefs.GetInt ("RESTAURANT_2_MAX_KITCHEN_UPGRADES") == GameConstant.RESTAURANT_MAX_KITCHEN_UPGRADES[1]) {
			if (PlayerPrefs.GetInt ("Achievement_21") < 2) {
				PlayerPrefs.SetInt ("Achievement_21", 1);
			}
		}
	}

	public void fullyUpgradeRestThreeKitchen(){
		if (PlayerPrefs.GetInt ("RESTAURANT_3_MAX_KITCHEN_UPGRADES") == GameConstant.RESTAURANT_MAX_KITCHEN_UPGRADES[2]) {
			if (PlayerPrefs.GetInt ("Achievement_22") < 2) {
				PlayerPrefs.SetInt ("Achievement_22", 1);
			}
		}
	}

	/// <summary>
	/// Reads the FirstIapPurchase flag that CoinsGemsPopup.Fulfill sets on the first fulfilled
	/// purchase.
	/// </summary>
	public void makeFirstPurschase(){
		if (PlayerPrefs.GetInt ("FirstIapPurchase") == 1) {
			if (PlayerPrefs.GetInt ("Achievement_23") < 2) {
				PlayerPrefs.SetInt ("Achievement_23", 1);
			}
		}
	}

}
