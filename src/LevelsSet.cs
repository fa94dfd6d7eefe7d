/*
 * Keeps the current restaurant and level in PlayerPrefs and builds per-restaurant keys from them:
 * star counts, completed levels, dish and customer totals, and a seven-value result array per
 * level. The getters return 1 when nothing is stored, because PlayerPrefs yields 0 for missing
 * keys. loadLevelGameplayInfo resets GameSetting's per-run counters and copies the current level's
 * settings from GameLevelsDB, indexing its arrays with the 1-based numbers minus one.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class LevelsSet : MonoBehaviour
{
    public GameObject MapRestaurant;

    public static LevelsSet instance;

    void OnEnable()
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

    public void SetCurrentRestaurant()
    {
        // Takes the first run of digits in the map object's name, so "Restaurant12_b" gives 12; a
        // name with no digits makes int.Parse throw.
        int restaurantNumber = int.Parse(Regex.Match(MapRestaurant.name, @"\d+").Value);
        PlayerPrefs.SetInt("currentRestaurant", restaurantNumber);

    }

    public static int getCurrentRestaurant()
    {
        // 0 means nothing stored, so restaurant numbers are 1-based and a stored 0 cannot be told
        // apart from none.
        if (PlayerPrefs.GetInt("currentRestaurant") == 0)
        {
            return 1;
        }
        else
        {
            return PlayerPrefs.GetInt("currentRestaurant");
        }
    }

    public static void SetCurrentRestaurantLevel(int CurrentLevel)
    {
        PlayerPrefs.SetInt("currentRestaurantLevel", CurrentLevel);

    }

    public static int getCurrentLevelRestaurant()
    {
        // Uses the same rule as the restaurant getter: a missing or zero level reads as level 1.
        if (PlayerPrefs.GetInt("currentRestaurantLevel") == 0)
        {
            return 1;
        }
        else
        {
            return PlayerPrefs.GetInt("currentRestaurantLevel");
        }
    }

    public static int[] getCurrentLevelRestaurantArray()
    {        
        // For restaurant 2, level 4, the key is "Restaurant2_level_4".
        string levelName = "Restaurant" + getCurrentRestaurant() + "_level_" + getCurrentLevelRestaurant();

        int[] LevelArray = PlayerPrefsX.GetIntArray(levelName);
        return LevelArray;
    }

    public static void setCurrentLevelRestaurantArray()
    {
        string levelName = "Restaurant" + getCurrentRestaurant() + "_level_" + getCurrentLevelRestaurant();

        // Layout: index 0 is set to 1, then stars, coins, XP, gems, customers served and dishes
        // served; readers of getCurrentLevelRestaurantArray must use this order.
        int[] LevelArray = new int[7];        
        LevelArray[0] = 1;
        LevelArray[1] = GameSetting.Current_Stars;
        LevelArray[2] = GameSetting.Current_Coins;
        LevelArray[3] = GameSetting.Current_XP;
        LevelArray[4] = GameSetting.Current_Gems;  
        LevelArray[5] = GameSetting.customersServed;
        LevelArray[6] = GameSetting.dishesServed;

        PlayerPrefsX.SetIntArray(levelName, LevelArray);

    }

    /// <summary>
    /// Counts levels finished with NbrStars stars by reading, adding and writing back; the change
    /// parameter defaults to 1, and -1 lowers the count.
    /// </summary>
    public static void setStarsNbrLevels(int NbrStars, int change = 1)
    {
        string StarsName = "Restaurant" + getCurrentRestaurant() + "_Stars_" + NbrStars;
        PlayerPrefs.SetInt(StarsName, getStarsNbrLevels(NbrStars) + change);
    }

    public static int getStarsNbrLevels(int NbrStars)
    {
        string StarsName = "Restaurant" + getCurrentRestaurant() + "_Stars_" + NbrStars;
        return PlayerPrefs.GetInt(StarsName);
    }

    public static void setNbrCompletedLevelsPerRestaurant()
    {
        // Each call adds one to the stored count.
        string LevleCompletedInRestaurant = "Restaurant" + getCurrentRestaurant() + "_NbrLevelsCompleted";
        PlayerPrefs.SetInt(LevleCompletedInRestaurant, getNbrCompletedLevelsPerRestaurant() + 1);

    }

    public static int getNbrCompletedLevelsPerRestaurant()
    {
        string LevleCompletedInRestaurant = "Restaurant" + getCurrentRestaurant() + "_NbrLevelsCompleted";
        return PlayerPrefs.GetInt(LevleCompletedInRestaurant);

    }

    public static void setTotalDishesServed(int totalDishes)
    {
        // Adds to the running total instead of overwriting it.
        string TotalDishes = "Restaurant" + getCurrentRestaurant() + "_totalDishes";
        PlayerPrefs.SetInt(TotalDishes, getTotalDishesServed() + totalDishes);

    }

    public static int getTotalDishesServed()
    {
        string TotalDishes = "Restaurant" + getCurrentRestaurant() + "_totalDishes";
        return PlayerPrefs.GetInt(TotalDishes);

    }

    public static void setTotalCustomersServed(int totalCustomers)
    {
        string TotalCustomers = "Restaurant" + getCurrentRestaurant() + "_totalCustomers";
        PlayerPrefs.SetInt(TotalCustomers, getTotalCustomersServed() + totalCustomers);

    }

    public static int getTotalCustomersServed()
    {
        string TotalCustomers = "Restaurant" + getCurrentRestaurant() + "_totalCustomers";
        return PlayerPrefs.GetInt(TotalCustomers);

    }

    //Load level infotmation in global variables
    public void loadLevelGameplayInfo()
    {
        int RestaurantNumber = getCurrentRestaurant();
        int LevelNumber = getCurrentLevelRestaurant();

        if (RestaurantNumber == 0 && LevelNumber == 0)
        {
            RestaurantNumber++;
            LevelNumber++;
        }

        // Per-run counters are zeroed before loading so the previous level's results do not carry
        // over.
        GameSetting.Current_Coins = 0;
        GameSetting.Current_XP = 0;
        GameSetting.Current_Bonus = 0;
        GameSetting.dishesServed = 0;

        GameSetting.fastCookBoostActive = false;
        GameSetting.profitBoostActive = false;
        GameSetting.burnBoostActive = false;
        GameSetting.customerBuyTimeActivated = false;
        GameSetting.customersServed = 0;
        GameSetting.currentRestaurant = RestaurantNumber;
        // Numbers are 1-based, so restaurant 1, level 1 reads restaurantDB[0].levelDB[0]; a number
        // larger than the stored entries is out of range.
        GameSetting.CUS_NUM = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].customerNbr;
        // The starting customer count is kept separately from CUS_NUM.
        GameSetting.initialCustomerNumber = GameSetting.CUS_NUM;
        // Gems start from the level's value rather than from zero.
        GameSetting.Current_Gems = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].gems;
        GameSetting.TIME_LEVEL = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].levelTime;
        GameSetting.TIME_CUS = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].customerWaitingTime;
        GameSetting.STAR1 = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].star1;
        GameSetting.STAR2 = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].star2;
        GameSetting.STAR3 = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].star3;
        // NUM_FOOD and maxFoodId both receive the level's maxFoodId.
        GameSetting.NUM_FOOD = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].maxFoodId;
        GameSetting.levelType = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].levelType;
        GameSetting.currentLevel = LevelNumber;
        GameSetting.maxFoodId = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].maxFoodId;
        GameSetting.maxDishesPerCustomer = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].maxDishesPerCustomer;
        GameSetting.excludedFood = GameLevelsDB.instance.restaurantDB[RestaurantNumber - 1].levelDB[LevelNumber - 1].ExcludedFood;

        GameSetting.foodBurned = 0;
        GameSetting.customersLeftUnserved = 0;

    }


}
