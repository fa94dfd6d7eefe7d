/*
 * Drives one customer from arrival to exit: each frame Update walks it toward the seat in _target,
 * builds an order once seated, runs a patience timer that swaps the idle animation for an angry
 * one, then walks it off to the right once the order is served or time runs out. Orders come from
 * calculateDishes and getRandomDish, or in tutorials from checkTutorialLevel and getSingleDish;
 * all of them append to the parallel randomDish and randomFoodStage lists and add to
 * dishesTotalCoins. The public getDishPoints and getSmallDishPoints match a served dish against
 * the banner slots, and when every dish is matched completeOrder sets isOrderDone so the next
 * Update pays out with tip, interior and boost bonuses. An optional snack order runs on
 * smallOrderBanner with its own three-second timer, and the customer leaves only after both
 * banners are closed. Start must run before the payout, because it loads the interior bonus data
 * the payout reads.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Parallel to randomFoodStage: each ordered dish appends one entry to both lists, and a
    /// matched dish removes its entries again, so while the order is open they hold the dishes
    /// still owed.
    /// </summary>
    public List<Dish> randomDish = new List<Dish>();
    public List<ItemStage> randomFoodStage = new List<ItemStage>();

    

    public Transform _target;
    public GameObject _OrderBanner;
    public int indexCustomer;
    int bonus;
    private bool isBoy;
    public bool isOrder;
    public bool isOrderDone;
    /// <summary>
    /// Seconds the customer has waited on the main order; it grows only while the game is running
    /// outside a tutorial, is reset to 0 by every matched dish, and ends the order once it reaches
    /// GameSetting.TIME_CUS.
    /// </summary>
    public float _timeLeft;
    float timeCout;
    public Image[] imgFood;
    private Animator animations;
    private bool stateOrder1;
    private bool stateOrder2;
    private bool stateOrder3;
    /// <summary>
    /// Set once the main order has ended, served or timed out; it also stops the walk toward the
    /// seat and, together with hideSmallOrderBanner, starts the walk out.
    /// </summary>
    private bool hideOrderBanner;
    bool setAim=false;
    [SerializeField]
    GameObject[] listMenuOrder;

    [SerializeField]
    Transform MenuOrder;

    public GameObject objInitFood;

    public AudioSource characterSound;
    public AudioClip sound_move;
    public AudioClip sound_hello1;
    public AudioClip sound_hello2;
    public AudioClip sound_hello3;
    public AudioClip sound_eat;
    public AudioClip sound_eatFood;
    public AudioClip sound_drink;
    public AudioClip sound_Happy;
    public AudioClip sound_angry1;
    public AudioClip sound_angry2;
    bool isSound_hello;
    bool isSound_angry;

    public static long curr_customer;
    protected RestaurantManager _manage;
    static int lastRandomNumber;
    /// <summary>
    /// Finds the RestaurantManager on the object tagged "Canvas" on first use and caches it, so the
    /// tag search runs at most once per customer.
    /// </summary>
    protected RestaurantManager Manage
    {
        get
        {
            if (_manage == null)
                _manage = GameObject.FindGameObjectWithTag("Canvas").GetComponent<RestaurantManager>();

            return _manage;
        }
    }



    /// <summary>
    /// dishesTotalCoins sums the levelCoins of every ordered dish and is then topped up with tip,
    /// interior and boost amounts at payout; completedDishesNbr counts matched dishes and dishesNbr
    /// ordered ones, and the order is complete when they are equal.
    /// </summary>
    int dishesTotalCoins, completedDishesNbr, dishesNbr;
    public int AquariumLvl, TVLvl, PlantsLvl;
    /// <summary>
    /// Filled from the TV level and read for the tip amount at payout; dishPriceInfo is filled from
    /// the Aquarium level and read for extra coins.
    /// </summary>
    InteriorUpgradeInfo bonusInfo;
    InteriorUpgradeInfo dishPriceInfo;
    /// <summary>
    /// Guards the one-time leave work in Update (stats, win or lose check, scheduled destroy) so it
    /// runs once, not on every frame of the walk out.
    /// </summary>
    public bool hideOrderBannerActivated;
    /// <summary>
    /// Extra coins granted while GameSetting.profitBoostActive is set: twice the dish coins, worked
    /// out before the tip is added.
    /// </summary>
    public int BoostCoins;

    public GameObject Expressions, Combo;



    public GameObject smallOrderBanner;
    public Dish smallDish;
    public ItemStage smallFoodStage;
    /// <summary>
    /// Coins paid for the snack order, taken from the first level of the cookie-type dish; half of
    /// it, rounded down, is also given as XP.
    /// </summary>
    public int smallOrderCoins;
    /// <summary>
    /// Seconds the snack banner has been shown; the banner closes at 3.
    /// </summary>
    public float timeLeftSmallOrderBanner;

    /// <summary>
    /// Must be true before the customer can leave; it is set at once when no snack order is shown,
    /// or when the snack is served or times out.
    /// </summary>
    bool hideSmallOrderBanner;
    bool customerLeftTable;
    /// <summary>
    /// How many dishes this customer ordered; it also picks which "Food" banner group, with that
    /// many slots, is shown.
    /// </summary>
    int maxDishesPerCustomer;
    bool alreadyTriggeredCustomerLeave;

    void OnEnable()
    {
    }





    void Start()
    {
        // Loads the tip and extra-coin data for the current interior levels; the payout in Update
        // reads both, so this has to run before any order can complete.
        animations = GetComponent<Animator>();
        getCurrentInteriorLevels();

        // The walking sound loops until the hello clip replaces it on arrival and switches looping
        // off.
        characterSound.clip = sound_move;
        characterSound.volume = SettingSoundMusic.volumSound;
        characterSound.loop = true;
        characterSound.Play();
    }

    // Update is called once per frame
    void Update()
    {

        // Pausing the source keeps its position, so the clip resumes where it stopped when play
        // goes on.
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            characterSound.Pause();
        }
        else
        {
            characterSound.UnPause();
        }

        // Walks toward the seat at one unit per second until within 0.096 units; hideOrderBanner
        // stops this walk once the order has ended, so the walk out is not pulled back to the
        // seat.
        if (Vector3.Distance(transform.position, _target.position) > 0.096f && !hideOrderBanner)
        {
            transform.position = Vector3.MoveTowards(transform.position, _target.position, GameConstant.CUSTOMER_SPEED * Time.deltaTime);
        }
        else if (!isOrder)
        {
            // Runs once on arrival: isOrder is set below, so this branch never repeats. Snapping
            // to the exact seat position removes the last small gap left by the distance
            // threshold.
            transform.position = _target.position;
            _target.GetComponent<OrderPlace>().customerInPlace = true;

            // Tutorials take a scripted single dish from checkTutorialLevel; normal play rolls one
            // to several random dishes.
            if (TutorialController.isTutorial)
            {
                ShowSingleOrder();
            }
            else
            {
                ShowOrder();
            }

            animations.Play("Idle");
            isOrder = true;
            _OrderBanner.SetActive(true);
            // The banner's countdown is given the same limit that the patience check below
            // compares _timeLeft against.
            _OrderBanner.GetComponent<CountTimeOrder>()._TimeWait = GameSetting.TIME_CUS;

            if (TutorialController.isTutorial)
            {
                Manage.customerReadyForTutorial = true;
            }


            // Small Order
            if (Random.value < GameConstant.cookieChance && !TutorialController.isTutorial && GameSetting.currentLevel>=2)
            {
                ShowSmallBannerOrder();
                smallOrderBanner.GetComponent<CountTimeOrder>()._TimeWait = GameConstant.TIME_SMALL_BANNER;
            }
            else if (!smallOrderBanner.activeInHierarchy)
            {
                hideSmallOrderBanner = true;
            }
        }

        if (isOrder)
        {
            // The hello clip plays once, and turning looping off stops the walking sound that was
            // looping before.
            if (!isSound_hello)
            {
                characterSound.clip = sound_hello1;
                characterSound.volume = SettingSoundMusic.volumSound;
                characterSound.Play();
                characterSound.loop = false;
                isSound_hello = true;
            }

            if (!hideSmallOrderBanner)
            {
                // The snack timer stops during pause, game over and tutorials; once it reaches 3
                // seconds the banner closes without any payout.
                if (GameSetting._gameState != GameSetting.GameState.isPause && GameSetting._gameState != GameSetting.GameState.isGameover && !TutorialController.isTutorial)
                {
                    timeLeftSmallOrderBanner += Time.deltaTime;
                }
                
                if (timeLeftSmallOrderBanner >= GameConstant.TIME_SMALL_BANNER)
                {
                    smallOrderBanner.SetActive(false);
                    hideSmallOrderBanner = true;
                }
            }

            if (!hideOrderBanner)
            {
                // Time only counts while the game is running and outside tutorials, so a tutorial
                // customer never runs out of patience.
                if (!TutorialController.isTutorial && GameSetting._gameState != GameSetting.GameState.isPause && GameSetting._gameState != GameSetting.GameState.isGameover)
                {
                    _timeLeft += Time.deltaTime;
                }
                   
                // With the bar between a quarter and full the customer idles; the check on the
                // current state keeps Play from restarting the same animation every frame.
                if (_OrderBanner.GetComponent<CountTimeOrder>().imageFillAmount < 1 && _OrderBanner.GetComponent<CountTimeOrder>().imageFillAmount > 0.25f)
                {
                    if (animations.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false)
                    {
                        animations.Play("Idle");
                    }

                }
                // Below a quarter of the bar an unserved customer turns angry, and the angry clip
                // plays only once per customer.
                if (
                    _OrderBanner.GetComponent<CountTimeOrder>().imageFillAmount > 0
                    && _OrderBanner.GetComponent<CountTimeOrder>().imageFillAmount < 0.25f
                    && !isOrderDone)
                {

                    if (animations.GetCurrentAnimatorStateInfo(0).IsName("Angry") == false)
                    {
                        animations.Play("Angry");
                    }

                    if (!isSound_angry)
                    {
                        characterSound.clip = sound_angry1;
                        isSound_angry = true;
                        characterSound.loop = false;
                        characterSound.volume = SettingSoundMusic.volumSound;
                        characterSound.Play();
                    }

                }

                // Ends the main order either way; on a timeout the customer just leaves, and on a
                // served order the payout below runs once, since hideOrderBanner stops this block
                // from running again.
                if (_timeLeft >= GameSetting.TIME_CUS || isOrderDone)
                {
                    _OrderBanner.SetActive(false);
                    hideOrderBanner = true;

                    if (isOrderDone)
                    {
                        // The coin pickup is shown at the seat, and its coinValue is filled with
                        // the final total further down.
                        _target.GetComponent<OrderPlace>().Coins.SetActive(true);

                        if (GameSetting.profitBoostActive)
                        {
                            // Taken before the tip and extra coins are added, so only dish coins
                            // are doubled. Example: dishes worth 10 give BoostCoins 20.
                            BoostCoins = dishesTotalCoins * GameConstant.profitBoostMultiplier;
                        }

                        // The tip is granted only when the banner's state50 flag is false; it is
                        // bonusInfo.tipamount plus one, and it also shows a reaction sprite and
                        // the "+" amount.
                        if (!_OrderBanner.GetComponent<CountTimeOrder>().state50)
                        {
                            // Example: a tipamount of 2 gives a tip of 3, shown as "+3".
                            int tipAmount = bonusInfo.tipamount + GameConstant.standardTipBonus;
                            _target.GetComponent<OrderPlace>().Coins.GetComponent<CoinsEffect>().bonusValue = tipAmount;
                            dishesTotalCoins += tipAmount;
                            Expressions.transform.Find("GoldBonus/Coins").GetComponent<Text>().text = "+" + tipAmount;

                            // Random.Range with int bounds leaves out the upper bound, so this
                            // picks 1, 2 or 3, one per reaction sprite.
                            switch (Random.Range(1, 4))
                            {
                                case 1:
                                    Expressions.transform.Find("Reaction").GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/CharacterExpressions/good");
                                    break;
                                case 2:
                                    Expressions.transform.Find("Reaction").GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/CharacterExpressions/tasty");
                                    break;
                                case 3:
                                    Expressions.transform.Find("Reaction").GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/CharacterExpressions/yummy");
                                    break;
                            }

                            Expressions.SetActive(true);
                        }



                        // Final total in order: dish coins, plus tip, plus interior extra coins,
                        // plus boost. Example: dishes 10, tip 3, extracoins 1, boost on: 10 + 3 +
                        // 1 + 20 = 34; with the boost off it is 14.
                        dishesTotalCoins += dishPriceInfo.extracoins;

                        if (GameSetting.profitBoostActive)
                        {
                            dishesTotalCoins += BoostCoins;
                        }
                            

                        _target.GetComponent<OrderPlace>().Coins.GetComponent<CoinsEffect>().coinValue = dishesTotalCoins;

                        GameSetting.customersServed++;

                        GameSetting.dishesServed += completedDishesNbr;

                        if (TutorialController.isTutorial)
                        {
                            GameSetting.tutorialServeCount++;
                        }
                    }
                    else
                    {
                        // On a timeout the seat is marked empty at once; on a served order only
                        // the coin pickup is shown.
                        _target.GetComponent<OrderPlace>().customerInPlace = false;
                    }

                    _timeLeft = 0;
                    RestaurantManager.num_customer++;
                    // Moving it to the first sibling makes the UI draw it behind the others while
                    // it walks out.
                    transform.SetSiblingIndex(0);
                }
            }

            // The customer leaves only when both banners are closed, so an open snack order keeps
            // it seated even after the main order ends.
            if (hideOrderBanner && hideSmallOrderBanner)
            {
                if (animations.GetCurrentAnimatorStateInfo(0).IsName("Moving") == false)
                {
                    animations.Play("Moving");
                }

                // Walks right at one unit per second on every frame from now until the object is
                // destroyed.
                transform.Translate(Vector3.right * GameConstant.CUSTOMER_SPEED * Time.deltaTime);

                if (!hideOrderBannerActivated)
                {
                    // alreadyTriggeredCustomerLeave keeps the unserved count from being added
                    // twice for one customer.
                    if (!isOrderDone && !alreadyTriggeredCustomerLeave)
                    {
                        GameSetting.customersLeftUnserved++;
                        alreadyTriggeredCustomerLeave = true;
                    }

                    // Clears any snack still open so a late serve cannot match it once the
                    // customer is leaving.
                    smallOrderBanner.SetActive(false);

                    smallDish = null;
                    smallFoodStage = null;

                    if (!customerLeftTable)
                    {
                        Manage.CustomersLeftTableNbr++;
                        customerLeftTable = true;
                    }
                    // Checked after the table count goes up, so the manager sees this customer as
                    // gone.
                    Manage.checkGameWinGameLose();
                    hideOrderBannerActivated = true;
                    // The six-second delay lets the walk out play before the object is removed.
                    Invoke("DestroyCustomer", 6f);
                }
            }
        }

        // Once a win or lose panel is showing, every customer removes itself at once without
        // waiting for the delayed destroy.
        if (RestaurantManager.instance._gameLose.activeInHierarchy || RestaurantManager.instance._gameWin.activeInHierarchy)
        {
            DestroyCustomer();
        }

    }

    void ShowOrder()
    {
        calculateDishes();
    }

    void calculateDishes()
    {
        // With a limit above 1, the count is picked evenly from 1 up to the limit, since the int
        // upper bound is left out. Example: a limit of 3 gives 1, 2 or 3 dishes and shows the
        // "Food3" group for 3.
        maxDishesPerCustomer = GameSetting.maxDishesPerCustomer;

        if (maxDishesPerCustomer > 1)
        {
            maxDishesPerCustomer = Random.Range(1, maxDishesPerCustomer + 1);
        }

        Transform chefOrOrderBanner = _OrderBanner.transform.Find("Food" + maxDishesPerCustomer);

        // Each getRandomDish call appends one stage, so the last entry of randomFoodStage is
        // always the one just rolled; slot "Dish" + i gets its sprite and its ItemStage, which
        // getDishPoints later matches against.
        for (int i = 1; i <= maxDishesPerCustomer; i++)
        {
            // The dish level is rolled from 1 to GameSetting.maxFoodId inclusive, and dishes with
            // fewer levels than that are filtered out inside.
            getRandomDish(Random.Range(1, GameSetting.maxFoodId + 1));
            dishesNbr++;
            chefOrOrderBanner.transform.Find("Dish" + i).gameObject.GetComponent<Image>().sprite = randomFoodStage[randomFoodStage.Count - 1].stageImage;
            chefOrOrderBanner.transform.Find("Dish" + i).gameObject.GetComponent<DishItemStage>().itemStage = randomFoodStage[randomFoodStage.Count - 1];
            chefOrOrderBanner.transform.Find("Dish" + i).gameObject.SetActive(true);
        }

        chefOrOrderBanner.gameObject.SetActive(true);
        _OrderBanner.SetActive(true);
    }

    //Show order of only food in level 1
    void ShowSingleOrder()
    {
        // Needs checkTutorialLevel to have appended at least one stage, since the single slot
        // shows the last entry of randomFoodStage.
        Transform chefOrOrderBanner = _OrderBanner.transform.Find("Food" + 1);
        checkTutorialLevel();
        dishesNbr++;
        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.GetComponent<Image>().sprite = randomFoodStage[randomFoodStage.Count - 1].stageImage;
        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.GetComponent<DishItemStage>().itemStage = randomFoodStage[randomFoodStage.Count - 1];
        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.SetActive(true);

        chefOrOrderBanner.gameObject.SetActive(true);
        _OrderBanner.SetActive(true);
    }

    void ShowSmallBannerOrder()
    {
        Transform chefOrOrderBanner = smallOrderBanner.transform.Find("Food" + 1);

        // Takes the first cookie-type dish of the current restaurant and its first level and first
        // stage; at least one such dish must exist, or smallFoodStage stays null when the slot is
        // filled.
        foreach (Dish dish in FoodStages.instance.Restaurants[GameSetting.currentRestaurant - 1].dish)
        {
            if (dish.foodType.ToString() == "CookieType")
            {
                smallDish = dish;
                smallFoodStage = dish.LevelsNumber[0].FoodStages[0];
                smallOrderCoins = dish.LevelsNumber[0].levelCoins;
                break;
            }
        }

        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.GetComponent<Image>().sprite = smallFoodStage.stageImage;
        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.GetComponent<DishItemStage>().itemStage = smallFoodStage;
        chefOrOrderBanner.transform.Find("Dish" + 1).gameObject.SetActive(true);

        chefOrOrderBanner.gameObject.SetActive(true);
        smallOrderBanner.SetActive(true);
    }


    /// <summary>
    /// Picks a random dish of the current restaurant that has at least dishLevel levels, then a
    /// random stage within that level, and adds the level's coins to dishesTotalCoins.
    /// </summary>
    void getRandomDish(int dishLevel)
    {
        List<Dish> FilteredDishes = new List<Dish>();

        foreach (Dish dish in FoodStages.instance.Restaurants[GameSetting.currentRestaurant - 1].dish)
        {
            // Cookie-type dishes are kept out because they only appear as snack orders; at least
            // one dish has to pass this filter, or indexing the empty list below throws.
            if (dish.LevelsNumber.Length >= dishLevel && dish.foodType.ToString() != "CookieType")
            {
                bool isDishExcluded = false;

                if (GameSetting.excludedFood.Length > 0)
                {
                    foreach (ExcludedFood excludedFood in GameSetting.excludedFood)
                    {
                        // An entry with removeAllLevels drops the dish altogether; entries without
                        // it only limit the level or stage further down.
                        if (dish.DishName == excludedFood.DishName && excludedFood.removeAllLevels == true)
                        {
                            isDishExcluded = true;
                            break;
                        }
                    }
                }

                if (!isDishExcluded)
                {
                    FilteredDishes.Add(dish);
                }
            }
        }

        Dish RandomlyChoosenDish = FilteredDishes[Random.Range(0, FilteredDishes.Count)];
        randomDish.Add(RandomlyChoosenDish);

        // Here isDishExcluded means no stage has been picked yet; it stays true when no exclusion
        // entry limits the stages, and a stage is then picked from the whole level.
        if (GameSetting.excludedFood.Length > 0)
        {
            bool isDishExcluded = true;

            foreach (ExcludedFood excludedFood in GameSetting.excludedFood)
            {
                if (RandomlyChoosenDish.DishName == excludedFood.DishName && excludedFood.maxLevelNumber > 0)
                {
                    // The break makes this loop act as a single if: it lowers dishLevel to
                    // maxLevelNumber when the roll is higher. Example: a roll of 3 with
                    // maxLevelNumber 2 uses level 2, and the coins below come from level 2 as
                    // well.
                    while(excludedFood.maxLevelNumber < dishLevel)
                    {
                        dishLevel = excludedFood.maxLevelNumber;
                        break;
                    }
                }

                if (excludedFood.maxFoodStageNumber > 0 && RandomlyChoosenDish.DishName == excludedFood.DishName)
                {
                    int randomfoodStage;

                    // Stages are taken from index 0 up to maxFoodStageNumber minus one, or from
                    // all stages when the level has fewer. Example: 5 stages with a limit of 3
                    // gives index 0, 1 or 2.
                    if (randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages.Length < excludedFood.maxFoodStageNumber)
                    {
                        randomfoodStage = Random.Range(0, randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages.Length);
                    }
                    else
                    {
                        randomfoodStage = Random.Range(0, excludedFood.maxFoodStageNumber);
                    }

                    randomFoodStage.Add(randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages[randomfoodStage]);
                    isDishExcluded = false;
                    break;
                }
            }

            if (isDishExcluded)
            {
                randomFoodStage.Add(randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages[Random.Range(0, randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages.Length)]);
            }
        }
        else
        {
            randomFoodStage.Add(randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages[Random.Range(0, randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].FoodStages.Length)]);
        }


        // Uses the possibly lowered dishLevel, so the price always matches the level whose stage
        // was picked.
        dishesTotalCoins += randomDish[randomDish.Count - 1].LevelsNumber[dishLevel - 1].levelCoins;
    }

    //Tutorial getSingleDish method
    void getSingleDish(int dishLevel, string dishName, int FoodStageNbr)
    {
        // Tutorial version of getRandomDish: takes the first dish of the current restaurant with
        // the given name and at least dishLevel levels, and the given stage index, with no
        // randomness.
        List<Dish> FilteredDishes = new List<Dish>();

        foreach (Dish dish in FoodStages.instance.Restaurants[GameSetting.currentRestaurant - 1].dish)
        {
            if (dish.LevelsNumber.Length >= dishLevel && dish.DishName == dishName)
            {
                FilteredDishes.Add(dish);
                break;
            }
        }

        randomDish.Add(FilteredDishes[0]);
        // Reads index 0 of randomDish, which is the dish just added only when the list was empty
        // before this call.
        randomFoodStage.Add(randomDish[0].LevelsNumber[dishLevel-1].FoodStages[FoodStageNbr]);
        dishesTotalCoins += randomDish[0].LevelsNumber[dishLevel-1].levelCoins;
    }

    /// <summary>
    /// Matches a served dish against the open main order: the slot's ItemStage must show the same
    /// image as matchingfoodStage, and the slot's sprite must equal the served dish's sprite; a
    /// matched slot's sprite turns into "done_order", so a slot can only match once.
    /// </summary>
    public void getDishPoints(ItemStage matchingfoodStage, Dish matchingdish, GameObject theDish)
    {
        for (int i = 1; i <= 3; i++)
        {
            Transform chefOrOrderBanner = _OrderBanner.transform.Find("Food" + i);

            // Only the group picked in calculateDishes is active, so at most one of "Food1" to
            // "Food3" is searched; the break below leaves only the inner loop, so one call matches
            // at most one slot.
            if (chefOrOrderBanner.gameObject.activeInHierarchy)
            {
                foreach (Transform item in chefOrOrderBanner)
                {
                    if (item.gameObject.GetComponent<DishItemStage>().itemStage.stageImage == matchingfoodStage.stageImage)
                    {
                        if (item.gameObject.GetComponent<Image>().sprite == theDish.gameObject.GetComponent<Image>().sprite)
                        {
                            // Tells the served dish that a customer took it.
                            theDish.GetComponent<TappableDish>().customerFound = true;

                            completedDishesNbr++;

                            // The combo count is shared by all customers through GameSetting; the
                            // sixth dish in a row pays a bonus of 6 coins, while other dishes
                            // restart the 3-second combo timer and add one sixth to the loading
                            // bar.
                            GameSetting.countComboDishesServed++;
                            

                            if (GameSetting.countComboDishesServed == GameConstant.comboMaxMultiplier)
                            {
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("StarParticles").GetComponent<ParticleSystem>().Play();
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("ComboGold").GetComponent<Text>().text = "+" + GameConstant.comboMaxMultiplierGold;
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("ComboGold").gameObject.SetActive(true);
                                AddCoinGameTopbarBonus();
                            }
                            else
                            {
                                GameSetting.countComboTimer = GameConstant.comboMaxTime;
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("timerFull").GetComponent<Image>().fillAmount = 1f;
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("ComboCount").GetComponent<Text>().text = GameSetting.countComboDishesServed + "X";
                                RestaurantManager.instance.ComboTimerContainer.transform.Find("ComboLoadingBar").GetComponent<Image>().fillAmount += 1f / GameConstant.comboMaxMultiplier;
                            }

                            // From the third dish in a row on, each dish shows the combo banner
                            // and adds 2 coins. Example: the sixth dish adds 2 here on top of the
                            // 6 bonus coins.
                            if (GameSetting.countComboDishesServed >= 3)
                            {                  
                                Combo.SetActive(true);
                                Combo.GetComponent<Animator>().Play("combo");
                                Combo.transform.Find("Combo").GetComponent<Text>().text = "X" + GameSetting.countComboDishesServed + " COMBO";
                                GameSetting.Current_Coins += GameConstant.comboDishesCoins;
                            }
                            else
                            {
                                Combo.SetActive(false);
                            }

                            item.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/done_order");
                            LeanTween.scale(item.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                            {
                                // Unity's overloaded null check makes a destroyed slot compare as
                                // null, so the second tween is skipped if the slot was destroyed
                                // during the first.
                                if (item != null)
                                {
                                    LeanTween.scale(item.gameObject, Vector3.zero, 1f).setEase(LeanTweenType.easeInBack);
                                }
                            });

                            // Each matched dish restarts the banner countdown and the patience
                            // timer, so a customer with three dishes gets the full time again
                            // after each one.
                            _OrderBanner.GetComponent<CountTimeOrder>().ResetTime = true;
                            _timeLeft = 0;


                            // Dishes of type "Food" or "CompletedFood" play the eating clip, and
                            // every other type plays the drinking clip.
                            if (matchingdish.foodType.ToString() == "Food" || matchingdish.foodType.ToString() == "CompletedFood")
                            {
                                characterSound.clip = sound_eatFood;
                            }
                            else
                            {
                                characterSound.clip = sound_drink;
                            }

                            characterSound.loop = false;
                            characterSound.volume = SettingSoundMusic.volumSound;
                            characterSound.Play();

                            // The dish flies to the customer in 0.2 s, then is hidden, reset and
                            // moved back at once to its start position.
                            Vector2 dishInitialPos = theDish.transform.position;

                            LeanTween.move(theDish, gameObject.transform.position, 0.2f).setOnComplete(() =>
                            {
                                theDish.SetActive(false);
                                theDish.GetComponent<TappableDish>().ResetDish();
                                LeanTween.move(theDish, dishInitialPos, 0f);
                            });

                            // Setting isOrderDone here does not pay at once; the payout runs in
                            // the next Update.
                            if (completedDishesNbr == dishesNbr)
                            {
                                completeOrder();
                            }

                            // List.Remove takes out the first equal entry, so with duplicate
                            // dishes one copy remains for the next match.
                            randomFoodStage.Remove(matchingfoodStage);
                            randomDish.Remove(matchingdish);

                            break;
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Matches a served dish against the snack slot by ItemStage reference, then pays coins and XP
    /// through DestroyCoins and closes the banner so the customer can leave.
    /// </summary>
    public void getSmallDishPoints(ItemStage matchingfoodStage, Dish matchingdish, GameObject theDish)
    {
        Transform chefOrOrderBanner = smallOrderBanner.transform.Find("Food" + 1);

        if (chefOrOrderBanner.gameObject.activeInHierarchy)
        {
            foreach (Transform item in chefOrOrderBanner)
            {
                if (item.gameObject.GetComponent<DishItemStage>().itemStage == matchingfoodStage)
                {
                    item.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/done_order");
                    LeanTween.scale(item.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {
                        if (item != null)
                        {
                            LeanTween.scale(item.gameObject, Vector3.zero, 1f).setEase(LeanTweenType.easeInBack);
                        }
                    });

                    smallOrderBanner.GetComponent<CountTimeOrder>().ResetTime = false;

                    characterSound.clip = sound_eatFood;

                    characterSound.loop = false;
                    characterSound.volume = SettingSoundMusic.volumSound;
                    characterSound.Play();

                    // A copy of the dish flies to the customer and is destroyed, so the served
                    // dish object itself is neither hidden nor reset here.
                    GameObject CloneTheDish = Instantiate(theDish, new Vector3(theDish.gameObject.transform.position.x, theDish.gameObject.transform.position.y, 0), Quaternion.identity);
                    CloneTheDish.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);

                    LeanTween.move(CloneTheDish, gameObject.transform.position, 0.2f).setOnComplete(() =>
                    {
                        Destroy(CloneTheDish);
                    });

                    // Set before the banner closes, so the next Update no longer counts the snack
                    // timer and can start the walk out.
                    hideSmallOrderBanner = true;
                    DestroyCoins();
                    smallOrderBanner.SetActive(false);

                    smallDish = null;
                    smallFoodStage = null;

                    break;
                }
            }
        }
    }

    public void completeOrder()
    {
        isOrderDone = true;
    }

    void DestroyCustomer()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a restaurant with no saved upgrades asks
    /// for level 0 of each upgrade.
    /// </summary>
    public void getCurrentInteriorLevels()
    {
        AquariumLvl = PlayerPrefs.GetInt("Aquarium_" + GameSetting.currentRestaurant);
        TVLvl = PlayerPrefs.GetInt("TV_" + GameSetting.currentRestaurant);

        bonusInfo = InteriorUpgradeDB.instance.getInteriorUpgrade("TV", TVLvl);
        dishPriceInfo = InteriorUpgradeDB.instance.getInteriorUpgrade("Aquarium", AquariumLvl);
    }

    public void DestroyCoins()
    {
        // Spawns the coin and XP effect prefabs under the manager on the customer's position; each
        // child StarEffect is aimed at the matching icon in the top bar.
        GameObject GoldParticle = Instantiate(Resources.Load("Game/CoinEffect"), new Vector3(smallOrderBanner.transform.position.x, smallOrderBanner.transform.position.y, -100), Quaternion.identity) as GameObject;
        GoldParticle.transform.SetParent(Manage.transform);
        GoldParticle.transform.position = transform.position;
        GoldParticle.transform.localScale = Vector3.one;
        GoldParticle.transform.GetChild(0).GetComponent<StarEffect>()._target = GameTopBar.instance.transform.Find("CoinsContainer/CoinsImg").gameObject;

        GameObject XpParticle = Instantiate(Resources.Load("Game/XpEffect"), new Vector3(smallOrderBanner.transform.position.x, smallOrderBanner.transform.position.y, -100), Quaternion.identity) as GameObject;
        XpParticle.transform.SetParent(Manage.transform);
        XpParticle.transform.position = transform.position;
        XpParticle.transform.localScale = Vector3.one;
        XpParticle.transform.GetChild(0).GetComponent<StarEffect>()._target = GameTopBar.instance.transform.Find("XPContainer/XpImg").gameObject;



        // The coins are added right away with the cash sound, not when the particles arrive.
        SoundManager.instance.Sound_cash();
        AddCoinGameTopbar();


    }

    void AddCoinGameTopbar()
    {
        GameSetting.Current_Coins += smallOrderCoins;

        GameSetting.dishesServed++;

        GameTopBar.instance.updateProgressCoin();

        // Integer division rounds the XP down. Example: a snack worth 5 coins gives 2 XP.
        GameTopBar.instance.updateCurrentXP(smallOrderCoins / 2);
    }

    /// <summary>
    /// Combo bonus for the sixth dish in a row; it adds the same 6 coins shown in the combo text.
    /// </summary>
    void AddCoinGameTopbarBonus()
    {
        GameSetting.Current_Coins += GameConstant.comboMaxMultiplierGold;
        GameTopBar.instance.updateProgressCoin();
    }


    void checkTutorialLevel()
    {
        // Scripted orders are used only until this restaurant and level has a saved tutorial key;
        // after that nothing is appended, and ShowSingleOrder then has no new entry to show.
        if (!PlayerPrefs.HasKey("TutRes" + GameSetting.currentRestaurant + "Level" + GameSetting.currentLevel))
        {

            switch (GameSetting.currentRestaurant)
            {
                case 1:
                    switch (GameSetting.currentLevel)
                    {
                        case 1:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);

                            // The step thresholds pick which dish the tutorial script expects at
                            // this point; once a step is past the last threshold, no dish is
                            // added.
                            if (TutorialController.CurrentStep < 4)
                            {
                                getSingleDish(1, "burgerDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 6)
                            {
                                getSingleDish(1, "ColaDish", 0);
                            }
                            break;

                        case 2:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 12)
                            {
                                getSingleDish(1, "hotdogDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 14)
                            {
                                getSingleDish(1, "FryDish", 0);
                                // Some tutorial levels also open the snack banner; Update then
                                // leaves hideSmallOrderBanner false, so the customer waits until
                                // the snack is served.
                                ShowSmallBannerOrder();
                            }

                            break;
                        case 3:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 16)
                            {
                                getSingleDish(2, "hotdogDish", 0);
                            }
                            break;

                        case 4:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 17)
                            {
                                getSingleDish(2, "burgerDish", 0);
                            }
                            break;
                        case 5:

                            break;

                        case 6:

                            break;

                        case 7:

                            break;

                        case 8:
                            getSingleDish(1, "burgerDish", 0);
                            break;

                        case 9:
                            getSingleDish(1, "hotdogDish", 0);
                            break;

                        case 10:
                            getSingleDish(1, "burgerDish", 0);
                            break;
                    }

                    break;

                case 2:
                    switch (GameSetting.currentLevel)
                    {
                        case 1:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 5)
                            {
                                getSingleDish(2, "pastaDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 7)
                            {
                                getSingleDish(1, "CoffeeDish", 0);
                            }
                            break;

                        case 2:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 10)
                            {
                                getSingleDish(2, "fishDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 14)
                            {
                                getSingleDish(1, "SoupDish", 0);
                                ShowSmallBannerOrder();
                            }
                            break;

                        case 3:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            // The last argument picks a fixed stage of the chosen level. Example:
                            // pasta at level 3, stage index 2.
                            getSingleDish(3, "pastaDish", 2);
                            break;

                        case 4:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(3, "pastaDish", 1);
                            break;
                    }

                    break;

                case 3:
                    switch (GameSetting.currentLevel)
                    {
                        case 1:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 5)
                            {
                                getSingleDish(2, "SpringRollsDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 7)
                            {
                                getSingleDish(1, "ChineseTeaDish", 0);
                            }
                            break;

                        case 2:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 10)
                            {
                                getSingleDish(2, "ChickenWingsDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 14)
                            {
                                getSingleDish(1, "SoupDish", 0);
                                ShowSmallBannerOrder();
                            }
                            break;

                        case 3:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(2, "ShrimpsDish", 0);
                            break;

                        case 4:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(3, "SpringRollsDish", 3);
                            break;

                        case 5:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(4, "SpringRollsDish", 0);
                            break;
                    }
                    break;

                case 4:
                    switch (GameSetting.currentLevel)
                    {
                        case 1:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 5)
                            {
                                getSingleDish(2, "SquaredWafflesDish", 0);
                            }
                            else if (TutorialController.CurrentStep < 7)
                            {
                                getSingleDish(1, "ShakeDish", 0);
                            }
                            break;

                        case 2:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            if (TutorialController.CurrentStep < 10)
                            {
                                getSingleDish(2, "RoundWafflesDish", 0);
                                ShowSmallBannerOrder();
                            }
                            break;

                        case 3:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(3, "SquaredWafflesDish", 0);
                            break;

                        case 4:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(3, "RoundWafflesDish", 0);
                            break;

                        case 5:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            // Stage index 6 needs level 4 of this dish to have at least seven
                            // stages, or the array index throws.
                            getSingleDish(4, "SquaredWafflesDish", 6);
                            break;

                        case 6:
                            Debug.Log("Current Step is: " + TutorialController.CurrentStep);
                            getSingleDish(5, "SquaredWafflesDish", 0);
                            break;
                    }

                    break;
            }
        }

    }
}
