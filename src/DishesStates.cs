/*
 * Sets up a restaurant scene when it starts by unlocking the equipment slots the player has bought
 * and showing the taps and ingredients their level allows. Start asks LevelsSet for the current
 * restaurant and its level, then runs only that restaurant's branch of the switch. Each branch
 * reads saved upgrade counts from PlayerPrefs. For every slot index below a count, it flags the
 * item's UnlockItem as unlocked and hides the locker at the same index; pans are also switched on.
 * Taps, ingredients and some slot groups are handled only once the level reaches a GameConstant
 * threshold. The code only unlocks and reveals; slots beyond a count and objects below a threshold
 * keep the state they were given in the scene.
 */
using UnityEngine;

public class DishesStates : MonoBehaviour
{
    /// <summary>
    /// Set to this component at the top of Start; until then it holds whatever the Inspector
    /// assigned.
    /// </summary>
    public DishesStates instance;



    /// <summary>
    /// Upgradeable things are arrays indexed by slot, so slot i of a dish or pan array belongs with
    /// slot i of its locker array under the next header. Coke and CokeBig are paired by index in
    /// the same way. Single GameObjects are taps and ingredients that are switched on only by
    /// level.
    /// </summary>
    [Header("Restaurant 1 Items")]
    public GameObject[] Coke;
    public GameObject[] CokeBig;

    public GameObject[] BurgerDishes;
    public GameObject[] BurgerPans;

    public GameObject[] HotDogDishes;
    public GameObject[] HotDogPans;

    public GameObject[] Fries;
    public GameObject FriedTap;
    public GameObject Ketchup;
    public GameObject Mustard;
    public GameObject Tomato;
    public GameObject Salad;
    public GameObject Cookie;
    public GameObject HotDogBunTap;
    public GameObject HotDogSausageTap;


    /// <summary>
    /// Locker overlays for slots not yet bought. Start indexes a locker array with the same counter
    /// as its dish or pan array. Each locker array therefore needs at least as many entries as the
    /// upgrade count saved for it.
    /// </summary>
    [Header("Restaurant 1 Lockers")]
    public GameObject[] BurgerDishLockers;
    public GameObject[] BurgerPanLockers;    
    public GameObject[] HotDogDishLockers;
    public GameObject[] HotDogPanLockers;


    /// <summary>
    /// Same slot-indexed layout as restaurant 1. Coffee and SmallSoup have no locker arrays and are
    /// only flagged as unlocked.
    /// </summary>
    [Header("Restaurant 2 Items")]
    public GameObject[] Coffee;

    public GameObject[] PastaDishes;
    public GameObject[] PastaPans;

    public GameObject[] SalmonDishes;
    public GameObject[] SalmonPans;

    public GameObject[] SmallSoup;
    public GameObject SoupTap;

    public GameObject Cheese;
    public GameObject Chilli;
    public GameObject Herbs;
    public GameObject CookieCake;
    public GameObject SalmonMeatTap;
    public GameObject Lemon;
    public GameObject Mayo;


    /// <summary>
    /// Paired by index with PastaDishes, PastaPans, SalmonDishes and SalmonPans.
    /// </summary>
    [Header("Restaurant 2 Lockers")]
    public GameObject[] PastaDishLockers;
    public GameObject[] PastaPanLockers;    
    public GameObject[] SalmonDishLockers;
    public GameObject[] SalmonPanLockers;

    /// <summary>
    /// ShrimpsPans has pans and ShrimpsPanLockers but no dish array. Tea and SmallChineseSoup are
    /// flagged unlocked without any lockers.
    /// </summary>
    [Header("Restaurant 3 Items")]
    public GameObject[] Tea;

    public GameObject[] SpringRollsDishes;
    public GameObject[] SpringRollsPans;

    public GameObject[] ChickenWingsDishes;
    public GameObject[] ChickenWingsPans;

    public GameObject[] ShrimpsPans;

    public GameObject[] SmallChineseSoup;

    public GameObject ChineseSoupTap;
    public GameObject ChineseCookieCake;
    public GameObject ChickenWingsTap;
    public GameObject ShrimpsTap;
    public GameObject Rice;
    public GameObject Broccoli;
    public GameObject SoySauce;
    public GameObject TomatoSauce;
    public GameObject ChineseMayo;


    /// <summary>
    /// Paired by index with the spring roll, chicken wing and shrimp dish and pan arrays above.
    /// </summary>
    [Header("Restaurant 3 Lockers")]
    public GameObject[] SpringRollsDishLockers;
    public GameObject[] SpringRollsPanLockers;
    public GameObject[] ChickenWingsDishLockers;
    public GameObject[] ChickenWingsPanLockers;
    public GameObject[] ShrimpsPanLockers;


    /// <summary>
    /// Cream entries are both flagged as unlocked and switched on, and only after the cream level
    /// threshold is met. Shake entries are only flagged.
    /// </summary>
    [Header("Restaurant 4 Items")]
    public GameObject[] Shake;
    public GameObject[] RectangledWafflesDishes;
    public GameObject[] RectangledWafflesPans;

    public GameObject[] RoundWafflesDishes;
    public GameObject[] RoundWafflesPans;

    public GameObject[] Cream;
    public GameObject RoundWafflesTap;

    public GameObject AustralianCookieCake;
    public GameObject Strawberry;
    public GameObject Raspberry;
    public GameObject Blueberry;
    public GameObject Honey;
    public GameObject TubeCream;

    /// <summary>
    /// Paired by index with the rectangle and round waffle dish and pan arrays.
    /// </summary>
    [Header("Restaurant 4 Lockers")]
    public GameObject[] RectangledWafflesDishLockers;
    public GameObject[] RectangledWafflesPanLockers;    
    public GameObject[] RoundWafflesDishLockers;
    public GameObject[] RoundWafflesPanLockers;



    /// <summary>
    /// Level within the current restaurant. It is compared with GameConstant thresholds using
    /// &gt;=, so an item whose threshold equals this level is already shown.
    /// </summary>
    public int currentLevel;
        

    // Use this for initialization
    void Start()
    {

        instance = this;
        // Read once here, and Start runs once per component, so the unlocks reflect the level at
        // scene load.
        currentLevel = LevelsSet.getCurrentLevelRestaurant() ;

        // Only restaurant numbers 1 to 4 have a case. Any other value leaves every object as
        // placed in the scene, with only instance and currentLevel set.
        switch (LevelsSet.getCurrentRestaurant())
        {
            case 1:

                // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh save every loop
                // below runs zero times. Counts for gated features are read here regardless of
                // level but used only inside their threshold checks.
                int CokeMachineUpgrade = PlayerPrefs.GetInt("CokeMachineUpgrade");

                int FryUpgrade = PlayerPrefs.GetInt("FryUpgrade");          

                int BurgerDishUpgrade = PlayerPrefs.GetInt("BurgerDishUpgrade");
                int HotdogDishUpgrade = PlayerPrefs.GetInt("HotdogDishUpgrade");
                
                int BurgerPanUpgrade = PlayerPrefs.GetInt("BurgerPanUpgrade");
                int HotdogPanUpgrade = PlayerPrefs.GetInt("HotdogPanUpgrade");

                // Coke slots have no locker; the larger CokeBig object for the same slot is
                // switched on instead. Example: a saved count of 2 flags Coke[0] and Coke[1] and
                // shows CokeBig[0] and CokeBig[1].
                for (int i = 0; i < CokeMachineUpgrade; i++)
                {
                    Coke[i].GetComponent<UnlockItem>().Unlocked = true;
                    CokeBig[i].SetActive(true);
                }

                // Dishes are flagged and uncovered by hiding their locker, but their own active
                // state is left as placed in the scene.
                for (int i = 0; i < BurgerDishUpgrade; i++)
                {
                    BurgerDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                    BurgerDishLockers[i].SetActive(false);
                }

                // Pans, unlike dishes, are also switched on. With a saved count of 3, pans 0 to 2
                // are shown and unlocked and lockers 0 to 2 are hidden. A count larger than either
                // array throws IndexOutOfRangeException partway through, leaving earlier slots
                // already changed.
                for (int i = 0; i < BurgerPanUpgrade; i++)
                {
                    BurgerPans[i].SetActive(true);
                    BurgerPans[i].GetComponent<UnlockItem>().Unlocked = true;
                    BurgerPanLockers[i].SetActive(false);
                }

                // The taps and the hot dog slots are gated together. Below the threshold, saved
                // hot dog dish and pan counts are ignored, so their lockers stay visible even when
                // upgrades were bought.
                if (currentLevel >= GameConstant.hotdogUnlockLevel)
                {
                    HotDogBunTap.SetActive(true);
                    HotDogSausageTap.SetActive(true);

                    for (int i = 0; i < HotdogDishUpgrade; i++)
                    {
                        HotDogDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                        HotDogDishLockers[i].SetActive(false);
                    }

                    for (int i = 0; i < HotdogPanUpgrade; i++)
                    {
                        HotDogPans[i].SetActive(true);
                        HotDogPans[i].GetComponent<UnlockItem>().Unlocked = true;
                        HotDogPanLockers[i].SetActive(false);
                    }

                }

                // Fries slots have no lockers. They get only the unlocked flag, and only once the
                // fries tap is shown.
                if (currentLevel >= GameConstant.friesUnlockLevel) //Fried
                {
                    FriedTap.SetActive(true);
                  
                    for (int i = 0; i < FryUpgrade; i++)
                    {
                        Fries[i].GetComponent<UnlockItem>().Unlocked = true;
                    }
                }

                // Each ingredient check is independent of the upgrade counts and of the other
                // checks; it only switches its object on at or above its own threshold.
                if (currentLevel >= GameConstant.tomatoUnlockLevel) //Tomato ingredient
                {
                    Tomato.SetActive(true);
                }

                if (currentLevel >= GameConstant.mustardAndKetchupUnlockLevel) //Ketchup & mustard - ingredients "Sauce" for hotdog and burger.       
                {
                    Ketchup.SetActive(true);
                    Mustard.SetActive(true);
                }

                if (currentLevel >= GameConstant.lettuceUnlockLevel) //Salat. New ingredient added to Burger
                {
                    Salad.SetActive(true);
                }

                if (currentLevel >= GameConstant.cookiesUnlockLevel) //Cookies
                {
                    Cookie.SetActive(true);
                }

                break;

            case 2:

                // Same pattern as restaurant 1. Pasta dish and pan slots are unlocked without a
                // level check; salmon and soup slots are unlocked only after their thresholds.
                int CoffeeMachineUpgrade = PlayerPrefs.GetInt("CoffeeMachineUpgrade");
                int SoupUpgrade = PlayerPrefs.GetInt("SoupUpgrade");

                int PastaDishUpgrade = PlayerPrefs.GetInt("PastaDishUpgrade");
                int SalmonDishUpgrade = PlayerPrefs.GetInt("SalmonDishUpgrade");

                int PastaPanUpgrade = PlayerPrefs.GetInt("PastaPanUpgrade");
                int SalmonPanUpgrade = PlayerPrefs.GetInt("SalmonPanUpgrade");

                // Coffee slots are only flagged as unlocked; nothing is activated or hidden.
                for (int i = 0; i < CoffeeMachineUpgrade; i++)
                {
                    Coffee[i].GetComponent<UnlockItem>().Unlocked = true;
                }

                for (int i = 0; i < PastaDishUpgrade; i++)
                {
                    PastaDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                    PastaDishLockers[i].SetActive(false);
                }

                for (int i = 0; i < PastaPanUpgrade; i++)
                {
                    PastaPans[i].SetActive(true);
                    PastaPans[i].GetComponent<UnlockItem>().Unlocked = true;
                    PastaPanLockers[i].SetActive(false);
                }

                // Like the hot dog block, below this threshold the salmon tap stays off and the
                // saved salmon counts are not applied.
                if (currentLevel >= GameConstant.salmonUnlockLevel)
                {
                    SalmonMeatTap.SetActive(true);

                    for (int i = 0; i < SalmonDishUpgrade; i++)
                    {
                        SalmonDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                        SalmonDishLockers[i].SetActive(false);
                    }

                    for (int i = 0; i < SalmonPanUpgrade; i++)
                    {
                        SalmonPans[i].SetActive(true);
                        SalmonPans[i].GetComponent<UnlockItem>().Unlocked = true;
                        SalmonPanLockers[i].SetActive(false);
                    }
                }

                // Soup slots, like fries, have no lockers and are flagged only when the soup tap
                // is shown.
                if (currentLevel >= GameConstant.soupUnlockLevel)
                {
                    SoupTap.SetActive(true);

                    for (int i = 0; i < SoupUpgrade; i++)
                    {
                        SmallSoup[i].GetComponent<UnlockItem>().Unlocked = true;
                    }
                }


                // Independent ingredient switches, each shown at or above its own threshold.
                if (currentLevel >= GameConstant.cheeseUnlockLevel)
                {
                    Cheese.SetActive(true);
                }

                if (currentLevel >= GameConstant.chilliUnlockLevel)
                {
                    Chilli.SetActive(true);
                }

                if (currentLevel >= GameConstant.herbsUnlockLevel)
                {
                    Herbs.SetActive(true);
                }

                if (currentLevel >= GameConstant.cookieCakeUnlockLevel)
                {
                    CookieCake.SetActive(true);
                }

                if (currentLevel >= GameConstant.lemonUnlockLevel)
                {
                    Lemon.SetActive(true);
                }

                if (currentLevel >= GameConstant.mayoUnlockLevel)
                {
                    Mayo.SetActive(true);
                }


                break;



            case 3:

                // The tea count is stored under the key TeaUpgrade, so whatever saves this upgrade
                // must use that exact key.
                int TeaMachineUpgrade = PlayerPrefs.GetInt("TeaUpgrade");
                int ChineseSoupUpgrade = PlayerPrefs.GetInt("ChineseSoupUpgrade"); 

                int SpringRollsDishUpgrade = PlayerPrefs.GetInt("SpringRollsDishUpgrade");
                int ChickenWingsDishUpgrade = PlayerPrefs.GetInt("ChickenWingsDishUpgrade");                


                int SpringRollsPanUpgrade = PlayerPrefs.GetInt("SpringRollsPanUpgrade");
                int ChickenWingsPanUpgrade = PlayerPrefs.GetInt("ChickenWingsPanUpgrade");
                int ShrimpsPanUpgrade = PlayerPrefs.GetInt("ShrimpsPanUpgrade");



                // Tea slots are only flagged as unlocked, with no locker to hide.
                for (int i = 0; i < TeaMachineUpgrade; i++)
                {
                    Tea[i].GetComponent<UnlockItem>().Unlocked = true;
                }



                for (int i = 0; i < SpringRollsDishUpgrade; i++)
                {
                    SpringRollsDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                    SpringRollsDishLockers[i].SetActive(false);
                }



                // Spring roll pans, like burger and pasta pans, are unlocked without a level
                // check.
                for (int i = 0; i < SpringRollsPanUpgrade; i++)
                {
                    SpringRollsPans[i].SetActive(true);
                    SpringRollsPans[i].GetComponent<UnlockItem>().Unlocked = true;
                    SpringRollsPanLockers[i].SetActive(false);
                }

                // Chicken wing dish and pan slots are applied only with the tap, at or above the
                // threshold.
                if (currentLevel >= GameConstant.chickenWingsUnlockLevel)
                {
                    ChickenWingsTap.SetActive(true);

                    for (int i = 0; i < ChickenWingsDishUpgrade; i++)
                    {
                        ChickenWingsDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                        ChickenWingsDishLockers[i].SetActive(false);
                    }

                    for (int i = 0; i < ChickenWingsPanUpgrade; i++)
                    {
                        ChickenWingsPans[i].SetActive(true);
                        ChickenWingsPans[i].GetComponent<UnlockItem>().Unlocked = true;
                        ChickenWingsPanLockers[i].SetActive(false);
                    }
                }

                // Shrimps have pan slots and pan lockers but no dishes, so only the pan count is
                // applied.
                if (currentLevel >= GameConstant.shrimpsUnlockLevel)
                {
                    ShrimpsTap.SetActive(true);

                    for (int i = 0; i < ShrimpsPanUpgrade; i++)
                    {
                        ShrimpsPans[i].SetActive(true);
                        ShrimpsPans[i].GetComponent<UnlockItem>().Unlocked = true;
                        ShrimpsPanLockers[i].SetActive(false);
                    }
                }

                // Chinese soup slots have no lockers and are flagged only once the tap is shown.
                if (currentLevel >= GameConstant.chineseSoupUnlockLevel)
                {
                    ChineseSoupTap.SetActive(true);

                    for (int i = 0; i < ChineseSoupUpgrade; i++)
                    {                        
                        SmallChineseSoup[i].GetComponent<UnlockItem>().Unlocked = true;
                    }
                }


                // Independent ingredient switches for restaurant 3.
                if (currentLevel >= GameConstant.riceUnlockLevel)
                {
                    Rice.SetActive(true);
                }

                if (currentLevel >= GameConstant.broccoliUnlockLevel)
                {
                    Broccoli.SetActive(true);
                }

                if (currentLevel >= GameConstant.soySauceUnlockLevel)
                {
                    SoySauce.SetActive(true);
                }

                if (currentLevel >= GameConstant.chineseCookieCakeUnlockLevel)
                {
                    ChineseCookieCake.SetActive(true);
                }

                if (currentLevel >= GameConstant.tomatoSauceUnlockLevel)
                {
                    TomatoSauce.SetActive(true);
                }

                if (currentLevel >= GameConstant.chineseMayoUnlockLevel)
                {
                    ChineseMayo.SetActive(true);
                }


                break;


            case 4:

                // Restaurant 4 counts, read under these key names as they stand.
                int ShakesMachineUpgrade = PlayerPrefs.GetInt("ShakesMachineUpgrade");
                int CreamBlenderUpgrade = PlayerPrefs.GetInt("CreamBlenderUpgrade");

                int RectangleWaffleDishUpgrade = PlayerPrefs.GetInt("RectangleWaffleDishUpgrade");
                int RoundWaffleDishUpgrade = PlayerPrefs.GetInt("RoundWaffleDishUpgrade");

                int RectangleWaffleGrillPanUpgrade = PlayerPrefs.GetInt("RectangleWaffleGrillPanUpgrade");
                int RoundWaffleGrillPanUpgrade = PlayerPrefs.GetInt("RoundWaffleGrillPanUpgrade");
                



                // Shake slots are only flagged, like the other drink machines.
                for (int i = 0; i < ShakesMachineUpgrade; i++)
                {
                    Shake[i].GetComponent<UnlockItem>().Unlocked = true;
                }

                // Below this threshold the cream count is ignored, and Cream entries keep their
                // scene state. Example: a count of 1 at or above the threshold flags and shows
                // Cream[0] only.
                if (currentLevel >= GameConstant.creamUnlockLevel)
                {
                    for (int i = 0; i < CreamBlenderUpgrade; i++)
                    {
                        Cream[i].GetComponent<UnlockItem>().Unlocked = true;
                        Cream[i].SetActive(true);
                    }
                }



                // Rectangle waffle dish and pan slots are applied without a level check.
                for (int i = 0; i < RectangleWaffleDishUpgrade; i++)
                {
                    RectangledWafflesDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                    RectangledWafflesDishLockers[i].SetActive(false);
                }



                for (int i = 0; i < RectangleWaffleGrillPanUpgrade; i++)
                {
                    RectangledWafflesPans[i].SetActive(true);
                    RectangledWafflesPans[i].GetComponent<UnlockItem>().Unlocked = true;
                    RectangledWafflesPanLockers[i].SetActive(false);
                }

                // Round waffle slots are applied only together with the round waffle tap.
                if (currentLevel >= GameConstant.roundWaffleUnlockLevel)
                {
                    RoundWafflesTap.SetActive(true);

                    for (int i = 0; i < RoundWaffleDishUpgrade; i++)
                    {
                        RoundWafflesDishes[i].GetComponent<UnlockItem>().Unlocked = true;
                        RoundWafflesDishLockers[i].SetActive(false);
                    }

                    for (int i = 0; i < RoundWaffleGrillPanUpgrade; i++)
                    {
                        RoundWafflesPans[i].SetActive(true);
                        RoundWafflesPans[i].GetComponent<UnlockItem>().Unlocked = true;
                        RoundWafflesPanLockers[i].SetActive(false);
                    }
                }
              

                // Independent topping and cake switches for restaurant 4, each shown at or above
                // its own threshold.
                if (currentLevel >= GameConstant.honeyUnlockLevel)
                {
                    Honey.SetActive(true);
                }

                if (currentLevel >= GameConstant.tubeCreamUnlockLevel)
                {
                    TubeCream.SetActive(true);
                }
                
                if (currentLevel >= GameConstant.raspberryUnlockLevel) 
                {
                    Raspberry.SetActive(true);
                }

                if (currentLevel >= GameConstant.australianCookieCakeUnlockLevel) 
                {
                    AustralianCookieCake.SetActive(true);
                }   
                
                if (currentLevel >= GameConstant.blueberryUnlockLevel) 
                {
                    Blueberry.SetActive(true);
                }

                if (currentLevel >= GameConstant.strawberryUnlockLevel)
                {
                    Strawberry.SetActive(true);
                }
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {


    }

}
