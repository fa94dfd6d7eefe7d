/*
 * Runs one level of the restaurant: it spawns customers toward free order places, adds the
 * plant-upgrade bonus to customer waiting time, drives the combo timer each frame, and decides win
 * or loss. Awake loads level data and opens the mission popup. Start then begins the spawn chain,
 * where InitChar reschedules itself with Invoke until the level's customers are used up or an end
 * popup is showing. Most level state lives in the static GameSetting, and the top bar is refreshed
 * through GameTopBar.instance. checkGameWinGameLose compares earned coins with the STAR1 target,
 * and showGameLosePopup offers the buy-time popup while GameSetting.customerBuyTimeActivated is
 * false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RestaurantManager : MonoBehaviour
{
    public static int num_customer;

    public GameObject[] Square_Pan;
    public GameObject[] Clock_Square;

    public GameObject[] ListDish_Hotdog;
    public GameObject[] Effect_Done_Burger;
    public GameObject[] Round_Pan;
    public GameObject[] Clock_Round;
    public GameObject[] ListDish_Bugger;

    public GameObject[] Fried;


    public GameObject[] Effect_Done_Hotdog;
    public Image[] Sausage;
    public Image[] Hotdog;


    public Image[] Meat;
    public Image[] Bugger;
    public GameObject RecycleBin;
    public GameObject ClockMachine;

    public GameObject Soda;
    public GameObject ClockCoke;
    public GameObject CustomerParent;
    public GameObject Coke1;
    public GameObject Coke2;
    public GameObject Coke3;
    public GameObject[] ClockCokeUp1;
    public GameObject[] ClockCokeUp2;

    public Dictionary<string, int> SetState_Square_Pan;
    public Dictionary<string, int> SetState_ListDish_Hotdog;
    public Dictionary<string, int> Setstate_Machine;

    public Dictionary<string, int> SetState_Round_Pan;
    public Dictionary<string, int> SetState_ListDish_Bugger;
    public Dictionary<string, int> List_Fried;
    public Dictionary<string, int> StateMachine;
    public GameObject[] OrderPlace;

    public Transform[] Spawnpoints;
    public GameObject[] ListFireWork;
    public GameObject[] Customers;
    /// <summary>
    /// Index into Customers for the next spawn; chosen at random in Awake, then advanced
    /// round-robin by InitChar.
    /// </summary>
    protected int randomCustomerNbr;
    public GameObject closed;
    public static RestaurantManager instance;
    public static List<GameObject> _listCus = null;

    public Text _textMissionDone;
    public static bool _isClaim;
    public GameObject _gameWin;
    public GameObject _gameLose;
    public GameObject _CusBuy;
    public GameObject gemPopup;
    public GameObject _gameMission;
    public GameObject _CusBuyTime;
    public bool _StateGame;
    public static int _numberMissionDone;

    public bool _checkInitCus;

    public GameObject popupPause;

    public GameObject PopupStarterPack;
    public static int coutCombo;
    public static float coutTimeCombo;
    public bool showAdsGameoverLoading;
    public GameObject CustomerParentCruise;
    public GameObject CustomerParentIndoor;
    public GameObject CustomerParentOutdoor;
    public GameObject tableCruise;
    public GameObject tableIndoor;
    public GameObject tableOutdoor;
    /// <summary>
    /// Alternates between spawn points 0 and 1; the first call moves it to 1.
    /// </summary>
    int idSpawnpoint;
    /// <summary>
    /// Next order place to try; wraps from 3 back to 0.
    /// </summary>
    public int idOrderPlace;
    /// <summary>
    /// Customers spawned so far in this level.
    /// </summary>
    public int CountCus;

    private int settime;
    public GameObject MissionPopup;

    /// <summary>
    /// While set, InitChar does not spawn and only retries every second; InitChar sets it during
    /// the tutorial.
    /// </summary>
    public static bool firstCusHasMoved;

    /// <summary>
    /// Cleared on every spawn; checkCustomerReadyForTutorial reports it during the tutorial.
    /// </summary>
    public bool customerReadyForTutorial;

    /// <summary>
    /// Compared with GameSetting.CUS_NUM in checkGameWinGameLose; when the two are equal, the level
    /// is over.
    /// </summary>
    public int CustomersLeftTableNbr;
    public GameObject[] Coins;

    public GameObject ComboTimerContainer;
   
    private InteriorUpgradeInfo customerWaitTimeInfo;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Random starting prefab; later spawns step through the array from here.
        randomCustomerNbr = UnityEngine.Random.Range(0, Customers.Length);
        LevelsSet.instance.loadLevelGameplayInfo();
        showMissionPopup();
    }

    void Start()
    {
        firstCusHasMoved = false;
        // Changes GameSetting.TIME_CUS before the first customer is spawned.
        AddWaitingTimeBonus();
        InitChar();
    }
    void Update()
    {
        comboCounter();
    }
    void AddWaitingTimeBonus()
    {
        // Number of plant upgrades for this restaurant; PlayerPrefs returns 0 when the key is
        // missing.
        int plantsCount = PlayerPrefs.GetInt("Plants_" + GameSetting.currentRestaurant);
        customerWaitTimeInfo = InteriorUpgradeDB.instance.getInteriorUpgrade("Plants", plantsCount);

        // Adds to the shared static value rather than resetting it.
        GameSetting.TIME_CUS = GameSetting.TIME_CUS + customerWaitTimeInfo.waitingtime;
    }

    public void InitChar()
    {
        // If the buy-time popup is still showing but the extra time has been bought, it is closed
        // so spawning can go on.
        if (_CusBuyTime.activeInHierarchy)
        {
            if (GameSetting.customerBuyTimeActivated)
            {
                _CusBuyTime.SetActive(false);
            }
        }
        // While any end, mission or buy-time popup is showing, returns without rescheduling, so
        // the spawn chain stops here.
        if (_gameWin.activeInHierarchy || _gameLose.activeInHierarchy || _gameMission.activeInHierarchy || _CusBuyTime.activeInHierarchy)
        {
            return;
        }
        idSpawnpoint++;
        if (idSpawnpoint > 1)
        {
            idSpawnpoint = 0;
        }
        // Sets _checkInitCus if at least one order place is free; otherwise the one-second retry
        // below runs.
        for (int i = 0; i < OrderPlace.Length; i++)
        {
            if (!OrderPlace[i].GetComponent<OrderPlace>().customerInPlace)
            {
                _checkInitCus = true;
                break;
            }
        }
        // MissionPopup compares equal to null once the popup object has been destroyed, so no
        // customer comes while it is open.
        if (_checkInitCus && MissionPopup == null && !RestaurantManager.firstCusHasMoved)
        {
            // In the tutorial the first spawn sets firstCusHasMoved, so later calls take the retry
            // branch for as long as it stays set.
            if (TutorialController.isTutorial)
            {
                firstCusHasMoved = true;
            }
            // Cycles idOrderPlace from its last value through 0 to 3 until it finds a place not
            // marked occupied, then spawns there and leaves the loop.
            while (true)
            {
                    if (!OrderPlace[idOrderPlace].GetComponent<OrderPlace>().customerInPlace)
                    {

                        customerReadyForTutorial = false;
                        GameObject CusNew = Instantiate(Customers[randomCustomerNbr], Spawnpoints[idSpawnpoint].localPosition, Quaternion.identity);
                        CusNew.transform.SetParent(CustomerParent.transform, false);
                        CusNew.transform.localPosition = Spawnpoints[idSpawnpoint].localPosition;
                        // As the first child, the new customer is drawn behind customers already
                        // under the parent.
                        CusNew.transform.SetSiblingIndex(0);
                        CusNew.GetComponent<PlayerController>()._target = OrderPlace[idOrderPlace].transform;
                        // Stored one-based.
                        CusNew.GetComponent<PlayerController>().indexCustomer = randomCustomerNbr + 1;
                        CountCus++;
                        // Count-based level: the chain continues until CUS_NUM customers have
                        // spawned. With CUS_NUM 5, the fourth spawn makes CountCus 4, shows the
                        // closed sign and schedules one more; the fifth makes it 5 and nothing is
                        // scheduled.
                        if (GameSetting.TIME_LEVEL == 0 && CountCus < GameSetting.CUS_NUM)
                        {
                            Invoke("InitChar", GameConstant.customerInvokeTime);
                            if (CountCus == GameSetting.CUS_NUM - 1)
                            {
                                closed.SetActive(true);
                            }
                        }
                        else if (GameSetting.TIME_LEVEL > 0)
                        {
                            // Timed level: the next customer is always scheduled, and the closed
                            // sign appears when the level clock reads 10.
                            Invoke("InitChar", GameConstant.customerInvokeTime);
                            if (GameSetting.currentTimeLevel == 10)
                            {
                                closed.SetActive(true);
                            }
                        }
                        // Marked occupied before the next scheduled call looks for a free place.
                        OrderPlace[idOrderPlace].GetComponent<OrderPlace>().customerInPlace = true;

                        if (GameSetting.TIME_LEVEL == 0)
                        {
                            GameTopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString();
                        }
                        // Customers still to come; checkGameWinGameLose treats 0 as no more
                        // arrivals.
                        GameTopBar.instance.countCustomer = GameSetting.CUS_NUM - CountCus;
                        GameTopBar.instance.updateProcess();
                        _checkInitCus = false;

                        break;
                    }
                    if (idOrderPlace < 3)
                    {
                        idOrderPlace++;
                    }
                    else
                    {
                        idOrderPlace = 0;
                    }

                }
        }
        else
        {
            // No free place, or spawning is blocked: try again in one second.
            Invoke("InitChar", 1);
        }
        // Advances after every call that gets past the early return, including retries.
        randomCustomerNbr++;
        if (randomCustomerNbr >= Customers.Length)
        {
            randomCustomerNbr = 0;
        }
    }

    /// <summary>
    /// Freezes the game and shows the pause popup; timeScale ends at 0 whichever branch runs.
    /// </summary>
    public void PauseGame()
    {
        GameSetting._gameState = GameSetting.GameState.isPause;
        SoundManager.instance.SoundButtonClick();
        settime += 1;
        if (settime == 1)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            settime = 0;
        }
        Time.timeScale = 0;
        popupPause.SetActive(true);
    }
    public void showAds()
    {
        UnityEngine.Advertisements.Advertisement.Show();
    }
    public void showMissionPopup()
    {
        // Loaded from Resources and parented to the Canvas-tagged object without keeping its world
        // position.
        MissionPopup = Instantiate(Resources.Load("Game/MissionPopup"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        MissionPopup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        MissionPopup.SetActive(true);
    }
    /// <summary>
    /// While GameSetting.customerBuyTimeActivated is false, the player is paused and offered the
    /// buy-time popup instead of losing. Once it is set, the loss is final and customers are
    /// removed.
    /// </summary>
    public void showGameLosePopup()
    {
        if (GameSetting.customerBuyTimeActivated)
        {
            GameSetting._gameState = GameSetting.GameState.isGameover;
            _gameLose.SetActive(true);
            destroyCustomers();
        }
        else
        {
            GameSetting._gameState = GameSetting.GameState.isPause;
            _CusBuyTime.SetActive(true);
        }
    }

    public void showGameWinPopup()
    {
        GameSetting._gameState = GameSetting.GameState.isGameWin;
        _gameWin.SetActive(true);
        destroyCustomers();
    }

    /// <summary>
    /// Ends the level in one of four ways, checked in order; the first two return once they decide.
    /// </summary>
    public void checkGameWinGameLose()
    {
        Coins = GameObject.FindGameObjectsWithTag("Coins");
        // All customers have spawned and as many have left the tables as the level has; any
        // remaining coin pickups are cleared before scoring.
        if (GameTopBar.instance.countCustomer == 0 && GameSetting.CUS_NUM - CustomersLeftTableNbr == 0)
        {
            if (Coins.Length > 0)
            {
                foreach(GameObject coin in Coins)
                {
                    if(coin != null)
                    {
                        coin.GetComponent<CoinsEffect>().DestroyCoins();
                    }
                }
            }
            // Winning needs at least STAR1 coins; with STAR1 100 and 90 coins the level is lost
            // with type 1.
            if (GameSetting.STAR1 > GameSetting.Current_Coins)
            {
                GameSetting.gameLoseType = 1;
                showGameLosePopup();
                return;
            }
            else if (GameSetting.STAR1 <= GameSetting.Current_Coins)
            {
                showGameWinPopup();
                return;
            }
        }

        // Timed levels and level type 2 also end when the level clock reaches 0. They are scored
        // the same way but lose with type 2.
        if (GameSetting.TIME_LEVEL > 0 || GameSetting.levelType == 2)
        {
            if (GameSetting.currentTimeLevel  == 0)
            {
                if (Coins.Length > 0)
                {
                    foreach (GameObject coin in Coins)
                    {
                        if (coin != null)
                        {
                            coin.GetComponent<CoinsEffect>().DestroyCoins();
                        }
                    }
                }
                if (GameSetting.STAR1 > GameSetting.Current_Coins)
                {
                    GameSetting.gameLoseType = 2;
                    showGameLosePopup();
                    return;
                }
                else if (GameSetting.STAR1 <= GameSetting.Current_Coins)
                {
                    showGameWinPopup();
                    return;
                }
            }
        }
        // Level types 3 and 4 lose as soon as any food has burned or any customer has left
        // unserved.
        if(GameSetting.levelType == 3 && GameSetting.foodBurned > 0)
        {
            GameSetting.gameLoseType = 3;
            showGameLosePopup();
        }
        if (GameSetting.levelType == 4 && GameSetting.customersLeftUnserved > 0)
        {
           Debug.Log(GameSetting.customersLeftUnserved);
            GameSetting.gameLoseType = 4;
            showGameLosePopup();
        }
    }

    public void destroyCustomers()
    {
        // Customers are found by the Player tag.
        GameObject[] cust = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject customer in cust)
        {
            Destroy(customer);
        }
    }

    /// <summary>
    /// Called every frame from Update.
    /// </summary>
    public void comboCounter()
    {
       
        if (GameSetting.countComboTimer > 0)
        {
            GameSetting.countComboTimer -= Time.deltaTime;
            // Drains the timer bar at 1/comboMaxTime per second, so with a comboMaxTime of 5 it
            // empties in 5 seconds.
            ComboTimerContainer.transform.Find("timerFull").GetComponent<Image>().fillAmount -= ((1f / GameConstant.comboMaxTime) * Time.deltaTime);
            // The combo ends when time runs out or the served count reaches comboMaxMultiplier.
            // The timer is then 0, so the next check also zeroes the dish count.
            if (GameSetting.countComboTimer <= 0  || GameSetting.countComboDishesServed >= GameConstant.comboMaxMultiplier)
            {
                GameSetting.countComboTimer = 0;
                ComboTimerContainer.transform.Find("ComboCount").GetComponent<Text>().text = "0";
                ComboTimerContainer.transform.Find("ComboLoadingBar").GetComponent<Image>().fillAmount = 0;
                ComboTimerContainer.transform.Find("timerFull").GetComponent<Image>().fillAmount = 0;

            }
            if (GameSetting.countComboTimer <= 0)
            {
                GameSetting.countComboDishesServed = 0;
            }
        }
        if (GameSetting.countComboTimer < 0)
        {
            GameSetting.countComboTimer = 0;
        }
        // Clears a leftover count of three or more when no timer is running.
        if (GameSetting.countComboDishesServed >= 3 && GameSetting.countComboTimer <= 0)
        {
            GameSetting.countComboDishesServed = 0;
            GameSetting.countComboTimer = 0;
            ComboTimerContainer.transform.Find("ComboCount").GetComponent<Text>().text = "0";
            ComboTimerContainer.transform.Find("ComboLoadingBar").GetComponent<Image>().fillAmount = 0;
            ComboTimerContainer.transform.Find("timerFull").GetComponent<Image>().fillAmount = 0;
        }
    }

    /// <summary>
    /// Always true outside the tutorial. During it, true only once customerReadyForTutorial has
    /// been set, which each spawn clears.
    /// </summary>
    public bool checkCustomerReadyForTutorial()
    {
        if (TutorialController.isTutorial)
        {
            if (customerReadyForTutorial)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }
}
