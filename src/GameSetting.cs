/*
 * Holds game-wide values as static fields shared by every script and kept across scene loads for
 * the life of the app. These cover level settings such as customer count, time limit and coin
 * targets for stars, plus the player's running coins, XP and gems. They also cover upgrade and
 * price values, active boosts and the current GameState. Apart from the few fields with
 * initializers, everything starts at the C# default and must be assigned elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Advertisements;
using System.Xml.Serialization;
using Firebase;
using Firebase.Analytics;


public class GameSetting : MonoBehaviour
{
    public static int Square_Pan_Num;
    public static int Round_Pan_Num;
    public static int Dish_Bugger_Num;
    public static int Dish_Hotdog_Num;
    public static float TimeMeat;
    public static float TimeSausage;
    public static float TimeSoda;
    public static float TimeFried;
    public static int XP_COINS;
    public static int CUS_NUM;
    public static int PlayerCoins = 0;
    /// <summary>
    /// Static initializers run once per app session, so the player starts with 0 coins and 3 gems
    /// before anything else assigns these fields.
    /// </summary>
    public static int PlayerGems = 3;
    public static int COINS_LEVEL;
    /// <summary>
    /// Level time limit in seconds. A positive value makes GameTopBar count down once per second; 0
    /// means the level is measured by customers instead.
    /// </summary>
    public static int TIME_LEVEL;
    public static int STAR;
    /// <summary>
    /// Coin targets for one, two and three stars. GameTopBar divides by STAR1, STAR2 minus STAR1,
    /// and STAR3 minus STAR2, so they need to be strictly increasing and above zero.
    /// </summary>
    public static int STAR1;
    public static int STAR2;
    public static int STAR3;
    public static int TIME_CUS;
    public static int TIME_COOK_MEAT;
    public static int TIME_COOK_SAUSAGE;
    public static int TIME_COOK_SODA;
    /// <summary>
    /// Coins earned in the current level; GameTopBar.updateProgressCoin resets a negative total to
    /// 0.
    /// </summary>
    public static int Current_Coins;
    public static int Current_XP;
    public static int Current_Heart;
    public static int Current_Gems;

    
    public static int NUM_FOOD;    
    public static float[] ListTimeCus;
    public static float[] ListTimeCusRandom;
    public static int Num_Levels;
    public static int isFinish;
    public static int FriedUp;
    public static int MachineUp;
    public static int LettuceUp;
    public static int CheeseUp;
    public static int SodaUp;
    public static int CokeUp;
    public static int ChetkupUp;
    public static int TomatoUp;
    public static int SausageUp;
    public static int MeatUp;
    public static int HotdogUp;
    public static int BurgerUp;
    public static bool unlock_aLl_level;
    public static int PriceMeat;
    public static int PriceSausage;
    public static int PriceHotdog;
    public static int PriceBurger;
    public static int PriceTomato;
    public static int PriceLettuce;
    public static int PriceChesse;
    public static int PriceKetchup;
    public static int PriceSoda;
    public static int PricePotato;
    public static int levelType;
    public static int PriceBurrito;
    public static int PriceTaco;
    public static int PriceCheese;
    public static int PriceMeat2;
    public static int PriceGuacaole;
    public static int PriceChilli;
    public static int PriceYorgurt;
    public static int PriceSalad;
    public static int PriceSoda2;
    public static int PriceNacho;
    public static int BurritoUp;
    public static int TacoUp;
    public static int Cheese2Up;
    public static int Meat2Up;
    public static int GuacaoleUp;
    public static int ChilliUp;
    public static int YorgurtUp;
    public static int SaladUp;
    public static int NachoUp;
    public static int MachineNachoUp;
    public static int Soda2Up;
    public static bool isFBLogin;

    public static string IAP_Currency;
    public static bool is_IAP_Screen;

    public static int currentRestaurant;

    /// <summary>
    /// GameTopBar skips its countdown tick while this is isPause or isGameover; isGameWin does not
    /// stop the tick.
    /// </summary>
    public static GameState _gameState;    

    public static int currentLevel;
    public static int maxFoodId;
    public static int maxDishesPerCustomer;
    public static string _deltaXPLevel;
    public static int customersLeftUnserved;
    public static int foodBurned;
    public static int initialCustomerNumber;
    public static int customersServed;
    /// <summary>
    /// Seconds left in a timed level. It is copied from TIME_LEVEL in GameTopBar.Start and
    /// decreased once per tick down to 0.
    /// </summary>
    public static int currentTimeLevel;
    public static int Current_Bonus;
   
    //Check For Boosts
    public static bool burnBoostActive;
    public static bool profitBoostActive;
    public static bool fastCookBoostActive;


    public static int Current_Stars;
    //Calculations Stats
    public static int dishesServed;
    public static int countComboDishesServed;
    /// <summary>
    /// Starts at 0f; unlike most fields here it has an explicit initial value.
    /// </summary>
    public static float countComboTimer = 0f;


    public static bool customerBuyTimeActivated;

    public static int gameLoseType;

    public static int tutorialServeCount;


    /// <summary>
    /// Each of these starts at 7 unless another script reassigns it.
    /// </summary>
    public static int TimeBurger = 7;
    public static int TimeHotdog = 7;
    public static int TimeBurrito = 7;
    public static int TimeTaco = 7;
    public static int TimeMachineNacho = 7;

    /// <summary>
    /// Same element type as LevelDB.ExcludedFood, so a level's exclusion list can be stored here
    /// directly.
    /// </summary>
    public static ExcludedFood[] excludedFood;

    public static List<string> localPriceArray = new List<string>();



    public enum GameState
    {
        isPlaying,
        isPause,
        isGameover,
        isGameWin
    }

    public static void showLocalNotification(string content, float numberMinutes)
    {
    }

    public static void ScheduleNotification(float numberMinutes, string content)
    {        
    }


    public static void RegisterForNotification()
    {
    }

}
