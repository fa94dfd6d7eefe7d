/*
 * Holds the game's fixed tuning data as constants and static fields read by name from elsewhere:
 * store product identifiers with their prices and reward amounts, social and video rewards,
 * starting balances, per-restaurant limits, boost settings, ingredient unlock levels, combo
 * settings and chances, and the achievement and restaurant-unlock tables. Nothing here computes
 * anything. The one coupling is that the per-restaurant arrays must stay as long as
 * RestaurantsNumber.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, yet every member is const or static, so values are reached through
/// the class name and need no instance in the scene.
/// </summary>
public class GameConstant : MonoBehaviour {

	/// <summary>
	/// Contact and external page strings, kept const so they are fixed at compile time.
	/// </summary>
	public const string EMAIL_LINK = "contact@studio.example";
	public const string RATING_LINK = "https://play.google.com/store/apps/details?id=com.cook.cookinggamespro";
	public const string FB_LINK = "https://www.facebook.com/SampleKitchenPage/";
	public const string FB_GAME_SHARE_LINK = "https://www.facebook.com/SampleKitchenPage/";

	// REAL IAP LIST:
	public const string IAP_BEGINNER_PACK = "com.cook.cookinggamespro.beginnerpack";
	/// <summary>
	/// Store product identifiers; each pairs by name with a _PRICE string and one or more _VALUE
	/// amounts below, so renaming one means renaming its partners.
	/// </summary>
	public const string IAP_SOUSCHEF_PACK = "com.cook.cookinggamespro.souschefpack";
	public const string IAP_WEEKEND_PACK = "com.cook.cookinggamespro.weekendpromo";

	public const string IAP_GEMS1 = "com.cook.cookinggamespro.gems1";
	public const string IAP_GEMS2 = "com.cook.cookinggamespro.gems2";
	public const string IAP_GEMS3 = "com.cook.cookinggamespro.gems3";

	public const string IAP_COINS1 = "com.cook.cookinggamespro.coins1";
	public const string IAP_COINS2 = "com.cook.cookinggamespro.coins2";
	public const string IAP_COINS3 = "com.cook.cookinggamespro.coins3";

	public const string IAP_KITCHEN_PACK = "com.cook.cookinggamespro.kitchenpack";
	public const string IAP_RESTAURANT_PACK = "com.cook.cookinggamespro.restaurantpack";
	public const string IAP_MEGACHEF_PACK = "com.cook.cookinggamespro.megachefpack";

	/// <summary>
	/// Prices are static strings rather than const, so unlike the identifiers they can be
	/// reassigned at run time; being text, they carry no currency and are not used for arithmetic
	/// here.
	/// </summary>
	public static string IAP_BEGINNER_PACK_PRICE = "4.99";
	public static string IAP_SOUSCHEF_PACK_PRICE = "9.99";
	public static string IAP_WEEKEND_PACK_PRICE = "2.99";

	public static string IAP_GEMS1_PRICE = "0.99";
	public static string IAP_GEMS2_PRICE = "2.99";
	public static string IAP_GEMS3_PRICE = "4.99";

	public static string IAP_COINS1_PRICE = "0.99";
	public static string IAP_COINS2_PRICE = "2.99";
	public static string IAP_COINS3_PRICE = "4.99";

	public static string IAP_KITCHEN_PACK_PRICE = "14.99";
	public static string IAP_RESTAURANT_PACK_PRICE = "24.99";
	public static string IAP_MEGACHEF_PACK_PRICE = "39.99";

	/// <summary>
	/// Amounts granted per purchase. Only the kitchen and sous chef packs include boosters, 3 each;
	/// the other packs grant only gems and coins.
	/// </summary>
	public const int IAP_GEMS1_VALUE = 50;
	public const int IAP_GEMS2_VALUE = 100;
	public const int IAP_GEMS3_VALUE = 200;

	public const int IAP_COINS1_VALUE = 1000;
	public const int IAP_COINS2_VALUE = 2000;
	public const int IAP_COINS3_VALUE = 3000;

	public const int IAP_KITCHEN_PACK_GEMS_VALUE = 500;
	public const int IAP_KITCHEN_PACK_COINS_VALUE = 10000;
	public const int IAP_KITCHEN_PACK_BOOSTERS_VALUE = 3;

	public const int IAP_RESTAURANT_PACK_GEMS_VALUE = 1000;
	public const int IAP_RESTAURANT_PACK_COINS_VALUE = 20000;

	public const int IAP_MEGACHEF_PACK_GEMS_VALUE = 2500;
	public const int IAP_MEGACHEF_PACK_COINS_VALUE = 40000;

	public const int IAP_BEGINNER_PACK_GEMS_VALUE = 200;
	public const int IAP_BEGINNER_PACK_COINS_VALUE = 4000;

	public const int IAP_SOUSCHEF_PACK_GEMS_VALUE = 450;
	public const int IAP_SOUSCHEF_PACK_COINS_VALUE = 4500;
	public const int IAP_SOUSCHEF_PACK_BOOSTERS_VALUE = 3;

	public const int IAP_WEEKEND_PACK_GEMS_VALUE = 150;
	public const int IAP_WEEKEND_PACK_COINS_VALUE = 1500;

	/// <summary>
	/// Rewards for social actions as coin and gem pairs; coins rise by 100 per step from connect to
	/// invite.
	/// </summary>
	public const int FB_CONNECT_COINS = 100;
	public const int FB_CONNECT_GEMS = 1;

	public const int FB_LIKE_COINS = 200;
	public const int FB_LIKE_GEMS = 2;

	public const int FB_SHARE_COINS = 300;
	public const int FB_SHARE_GEMS = 2;

	public const int FB_INVITE_COINS = 400;
	public const int FB_INVITE_GEMS = 2;

	public const int STARTING_COINS = 4000;
	public const int STARTING_GEMS = 40;

	public const int REWARDED_COINS = 200;
	public const int REWARDED_GEMS = 2;



	/// <summary>
	/// Four names, one per restaurant, in the same order as the per-restaurant arrays below; the
	/// count matches RestaurantsNumber.
	/// </summary>
	public static string[] RESTAURANT_NAME = {
		"STEAK RESTAURANT",
		"DONUT RESTAURANT",
		"FISH RESTAURANT",
		"ICE CREAM RESTAURANT"
	};

	public static string[] LoadingDescriptions = {
		"Upgrade your Kitchen Appliances to cook more Food!",
		"Upgrade your Restaurant Interior to get Bonuses & Faster Cooking time!",
		"Login with Facebook & play with friends & get extra coins!",
		"Watch Videos in the Map Area & get free coins & gems!",
		"Young Chef are you ready for a Cooking Sprint?"
	};

	public const float CUSTOMER_SPEED = 1f;
	public const int BURN_FOOD_VALUE = 2;
	public const int RestaurantsNumber = 4;
	public const int maxXPLevel = 40;
	public const double XPGrowthModifier = 1.4;
	public const int XPCoinsLevelBonus = 300;
	public const int XPGemsLevelBonus = 5;
	public const int maxInteriorUpgradeLevelPerItem = 3;

	/// <summary>
	/// Indexed by restaurant, so each array holds RestaurantsNumber (4) entries; adding a
	/// restaurant means extending all three and RESTAURANT_NAME. The third restaurant allows 14
	/// kitchen upgrades, the fourth only 10.
	/// </summary>
	public static int[] RESTAURANT_MAX_KITCHEN_UPGRADES = { 12, 12, 14, 10 };
	public static int[] RESTAURANT_MAX_INTERIOR_UPGRADES = { 12, 12, 12, 12 };
	public static int[] RESTAURANT_MAX_LEVELS = { 40, 40, 40, 40 };

	public const double dishesBonusPercentage = 0.25; // (1 + 25%).
	public const int customerInvokeTime = 6;

	public const int standardTipBonus = 1;

	/// <summary>
	/// The three boosts follow one pattern across these groups: the level at which each is offered,
	/// its gem price, and how many uses one purchase grants.
	/// </summary>
	public const int noBurnBoostLevelShow = 5;
	public const int profitBoostLevelShow = 6;
	public const int fastCookBoostLevelShow = 7;

	public const int noBurnBoostGemCost = 20;
	public const int profitBoostGemCost = 30;
	public const int fastCookBoostGemCost = 25;

	public const int noBurnBoostValueOnPurchase = 3;
	public const int profitBoostValueOnPurchase = 3;
	public const int fastCookBoostValueOnPurchase = 3;

	public const int profitBoostMultiplier = 2;

	// Ingredients Unlock levels
	public const int hotdogUnlockLevel = 2;
	public const int tomatoUnlockLevel = 4;
	public const int mustardAndKetchupUnlockLevel = 3;
	public const int lettuceUnlockLevel = 4;

	public const int friesUnlockLevel = 2;

	public const int cookiesUnlockLevel = 2;
	public const int salmonUnlockLevel = 2;
	public const int cookieCakeUnlockLevel = 2;
	public const int soupUnlockLevel = 2;
	public const int lemonUnlockLevel = 2;
	public const int cheeseUnlockLevel = 1;
	public const int chilliUnlockLevel = 4;
	public const int mayoUnlockLevel = 3;
	public const int herbsUnlockLevel = 3;

	public const int chickenWingsUnlockLevel = 2;
	public const int chineseCookieCakeUnlockLevel = 2;
	public const int chineseSoupUnlockLevel = 2;
	public const int shrimpsUnlockLevel = 3;
	public const int riceUnlockLevel = 1;
	public const int broccoliUnlockLevel = 5;
	public const int soySauceUnlockLevel = 4;
	public const int tomatoSauceUnlockLevel = 2;
	public const int chineseMayoUnlockLevel = 3;

	public const int australianCookieCakeUnlockLevel = 2;
	public const int roundWaffleUnlockLevel = 2;
	public const int creamUnlockLevel = 3;
	public const int honeyUnlockLevel = 2;
	public const int tubeCreamUnlockLevel = 4;

	public const int raspberryUnlockLevel = 6;
	public const int blueberryUnlockLevel = 5;
	public const int strawberryUnlockLevel = 1;

	/// <summary>
	/// Combo tuning: the time limit is a float while the coin and multiplier caps are ints, and
	/// both multiplier caps are 6.
	/// </summary>
	public const int comboDishesCoins = 2;
	public const float comboMaxTime = 3f;
	public const int comboMaxMultiplier = 6;
	public const int comboMaxMultiplierGold = 6;

	public const int TIME_SMALL_BANNER = 3;

	/// <summary>
	/// Probabilities written as fractions between 0 and 1; each is 0.2, a one-in-five chance if
	/// rolled against a uniform random value.
	/// </summary>
	public const double cookieChance = 0.2;

	public const double winIapChance = 0.2;
	public const double mapIapChance = 0.2;
	public const double mapKitchenIapChance = 0.2;
	public const double mapWeekendIapChance = 0.2;

	public const int customerBuyTimeGems = 15;
	public const int customerBuyTimeRecieve = 30;
	public const int customerBuyTimeCustomers = 2;

	/// <summary>
	/// Twenty-four rows of three ints, read as AchievementList[row, column], so GetLength(0) gives
	/// 24 and GetLength(1) gives 3; blank lines split the rows into groups of four, three, four,
	/// three, three, three and four.
	/// </summary>
	public static int[,] AchievementList = {
		{100,	2, 	10	},
		{200, 	3, 	25	},
		{300, 	4, 	40	},
		{400, 	5, 	55	},

		{300, 	2, 	40	},
		{400, 	3, 	50	},
		{500, 	4, 	60	},

		{300, 	2, 	40	},
		{400, 	3, 	50	},
		{500, 	4, 	60	},
		{1000,	15,	100	},

		{300, 	4, 	60	},
		{400, 	3, 	70	},
		{600, 	2, 	80	},

		{300, 	3, 	50	},
		{400, 	4, 	60	},
		{500, 	5, 	70	},

		{300, 	2, 	40	},
		{500, 	5, 	50	},
		{700, 	10, 90	},

		{300, 	3, 	30	},
		{500, 	5, 	50	},
		{700, 	7, 	70	},
		{1000, 	10, 100	}
	};

	/// <summary>
	/// Three rows of two ints, one fewer than RestaurantsNumber; both columns grow down the rows.
	/// </summary>
	public static int[,] RestaurantUnlockPrice = {
		{5000, 	400},
		{10000, 750},
		{25000,	1200}
	};

	void Start () {
	
	}
	
	void Update () {
	
	}
}
