using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's wallet and progress kept in PlayerPrefs: coins, gems, game XP and its level, the
/// unlocked restaurants, the per-restaurant coin and gem totals and the rewarded video counters.
/// The first use on a fresh install seeds the starting balances and puts every kitchen item at
/// level 1. The instance only exists to run scene-loading coroutines and lives across scenes.
/// </summary>
public class GlobalFunctions : MonoBehaviour
{
    private static GlobalFunctions _instance;
    public static GlobalFunctions instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GlobalFunctions>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("GlobalFunctions");
                    _instance = go.AddComponent<GlobalFunctions>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
        checkFirstLaunch();
    }

    // PlayerPrefs keys
    private const string KEY_FIRST_LAUNCH = "GameInitialized";
    private const string KEY_COINS = "Coins";
    private const string KEY_GEMS = "Gems";
    private const string KEY_XP = "GameXP";
    private const string KEY_UNLOCKED_RESTAURANT = "UnlockedRestaurant";
    private const string KEY_REWARDED_VIDEO = "RewardedVideoCount";
    private const string KEY_REWARDED_VIDEO_TIME = "RewardedVideoTime";
    private const string KEY_DOUBLE_COINS_VIDEO = "DoubleCoinsVideo";

    /// <summary>
    /// XP needed to go from level 1 to level 2; each later level needs XPGrowthModifier times the
    /// XP of the one before.
    /// </summary>
    private const int XPBaseLevel = 100;

    /// <summary>
    /// Rewarded videos allowed in one window, and the window's length in hours.
    /// </summary>
    private const int RewardedVideosPerWindow = 3;
    private const double RewardedVideoWindowHours = 2.0;

    /// <summary>
    /// Every kitchen item that DishesStates and KitchenUpgrades read as "Item" + "Upgrade"; a new
    /// game owns level 1 of each.
    /// </summary>
    private static readonly string[] KitchenItems = {
        "CokeMachine", "Fry", "BurgerDish", "HotdogDish", "BurgerPan", "HotdogPan",
        "CoffeeMachine", "Soup", "PastaDish", "SalmonDish", "PastaPan", "SalmonPan",
        "Tea", "ChineseSoup", "SpringRollsDish", "ChickenWingsDish", "SpringRollsPan", "ChickenWingsPan", "ShrimpsPan",
        "ShakesMachine", "CreamBlender", "RectangleWaffleDish", "RoundWaffleDish", "RectangleWaffleGrillPan", "RoundWaffleGrillPan"
    };

    /// <summary>
    /// Seeds a fresh install once: starting coins and gems, restaurant 1 open and every kitchen
    /// item at level 1 (KitchenUpgrades reads its cost table at level - 1).
    /// </summary>
    private static void checkFirstLaunch()
    {
        if (PlayerPrefs.HasKey(KEY_FIRST_LAUNCH))
        {
            return;
        }
        PlayerPrefs.SetInt(KEY_FIRST_LAUNCH, 1);
        PlayerPrefs.SetInt(KEY_COINS, GameConstant.STARTING_COINS);
        PlayerPrefs.SetInt(KEY_GEMS, GameConstant.STARTING_GEMS);
        PlayerPrefs.SetInt(KEY_XP, 0);
        PlayerPrefs.SetInt(KEY_UNLOCKED_RESTAURANT, 1);
        foreach (string item in KitchenItems)
        {
            if (PlayerPrefs.GetInt(item + "Upgrade") < 1)
            {
                PlayerPrefs.SetInt(item + "Upgrade", 1);
            }
        }
    }

    // Scenes

    public IEnumerator LoadNewScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        yield return null;
    }

    // Coins and gems

    public static int GetCoins()
    {
        checkFirstLaunch();
        return PlayerPrefs.GetInt(KEY_COINS);
    }

    public static int GetGems()
    {
        checkFirstLaunch();
        return PlayerPrefs.GetInt(KEY_GEMS);
    }

    /// <summary>
    /// Adds amount (a negative amount takes away, never below zero).
    /// </summary>
    public static void AddCoins(int amount)
    {
        PlayerPrefs.SetInt(KEY_COINS, Math.Max(0, GetCoins() + amount));
        refreshTopMenu();
    }

    public static void AddGems(int amount)
    {
        PlayerPrefs.SetInt(KEY_GEMS, Math.Max(0, GetGems() + amount));
        refreshTopMenu();
    }

    /// <summary>
    /// Takes amount away, never going below zero.
    /// </summary>
    public static void SubtractCoins(int amount)
    {
        PlayerPrefs.SetInt(KEY_COINS, Math.Max(0, GetCoins() - amount));
        refreshTopMenu();
    }

    public static void SubtractGems(int amount)
    {
        PlayerPrefs.SetInt(KEY_GEMS, Math.Max(0, GetGems() - amount));
        refreshTopMenu();
    }

    /// <summary>
    /// True when the player holds at least amount gems; otherwise opens the gems shop on the
    /// canvas and answers false. Nothing is spent either way.
    /// </summary>
    public static bool checkEnoughGems(int amount)
    {
        if (GetGems() >= amount)
        {
            return true;
        }
        GameObject popup = (GameObject)Instantiate(Resources.Load("Game/GemsIAP"), new Vector3(0, 0, 0), Quaternion.identity);
        popup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        popup.SetActive(true);
        return false;
    }

    /// <summary>
    /// Writes amount with thousands separators, e.g. 40000 as "40,000".
    /// </summary>
    public static string FormatAmount(int amount)
    {
        return amount.ToString("#,0", CultureInfo.InvariantCulture);
    }

    private static void refreshTopMenu()
    {
        if (TopMenuMap.instance != null && TopMenuMap.instance.gameObject.activeInHierarchy)
        {
            TopMenuMap.instance.updateCoinsGemsXp();
        }
    }

    // Totals per restaurant, shown in the pre-play popup and counted by the achievements.

    public static void setTotalCoinsPerRestaurant(int amount)
    {
        string key = "Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalCoins";
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
    }

    public static void setTotalGemsPerRestaurant(int amount)
    {
        string key = "Restaurant" + LevelsSet.getCurrentRestaurant() + "_totalGems";
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
    }

    // XP

    /// <summary>
    /// XP needed to go from level to level + 1.
    /// </summary>
    private static int xpForLevel(int level)
    {
        return (int)Math.Round(XPBaseLevel * Math.Pow(GameConstant.XPGrowthModifier, level - 1));
    }

    /// <summary>
    /// The level reached with totalXp, from 1 to maxXPLevel, and the XP gained inside it.
    /// </summary>
    private static int levelOf(int totalXp, out int xpIntoLevel)
    {
        int level = 1;
        int rest = totalXp;
        while (level < GameConstant.maxXPLevel && rest >= xpForLevel(level))
        {
            rest -= xpForLevel(level);
            level++;
        }
        xpIntoLevel = rest;
        return level;
    }

    /// <summary>
    /// Adds XP; every level gained pays XPCoinsLevelBonus coins and XPGemsLevelBonus gems.
    /// </summary>
    public static void AddGameXP(int amount)
    {
        checkFirstLaunch();
        int rest;
        int levelBefore = levelOf(PlayerPrefs.GetInt(KEY_XP), out rest);
        int total = Math.Max(0, PlayerPrefs.GetInt(KEY_XP) + amount);
        PlayerPrefs.SetInt(KEY_XP, total);
        int levelAfter = levelOf(total, out rest);
        if (levelAfter > levelBefore)
        {
            int gained = levelAfter - levelBefore;
            PlayerPrefs.SetInt(KEY_COINS, GetCoins() + gained * GameConstant.XPCoinsLevelBonus);
            PlayerPrefs.SetInt(KEY_GEMS, GetGems() + gained * GameConstant.XPGemsLevelBonus);
        }
        refreshTopMenu();
    }

    public static int GetGameXpLvl()
    {
        checkFirstLaunch();
        int rest;
        return levelOf(PlayerPrefs.GetInt(KEY_XP), out rest);
    }

    /// <summary>
    /// The XP inside the current level over the XP that level needs, e.g. "40/140"; "MAX" once
    /// maxXPLevel is reached.
    /// </summary>
    public static string GetGameXpText()
    {
        checkFirstLaunch();
        int rest;
        int level = levelOf(PlayerPrefs.GetInt(KEY_XP), out rest);
        if (level >= GameConstant.maxXPLevel)
        {
            return "MAX";
        }
        return rest + "/" + xpForLevel(level);
    }

    // Level types

    /// <summary>
    /// Shows the child of container for GameSetting.levelType and hides the others. A child is
    /// matched by the number in its name ("LevelType2" for type 2); children without a number are
    /// matched by order, the first being type 1.
    /// </summary>
    public static void ShowLevelTypes(GameObject container)
    {
        if (container == null)
        {
            return;
        }
        int index = 0;
        foreach (Transform child in container.transform)
        {
            index++;
            int type = index;
            Match number = Regex.Match(child.name, @"\d+");
            if (number.Success)
            {
                type = int.Parse(number.Value);
            }
            child.gameObject.SetActive(type == GameSetting.levelType);
        }
    }

    // Restaurants

    /// <summary>
    /// The highest restaurant open to the player; restaurant 1 is open from the start.
    /// </summary>
    public static int getUnlockedRestaurant()
    {
        checkFirstLaunch();
        return Math.Max(1, PlayerPrefs.GetInt(KEY_UNLOCKED_RESTAURANT));
    }

    /// <summary>
    /// Opens restaurant (and every one before it); never locks one again, and there are no more
    /// than RestaurantsNumber.
    /// </summary>
    public static void UnlockRestaurant(int restaurant)
    {
        int target = Math.Min(restaurant, GameConstant.RestaurantsNumber);
        if (target > getUnlockedRestaurant())
        {
            PlayerPrefs.SetInt(KEY_UNLOCKED_RESTAURANT, target);
        }
    }

    // Rewarded videos: three per two hours on the map.

    /// <summary>
    /// Hours since the first video of the current window, 0 when no window is open.
    /// </summary>
    public static double checkRewardedVideoHoursPassed()
    {
        string stored = PlayerPrefs.GetString(KEY_REWARDED_VIDEO_TIME);
        long ticks;
        if (string.IsNullOrEmpty(stored) || !long.TryParse(stored, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
        {
            return 0;
        }
        double hours = (DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc)).TotalHours;
        return Math.Max(0, hours);
    }

    /// <summary>
    /// Videos watched in the current window; the count starts again once the window is over.
    /// </summary>
    public static int GetRewardedVideo()
    {
        if (PlayerPrefs.GetInt(KEY_REWARDED_VIDEO) > 0 && checkRewardedVideoHoursPassed() >= RewardedVideoWindowHours)
        {
            PlayerPrefs.SetInt(KEY_REWARDED_VIDEO, 0);
            PlayerPrefs.DeleteKey(KEY_REWARDED_VIDEO_TIME);
        }
        return PlayerPrefs.GetInt(KEY_REWARDED_VIDEO);
    }

    /// <summary>
    /// Counts watched videos; the first one of a window starts its two hours.
    /// </summary>
    public static void AddRewardedVideo(int count)
    {
        if (GetRewardedVideo() == 0)
        {
            PlayerPrefs.SetString(KEY_REWARDED_VIDEO_TIME, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));
        }
        PlayerPrefs.SetInt(KEY_REWARDED_VIDEO, PlayerPrefs.GetInt(KEY_REWARDED_VIDEO) + count);
    }

    /// <summary>
    /// Buy-time videos watched in the current level of the current restaurant (one allowed).
    /// </summary>
    public static int GetCustomerBuyTimeVideo()
    {
        return PlayerPrefs.GetInt(customerBuyTimeVideoKey());
    }

    public static void AddCustomerBuyTimeVideo(int count)
    {
        string key = customerBuyTimeVideoKey();
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + count);
    }

    private static string customerBuyTimeVideoKey()
    {
        return "CustomerBuyTimeVideo_" + LevelsSet.getCurrentRestaurant() + "_" + LevelsSet.getCurrentLevelRestaurant();
    }

    /// <summary>
    /// Counts the double-coins videos watched after a win.
    /// </summary>
    public static void AddDoubleCoinsVideo(int count)
    {
        PlayerPrefs.SetInt(KEY_DOUBLE_COINS_VIDEO, PlayerPrefs.GetInt(KEY_DOUBLE_COINS_VIDEO) + count);
    }
}
