/*
 * Builds and runs a kitchen upgrade popup. On start it reads the current restaurant number and
 * loads every stored equipment level from PlayerPrefs. It shows only that restaurant's pair of
 * panels, marks owned levels on the plain objects and writes the next level's coin, gem and XP
 * price into the matching Right rows, then opens one item in the UpgradeArea. Three public methods
 * handle later actions: showRestaurantUpgrade switches the open item, Upgrade buys a level and
 * closeKitchenPopup leaves. Upgrade parses the price back from the row texts, increments the
 * stored level, reruns showRestaurantUpgrades, charges the player and advances the row through
 * hideUpgradeLevel. That order matters: the price texts must be written before Upgrade can parse
 * them, and the refresh reads the level key that Upgrade has just incremented.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One component holds the inspector references for all four restaurants. Nothing here is
/// data-driven: each item has its own pair of object fields, its own level field, its own
/// PlayerPrefs read and its own block in showRestaurantUpgrades. Adding an item therefore means
/// touching all four places and choosing its slot index in the upgrade data.
/// </summary>
public class KitchenUpgrades : MonoBehaviour
{

    /// <summary>
    /// Per-restaurant panels, indexed by CurrentRestaurant - 1, so restaurant 1 uses element 0.
    /// showRestaurantUpgrades turns every element off and then turns exactly one back on.
    /// </summary>
    public GameObject[] RestaurantUpgrades;
    /// <summary>
    /// Paired with RestaurantUpgrades by index. It must have at least as many elements, because the
    /// hiding loop walks both arrays with one counter bounded by RestaurantUpgrades.Length.
    /// </summary>
    public GameObject[] RestaurantUpgradesRight;
    /// <summary>
    /// 1-based restaurant number taken from LevelsSet in Start. It picks the panel index (minus
    /// one), the KitchenUpgradesLevels entry (minus one), the switch case, and the UpgradeArea
    /// child named "Restaurant" plus the number. Only the values 1 to 4 have switch cases here.
    /// </summary>
    public int CurrentRestaurant;
    /// <summary>
    /// Static handle to the running popup. It is assigned in Start rather than Awake, so code that
    /// runs before this component's Start still sees whatever the field held before. Nothing in
    /// this class resets it.
    /// </summary>
    public static KitchenUpgrades instance;

    /// <summary>
    /// Restaurant 1 items, each as a pair. On the plain object, the children level1 to level3 are
    /// switched on to mark owned levels. On the Right object, each of level1 to level3 holds
    /// mainItems (Coins/CoinsText, Gems/GemsText, XpBadge/XpVal, Button) and a FullText. Those
    /// paths must exist, because Transform.Find returns null and the following .gameObject access
    /// then throws.
    /// </summary>
    [Header("Restaurant 1 Upgrades")]
    public GameObject CokeMachineUpgrade;
    public GameObject CokeMachineUpgradeRight;
    public GameObject FryUpgrade;
    public GameObject FryUpgradeRight;
    public GameObject BurgerDishUpgrade;
    public GameObject BurgerDishUpgradeRight;
    public GameObject HotdogDishUpgrade;
    public GameObject HotdogDishUpgradeRight;
    public GameObject BurgerPanUpgrade;
    public GameObject BurgerPanUpgradeRight;
    public GameObject HotdogPanUpgrade;
    public GameObject HotdogPanUpgradeRight;

    /// <summary>
    /// Stored levels for restaurant 1. Each is copied from the PlayerPrefs key named after its
    /// object field, for example CokeMachineUpgradeLvl from "CokeMachineUpgrade". Values typed into
    /// the inspector are overwritten on every call to showRestaurantUpgrades.
    /// </summary>
    [Header("Restaurant 1 Level Upgrades")]
    public int CokeMachineUpgradeLvl;
    public int FryUpgradeLvl;
    public int BurgerDishUpgradeLvl;
    public int HotdogDishUpgradeLvl;
    public int BurgerPanUpgradeLvl;
    public int HotdogPanUpgradeLvl;

    /// <summary>
    /// Restaurant 2 uses the same pair layout as restaurant 1. Its six items read slots 0 to 5 of
    /// restaurant 2's upgrade data, in field order.
    /// </summary>
    [Header("Restaurant 2 Upgrades")]
    public GameObject CoffeeMachineUpgrade;
    public GameObject CoffeeMachineUpgradeRight;
    public GameObject SoupUpgrade;
    public GameObject SoupUpgradeRight;
    public GameObject PastaDishUpgrade;
    public GameObject PastaDishUpgradeRight;
    public GameObject SalmonDishUpgrade;
    public GameObject SalmonDishUpgradeRight;
    public GameObject PastaPanUpgrade;
    public GameObject PastaPanUpgradeRight;
    public GameObject SalmonPanUpgrade;
    public GameObject SalmonPanUpgradeRight;

    /// <summary>
    /// Restaurant 2 levels, loaded from keys that match the object field names, for example
    /// SoupUpgradeLvl from "SoupUpgrade".
    /// </summary>
    [Header("Restaurant 2 Level Upgrades")]
    public int CoffeeMachineUpgradeLvl;
    public int SoupUpgradeLvl;
    public int PastaDishUpgradeLvl;
    public int SalmonDishUpgradeLvl;
    public int PastaPanUpgradeLvl;
    public int SalmonPanUpgradeLvl;

    /// <summary>
    /// Restaurant 3 has seven items. It is the only group that reads slot 6 of its upgrade data
    /// (ShrimpsPanUpgrade), so its data needs one more slot per level than restaurants 1 and 2.
    /// </summary>
    [Header("Restaurant 3 Upgrades")]
    public GameObject TeaUpgrade;
    public GameObject TeaUpgradeRight;
    public GameObject ChineseSoupUpgrade;
    public GameObject ChineseSoupUpgradeRight;
    public GameObject SpringRollsDishUpgrade;
    public GameObject SpringRollsDishUpgradeRight;
    public GameObject ChickenWingsDishUpgrade;
    public GameObject ChickenWingsDishUpgradeRight;
    public GameObject SpringRollsPanUpgrade;
    public GameObject SpringRollsPanUpgradeRight;
    public GameObject ChickenWingsPanUpgrade;
    public GameObject ChickenWingsPanUpgradeRight;
    public GameObject ShrimpsPanUpgrade;
    public GameObject ShrimpsPanUpgradeRight;

    /// <summary>
    /// Seven levels, one per restaurant 3 item, each read from the key equal to the item's object
    /// field name.
    /// </summary>
    [Header("Restaurant 3 Level Upgrades")]
    public int TeaUpgradeLvl;
    public int ChineseSoupUpgradeLvl;
    public int SpringRollsDishUpgradeLvl;
    public int ChickenWingsDishUpgradeLvl;
    public int SpringRollsPanUpgradeLvl;
    public int ChickenWingsPanUpgradeLvl;
    public int ShrimpsPanUpgradeLvl;

    /// <summary>
    /// Restaurant 4 has five items. Its drink machine reads slot 0 and the four waffle items read
    /// slots 2 to 5, so slot 1 of restaurant 4's data is not read anywhere in this class.
    /// </summary>
    [Header("Restaurant 4 Upgrades")]
    public GameObject ShakesMachineUpgrade;
    public GameObject ShakesMachineUpgradeRight;
    public GameObject RectangleWaffleDishUpgrade;
    public GameObject RectangleWaffleDishUpgradeRight;
    public GameObject RoundWaffleDishUpgrade;
    public GameObject RoundWaffleDishUpgradeRight;
    public GameObject RectangleWaffleGrillPanUpgrade;
    public GameObject RectangleWaffleGrillPanUpgradeRight;
    public GameObject RoundWaffleGrillPanUpgrade;
    public GameObject RoundWaffleGrillPanUpgradeRight;


    /// <summary>
    /// Restaurant 4 levels. Like the other groups, they are refreshed from PlayerPrefs each time
    /// showRestaurantUpgrades runs.
    /// </summary>
    [Header("Restaurant 4 Level Upgrades")]
    public int ShakesMachineUpgradeLvl;
    public int RectangleWaffleDishUpgradeLvl;
    public int RoundWaffleDishUpgradeLvl;
    public int RectangleWaffleGrillPanUpgradeLvl;
    public int RoundWaffleGrillPanUpgradeLvl;

    // Start is called before the first frame update
    void Start()
    {
        // Set before the refresh calls below, so the static handle already points at this popup
        // while they run.
        instance = this;
        // Resets this preference to 0 each time the popup starts. The value is not read anywhere
        // in this class.
        PlayerPrefs.SetInt("showKitchenUpgrade", 0);
        // Must come before showRestaurantUpgrades, which indexes both panel arrays and the upgrade
        // data with CurrentRestaurant - 1.
        CurrentRestaurant = LevelsSet.getCurrentRestaurant();
        // Runs before showRestaurantUpgrade so the owned-level markers on the plain objects are
        // already active. showRestaurantUpgrade reads those markers through activeInHierarchy to
        // decide which row to open; with the order swapped, every item would open at row level1.
        showRestaurantUpgrades();

        // Opens the first listed item of the current restaurant. A number outside 1 to 4 matches
        // no case, so no item is opened and the UpgradeArea keeps its prefab state.
        switch (CurrentRestaurant)
        {
            case 1:
                showRestaurantUpgrade(CokeMachineUpgrade);
                break;
            case 2:
                showRestaurantUpgrade(CoffeeMachineUpgrade);
                break;
            case 3:
                showRestaurantUpgrade(TeaUpgrade);
                break;
            case 4:
                showRestaurantUpgrade(ShakesMachineUpgrade);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Closes the kitchen popup and, in normal play, returns to a PrePlay popup.
    /// </summary>
    public void closeKitchenPopup()
    {
        // A PrePlay popup is created only when PrePlayPopup.instance is null and no tutorial is
        // running. This avoids spawning a second one over an existing PrePlay, and keeps the
        // tutorial's own flow untouched.
        if (PrePlayPopup.instance == null && !TutorialController.isTutorial)
        {
            // Loads the prefab at the Resources path Game/PrePlay and spawns it at the origin. The
            // "as GameObject" cast yields null if the loaded asset is not a GameObject.
            var PrePlay = Instantiate(Resources.Load("Game/PrePlay"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Parents the new popup under the object tagged Canvas. Unlike the purchase popups in
            // Upgrade, this SetParent call passes no false argument, so it keeps world position
            // rather than local layout.
            PrePlay.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        }
        // Destroys the whole popup object, this component included. Unity completes the destroy
        // after the current frame's update, and instance is left as it was.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Refreshes both sides of the popup from PlayerPrefs. It is called from Start and again from
    /// Upgrade after a level key has been incremented. It only ever switches level markers on,
    /// never off; that is enough because the only level writer in this class increments.
    /// </summary>
    void showRestaurantUpgrades()
    {
        // PlayerPrefs.GetInt returns 0 for a key that has never been written, so on a fresh save
        // every item reads level 0. All four restaurants are loaded, although only the current
        // restaurant's switch case uses its values.
        CokeMachineUpgradeLvl = PlayerPrefs.GetInt("CokeMachineUpgrade");
        FryUpgradeLvl = PlayerPrefs.GetInt("FryUpgrade");
        BurgerDishUpgradeLvl = PlayerPrefs.GetInt("BurgerDishUpgrade");
        HotdogDishUpgradeLvl = PlayerPrefs.GetInt("HotdogDishUpgrade");
        BurgerPanUpgradeLvl = PlayerPrefs.GetInt("BurgerPanUpgrade");
        HotdogPanUpgradeLvl = PlayerPrefs.GetInt("HotdogPanUpgrade");

        CoffeeMachineUpgradeLvl = PlayerPrefs.GetInt("CoffeeMachineUpgrade");
        SoupUpgradeLvl = PlayerPrefs.GetInt("SoupUpgrade");
        PastaDishUpgradeLvl = PlayerPrefs.GetInt("PastaDishUpgrade");
        SalmonDishUpgradeLvl = PlayerPrefs.GetInt("SalmonDishUpgrade");
        PastaPanUpgradeLvl = PlayerPrefs.GetInt("PastaPanUpgrade");
        SalmonPanUpgradeLvl = PlayerPrefs.GetInt("SalmonPanUpgrade");

        TeaUpgradeLvl = PlayerPrefs.GetInt("TeaUpgrade");
        ChineseSoupUpgradeLvl = PlayerPrefs.GetInt("ChineseSoupUpgrade");
        SpringRollsDishUpgradeLvl = PlayerPrefs.GetInt("SpringRollsDishUpgrade");
        ChickenWingsDishUpgradeLvl = PlayerPrefs.GetInt("ChickenWingsDishUpgrade");
        SpringRollsPanUpgradeLvl = PlayerPrefs.GetInt("SpringRollsPanUpgrade");
        ChickenWingsPanUpgradeLvl = PlayerPrefs.GetInt("ChickenWingsPanUpgrade");
        ShrimpsPanUpgradeLvl = PlayerPrefs.GetInt("ShrimpsPanUpgrade");

        ShakesMachineUpgradeLvl = PlayerPrefs.GetInt("ShakesMachineUpgrade");
        RectangleWaffleDishUpgradeLvl = PlayerPrefs.GetInt("RectangleWaffleDishUpgrade");
        RoundWaffleDishUpgradeLvl = PlayerPrefs.GetInt("RoundWaffleDishUpgrade");
        RectangleWaffleGrillPanUpgradeLvl = PlayerPrefs.GetInt("RectangleWaffleGrillPanUpgrade");
        RoundWaffleGrillPanUpgradeLvl = PlayerPrefs.GetInt("RoundWaffleGrillPanUpgrade");

        // Hides every restaurant's pair of panels first, so a panel left active in the prefab does
        // not stay visible beside the current one.
        for (int i = 0; i < RestaurantUpgrades.Length; i++)
        {
            RestaurantUpgrades[i].SetActive(false);
            // Indexed with the same counter as RestaurantUpgrades. A shorter Right array would run
            // out of bounds inside this loop.
            RestaurantUpgradesRight[i].SetActive(false);
        }
        // Reactivates only the current restaurant's pair. For example, restaurant 3 turns on
        // element 2 of each array.
        RestaurantUpgrades[CurrentRestaurant - 1].SetActive(true);
        RestaurantUpgradesRight[CurrentRestaurant - 1].SetActive(true);

        // Upgrade data for the current restaurant, fetched with a 0-based index (restaurant 1 →
        // 0). Each item block below reads levelDB[level - 1].KitchenDishUpgradeDB[slot], where the
        // slot is the item's fixed position within its restaurant.
        KitchenUpgradeDB KitchenUpgradeDB = KitchenUpgradesLevels.instance.getKitchenUpgrade(CurrentRestaurant - 1);

        // The locals declared in case 1 (KitchenDishUpgradeDB, growthIndex,
        // tempKitchenDishUpgradeDB) are scoped to the whole switch block. That is why cases 2 to 4
        // assign them without declaring them again.
        switch (CurrentRestaurant)
        {
            // Restaurant 1 runs six item blocks in the same order as its fields, using slots 0 to
            // 5.
            case 1:
                // Slot 0 of the entry for the current Coke level: level 1 reads levelDB[0] and
                // level 3 reads levelDB[2]. Because the index is level - 1, the stored level is
                // expected to be at least 1 here. This lookup runs even at the maxed level, so
                // levelDB needs an entry for level 3 as well.
                KitchenDishUpgradeDB KitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[CokeMachineUpgradeLvl - 1].KitchenDishUpgradeDB[0];
                // growthIndex names the Right row that offers the next purchase: level 1 → row
                // level2, level 2 → row level3. Note that the price shown in that row comes from
                // the entry of the level already owned.
                int growthIndex = CokeMachineUpgradeLvl + 1;
                // From level 3 upward, growthIndex would be 4 or more. It is clamped to 3 and the
                // level3 row is switched to its maxed state instead of showing a price. A stored
                // level of 5 behaves exactly like 3.
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    // Hides the coin, gem and XP items and the buy button of row level3, so no
                    // further purchase can start from this item.
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    // FullText replaces the price display on the maxed row. hideUpgradeLevel and
                    // showRestaurantUpgrade rely on the same child names.
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    // Writes the price into the row that will be bought next. With level 1 and an
                    // entry holding 120 coins, 5 gems and 30 XP, row level2 shows 120, 5 and +30.
                    // Upgrade later parses these same texts back into integers, so they must stay
                    // plain numbers.
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.coins;
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.gems;
                    // The leading plus is harmless to Upgrade, because System.Convert.ToInt32
                    // accepts a leading sign and "+30" parses to 30.
                    CokeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + KitchenDishUpgradeDB.xp;
                }

                // Owned levels are marked cumulatively on the plain object, so level 2 turns on
                // both level1 and level2. A level of 0 or below turns nothing on, which
                // showRestaurantUpgrade then reads as level 0.
                if (CokeMachineUpgradeLvl == 1)
                {
                    // Only activates markers. A marker switched on in the prefab for a higher
                    // level would stay on, because nothing here turns markers off.
                    CokeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (CokeMachineUpgradeLvl == 2)
                {
                    CokeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    CokeMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (CokeMachineUpgradeLvl >= 3)
                {
                    // Any level of 3 or more shows all three markers, in line with the clamp
                    // applied to growthIndex above.
                    CokeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    CokeMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    CokeMachineUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Fry uses slot 1 with the same pattern as the Coke block. A Fry level of 3 still
                // reads levelDB[2], but shows no price because growthIndex clamps to 3.
                KitchenDishUpgradeDB tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[FryUpgradeLvl - 1].KitchenDishUpgradeDB[1];
                growthIndex = FryUpgradeLvl + 1;
                // At Fry level 2, growthIndex is 3 and stays unclamped, so row level3 gets a real
                // price and keeps its button.
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    FryUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                // Fry markers follow its own level, independent of the other items, so the plain
                // objects of one restaurant can show different counts.
                if (FryUpgradeLvl == 1)
                {
                    FryUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (FryUpgradeLvl == 2)
                {
                    FryUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    FryUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (FryUpgradeLvl >= 3)
                {
                    FryUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    FryUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    FryUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Burger dish reads slot 2. For example, level 2 reads levelDB[1] and its price
                // lands in row level3 of BurgerDishUpgradeRight.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[BurgerDishUpgradeLvl - 1].KitchenDishUpgradeDB[2];
                growthIndex = BurgerDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    BurgerDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                // Burger dish level 1 lights only level1, which leads showRestaurantUpgrade to
                // open row level2 when this item is selected.
                if (BurgerDishUpgradeLvl == 1)
                {
                    BurgerDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (BurgerDishUpgradeLvl == 2)
                {
                    BurgerDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    BurgerDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (BurgerDishUpgradeLvl >= 3)
                {
                    BurgerDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    BurgerDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    BurgerDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Hotdog dish reads slot 3. Each item is looked up with its own level, so two
                // items in one restaurant can take their prices from different levelDB entries.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[HotdogDishUpgradeLvl - 1].KitchenDishUpgradeDB[3];
                growthIndex = HotdogDishUpgradeLvl + 1;
                // Hotdog dish at level 4 or more is treated like level 3 and shows the maxed row.
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    HotdogDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (HotdogDishUpgradeLvl == 1)
                {
                    HotdogDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (HotdogDishUpgradeLvl == 2)
                {
                    HotdogDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    HotdogDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (HotdogDishUpgradeLvl >= 3)
                {
                    HotdogDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    HotdogDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    HotdogDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Burger pan reads slot 4; the slots in case 1 follow the field order from 0 to 5.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[BurgerPanUpgradeLvl - 1].KitchenDishUpgradeDB[4];
                growthIndex = BurgerPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    BurgerPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                // Burger pan markers are written after its price, but the two steps are
                // independent, so their order within the block does not matter.
                if (BurgerPanUpgradeLvl == 1)
                {
                    BurgerPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (BurgerPanUpgradeLvl == 2)
                {
                    BurgerPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    BurgerPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (BurgerPanUpgradeLvl >= 3)
                {
                    BurgerPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    BurgerPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    BurgerPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Hotdog pan reads slot 5, the last slot used by restaurant 1.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[HotdogPanUpgradeLvl - 1].KitchenDishUpgradeDB[5];
                growthIndex = HotdogPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    HotdogPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (HotdogPanUpgradeLvl == 1)
                {
                    HotdogPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (HotdogPanUpgradeLvl == 2)
                {
                    HotdogPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    HotdogPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (HotdogPanUpgradeLvl >= 3)
                {
                    HotdogPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    HotdogPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    HotdogPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }
                break;
            // Restaurant 2 repeats the restaurant 1 pattern with slots 0 to 5. The first item's
            // entry goes into KitchenDishUpgradeDB and the rest into tempKitchenDishUpgradeDB.
            case 2:
                // Coffee machine, slot 0. A coffee level of 2 reads levelDB[1] and fills row
                // level3 of CoffeeMachineUpgradeRight.
                KitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[CoffeeMachineUpgradeLvl - 1].KitchenDishUpgradeDB[0];
                growthIndex = CoffeeMachineUpgradeLvl + 1;
                // Same maxing rule as the other items: a coffee level of 3 or more shows FullText
                // on row level3.
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.coins;
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.gems;
                    CoffeeMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + KitchenDishUpgradeDB.xp;
                }

                // Coffee markers on the plain object; showRestaurantUpgrade reads them when Start
                // opens this item for restaurant 2.
                if (CoffeeMachineUpgradeLvl == 1)
                {
                    CoffeeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (CoffeeMachineUpgradeLvl == 2)
                {
                    CoffeeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    CoffeeMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (CoffeeMachineUpgradeLvl >= 3)
                {
                    CoffeeMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    CoffeeMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    CoffeeMachineUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Soup reads slot 1. A soup level of 1 reads levelDB[0], and row level2 shows that
                // entry's coins, gems and XP.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[SoupUpgradeLvl - 1].KitchenDishUpgradeDB[1];
                growthIndex = SoupUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    SoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                // Soup markers are cumulative, so a soup level of 3 leaves level1 to level3 all
                // active.
                if (SoupUpgradeLvl == 1)
                {
                    SoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (SoupUpgradeLvl == 2)
                {
                    SoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SoupUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (SoupUpgradeLvl >= 3)
                {
                    SoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SoupUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    SoupUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Pasta dish reads slot 2; its price goes into PastaDishUpgradeRight, never into
                // another item's row.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[PastaDishUpgradeLvl - 1].KitchenDishUpgradeDB[2];
                growthIndex = PastaDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    PastaDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (PastaDishUpgradeLvl == 1)
                {
                    PastaDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (PastaDishUpgradeLvl == 2)
                {
                    PastaDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    PastaDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (PastaDishUpgradeLvl >= 3)
                {
                    PastaDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    PastaDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    PastaDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Salmon dish reads slot 3. At level 3, growthIndex goes from 4 to 3 and the row
                // turns to FullText.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[SalmonDishUpgradeLvl - 1].KitchenDishUpgradeDB[3];
                growthIndex = SalmonDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    SalmonDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (SalmonDishUpgradeLvl == 1)
                {
                    SalmonDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (SalmonDishUpgradeLvl == 2)
                {
                    SalmonDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SalmonDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (SalmonDishUpgradeLvl >= 3)
                {
                    SalmonDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SalmonDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    SalmonDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Pasta pan reads slot 4, one slot per item in field order.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[PastaPanUpgradeLvl - 1].KitchenDishUpgradeDB[4];
                growthIndex = PastaPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    PastaPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }

                // Pasta pan markers; level 0 leaves all three off, and the pan then opens at row
                // level1.
                if (PastaPanUpgradeLvl == 1)
                {
                    PastaPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (PastaPanUpgradeLvl == 2)
                {
                    PastaPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    PastaPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (PastaPanUpgradeLvl >= 3)
                {
                    PastaPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    PastaPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    PastaPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Salmon pan reads slot 5, the last slot restaurant 2 uses.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[SalmonPanUpgradeLvl - 1].KitchenDishUpgradeDB[5];
                growthIndex = SalmonPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    SalmonPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (SalmonPanUpgradeLvl == 1)
                {
                    SalmonPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (SalmonPanUpgradeLvl == 2)
                {
                    SalmonPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SalmonPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (SalmonPanUpgradeLvl >= 3)
                {
                    SalmonPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SalmonPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    SalmonPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }
                break;
            // Restaurant 3 has seven items using slots 0 to 6. Its upgrade data must therefore
            // hold at least seven slot entries per level.
            case 3:
                // Tea, slot 0. This is the item Start opens for restaurant 3.
                KitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[TeaUpgradeLvl - 1].KitchenDishUpgradeDB[0];
                growthIndex = TeaUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.coins;
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.gems;
                    TeaUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + KitchenDishUpgradeDB.xp;
                }

                // Tea markers; with a tea level of 2, selecting tea opens row level3.
                if (TeaUpgradeLvl == 1)
                {
                    TeaUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (TeaUpgradeLvl == 2)
                {
                    TeaUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    TeaUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (TeaUpgradeLvl >= 3)
                {
                    TeaUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    TeaUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    TeaUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Chinese soup reads slot 1.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[ChineseSoupUpgradeLvl - 1].KitchenDishUpgradeDB[1];
                growthIndex = ChineseSoupUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    ChineseSoupUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (ChineseSoupUpgradeLvl == 1)
                {
                    ChineseSoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (ChineseSoupUpgradeLvl == 2)
                {
                    ChineseSoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChineseSoupUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (ChineseSoupUpgradeLvl >= 3)
                {
                    ChineseSoupUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChineseSoupUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    ChineseSoupUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Spring rolls dish reads slot 2, with the same level - 1 entry rule as every
                // item.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[SpringRollsDishUpgradeLvl - 1].KitchenDishUpgradeDB[2];
                growthIndex = SpringRollsDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    SpringRollsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (SpringRollsDishUpgradeLvl == 1)
                {
                    SpringRollsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (SpringRollsDishUpgradeLvl == 2)
                {
                    SpringRollsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SpringRollsDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (SpringRollsDishUpgradeLvl >= 3)
                {
                    SpringRollsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SpringRollsDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    SpringRollsDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Chicken wings dish reads slot 3. A level of 1 takes levelDB[0] and shows it in
                // row level2.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[ChickenWingsDishUpgradeLvl - 1].KitchenDishUpgradeDB[3];
                growthIndex = ChickenWingsDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    ChickenWingsDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (ChickenWingsDishUpgradeLvl == 1)
                {
                    ChickenWingsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (ChickenWingsDishUpgradeLvl == 2)
                {
                    ChickenWingsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChickenWingsDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (ChickenWingsDishUpgradeLvl >= 3)
                {
                    ChickenWingsDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChickenWingsDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    ChickenWingsDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Spring rolls pan reads slot 4.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[SpringRollsPanUpgradeLvl - 1].KitchenDishUpgradeDB[4];
                growthIndex = SpringRollsPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    SpringRollsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (SpringRollsPanUpgradeLvl == 1)
                {
                    SpringRollsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (SpringRollsPanUpgradeLvl == 2)
                {
                    SpringRollsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SpringRollsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (SpringRollsPanUpgradeLvl >= 3)
                {
                    SpringRollsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    SpringRollsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    SpringRollsPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Chicken wings pan reads slot 5.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[ChickenWingsPanUpgradeLvl - 1].KitchenDishUpgradeDB[5];
                growthIndex = ChickenWingsPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    ChickenWingsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (ChickenWingsPanUpgradeLvl == 1)
                {
                    ChickenWingsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (ChickenWingsPanUpgradeLvl == 2)
                {
                    ChickenWingsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChickenWingsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (ChickenWingsPanUpgradeLvl >= 3)
                {
                    ChickenWingsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ChickenWingsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    ChickenWingsPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Shrimps pan reads slot 6, the only slot-6 lookup in this class.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[ShrimpsPanUpgradeLvl - 1].KitchenDishUpgradeDB[6];
                growthIndex = ShrimpsPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    ShrimpsPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                // Shrimps pan markers; a level of 3 or more lights all three.
                if (ShrimpsPanUpgradeLvl == 1)
                {
                    ShrimpsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (ShrimpsPanUpgradeLvl == 2)
                {
                    ShrimpsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ShrimpsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (ShrimpsPanUpgradeLvl >= 3)
                {
                    ShrimpsPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ShrimpsPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    ShrimpsPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }
                break;
            // Restaurant 4 reads slot 0 for the shakes machine and then slots 2 to 5 for the four
            // waffle items. Slot 1 is skipped for this restaurant.
            case 4:
                // Shakes machine, slot 0. This is the item Start opens for restaurant 4.
                KitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[ShakesMachineUpgradeLvl - 1].KitchenDishUpgradeDB[0];
                growthIndex = ShakesMachineUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.coins;
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + KitchenDishUpgradeDB.gems;
                    ShakesMachineUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + KitchenDishUpgradeDB.xp;
                }

                // Shakes markers; with level 1, the UpgradeArea opens row level2 for this item.
                if (ShakesMachineUpgradeLvl == 1)
                {
                    ShakesMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (ShakesMachineUpgradeLvl == 2)
                {
                    ShakesMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ShakesMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (ShakesMachineUpgradeLvl >= 3)
                {
                    ShakesMachineUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    ShakesMachineUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    ShakesMachineUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Rectangle waffle dish reads slot 2, not slot 1.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[RectangleWaffleDishUpgradeLvl - 1].KitchenDishUpgradeDB[2];
                growthIndex = RectangleWaffleDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    RectangleWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (RectangleWaffleDishUpgradeLvl == 1)
                {
                    RectangleWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (RectangleWaffleDishUpgradeLvl == 2)
                {
                    RectangleWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RectangleWaffleDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (RectangleWaffleDishUpgradeLvl >= 3)
                {
                    RectangleWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RectangleWaffleDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    RectangleWaffleDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Round waffle dish reads slot 3. For example, a level of 2 reads levelDB[1] and
                // fills row level3.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[RoundWaffleDishUpgradeLvl - 1].KitchenDishUpgradeDB[3];
                growthIndex = RoundWaffleDishUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    RoundWaffleDishUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }
                if (RoundWaffleDishUpgradeLvl == 1)
                {
                    RoundWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (RoundWaffleDishUpgradeLvl == 2)
                {
                    RoundWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RoundWaffleDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (RoundWaffleDishUpgradeLvl >= 3)
                {
                    RoundWaffleDishUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RoundWaffleDishUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    RoundWaffleDishUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Rectangle waffle grill pan reads slot 4.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[RectangleWaffleGrillPanUpgradeLvl - 1].KitchenDishUpgradeDB[4];
                growthIndex = RectangleWaffleGrillPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    RectangleWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }

                if (RectangleWaffleGrillPanUpgradeLvl == 1)
                {
                    RectangleWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (RectangleWaffleGrillPanUpgradeLvl == 2)
                {
                    RectangleWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RectangleWaffleGrillPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (RectangleWaffleGrillPanUpgradeLvl >= 3)
                {
                    RectangleWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RectangleWaffleGrillPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    RectangleWaffleGrillPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }

                // Round waffle grill pan reads slot 5, the last slot restaurant 4 uses.
                tempKitchenDishUpgradeDB = KitchenUpgradeDB.levelDB[RoundWaffleGrillPanUpgradeLvl - 1].KitchenDishUpgradeDB[5];
                growthIndex = RoundWaffleGrillPanUpgradeLvl + 1;
                if (growthIndex > 3)
                {
                    growthIndex = 3;
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins").gameObject.SetActive(false);
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems").gameObject.SetActive(false);
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge").gameObject.SetActive(false);
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Button").gameObject.SetActive(false);
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/FullText").gameObject.SetActive(true);
                }
                else
                {
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Coins/CoinsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.coins;
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/Gems/GemsText").GetComponent<Text>().text = "" + tempKitchenDishUpgradeDB.gems;
                    RoundWaffleGrillPanUpgradeRight.transform.Find("level" + growthIndex + "/mainItems/XpBadge/XpVal").GetComponent<Text>().text = "+" + tempKitchenDishUpgradeDB.xp;
                }

                if (RoundWaffleGrillPanUpgradeLvl == 1)
                {
                    RoundWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                }
                else if (RoundWaffleGrillPanUpgradeLvl == 2)
                {
                    RoundWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RoundWaffleGrillPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                }
                else if (RoundWaffleGrillPanUpgradeLvl >= 3)
                {
                    RoundWaffleGrillPanUpgrade.transform.Find("level1").gameObject.SetActive(true);
                    RoundWaffleGrillPanUpgrade.transform.Find("level2").gameObject.SetActive(true);
                    RoundWaffleGrillPanUpgrade.transform.Find("level3").gameObject.SetActive(true);
                }
                break;

        }
    }
    /// <summary>
    /// Opens one item in the UpgradeArea for the current restaurant, showing the row for its next
    /// level. The argument is the plain object. Its name must match a child of
    /// BG/UpgradeArea/Restaurant&lt;N&gt; under this popup, and its level1 to level3 children tell
    /// which levels are owned.
    /// </summary>
    public void showRestaurantUpgrade(GameObject UpgradeGameobject)
    {
        //hide all others
        foreach (Transform child in this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant))
        {
            // Deactivates every item under this restaurant's UpgradeArea first, so only the chosen
            // item remains visible.
            child.gameObject.SetActive(false);
        }

        //show only this one
        this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name).gameObject.SetActive(true);

        // activeInHierarchy is false whenever an ancestor is inactive. The markers therefore count
        // only while the plain object's panel is active; otherwise the level-0 branch runs.
        // Checking level3 first lets the highest owned level win: with level1 and level2 active,
        // row level3 opens.
        if (UpgradeGameobject.transform.Find("level3").gameObject.activeInHierarchy)
        {
            // At level 3 the final row is shown with its buy button hidden. The hidden prices and
            // the FullText on that row come from showRestaurantUpgrades.
            this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name + "/level3").gameObject.SetActive(true);
            // Hides the button again here as well, because the row is looked up under the
            // UpgradeArea path.
            this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name + "/level3/mainItems/Button").gameObject.SetActive(false);
        }
        else if (UpgradeGameobject.transform.Find("level2").gameObject.activeInHierarchy)
        {
            // Level 2 owned: row level3 holds the price of the third and last purchase.
            this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name + "/level3").gameObject.SetActive(true);
        }
        else if (UpgradeGameobject.transform.Find("level1").gameObject.activeInHierarchy)
        {
            // Level 1 owned opens row level2; with no marker active, the final branch opens row
            // level1. Rows of this item that were opened earlier are not switched off by this
            // method.
            this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name + "/level2").gameObject.SetActive(true);
        }
        else
        {
            //level 0
            this.gameObject.transform.Find("BG/UpgradeArea/Restaurant" + CurrentRestaurant + "/" + UpgradeGameobject.name + "/level1").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moves an item's visible row on after a purchase. The argument is a level row whose parent
    /// holds level1, level2 and level3 as siblings in that order.
    /// </summary>
    public void hideUpgradeLevel(GameObject UpgradeLevel)
    {
        // The last row is never hidden. It switches to its maxed look, and the method returns
        // before any sibling lookup, so no fourth sibling is needed.
        if (UpgradeLevel.name == "level3")
        {
            // Same maxed look that showRestaurantUpgrades applies when the stored level reaches 3.
            UpgradeLevel.transform.Find("mainItems/Button").gameObject.SetActive(false);
            UpgradeLevel.transform.Find("FullText").gameObject.SetActive(true);
            return;
        }
        // Earlier rows hide themselves and reveal the next sibling: a row at sibling index k makes
        // index k + 1 visible. This follows the hierarchy order, not the names, so reordering the
        // rows in the prefab changes which row appears.
        UpgradeLevel.SetActive(false);
        int levelIndex = UpgradeLevel.transform.GetSiblingIndex();
        // Transform.GetChild needs levelIndex + 1 to be a valid child index under the same parent.
        GameObject nextLevel = UpgradeLevel.transform.parent.GetChild(levelIndex + 1).gameObject;
        nextLevel.SetActive(true);
    }

    /// <summary>
    /// Buys the next level of the item that owns the given row. The price comes from that row's
    /// texts, as written by showRestaurantUpgrades, rather than straight from the upgrade data.
    /// </summary>
    public void Upgrade(GameObject UpgradeLevel)
    {
        // The click sound plays before any check, so it also plays when the purchase is refused.
        SoundManager.instance.SoundButtonClick();

        // Balances are read once, before any change is made.
        int _gems = GlobalFunctions.GetGems();
        int _coins = GlobalFunctions.GetCoins();

        // Prices are parsed from UI text, so each text must hold a plain integer. Convert.ToInt32
        // throws a FormatException on text such as "12a".
        int TempGems = System.Convert.ToInt32(UpgradeLevel.transform.Find("mainItems/Gems/GemsText").GetComponent<Text>().text);
        int TempCoins = System.Convert.ToInt32(UpgradeLevel.transform.Find("mainItems/Coins/CoinsText").GetComponent<Text>().text);
        // XpVal holds values like "+30". Convert.ToInt32 accepts the leading plus and returns 30.
        int TempXp = System.Convert.ToInt32(UpgradeLevel.transform.Find("mainItems/XpBadge/XpVal").GetComponent<Text>().text);

        // Gems are checked first, so a player short of both currencies sees only the gems popup.
        // Equal amounts pass: 50 gems against a price of 50 is enough.
        if (TempGems <= _gems)
        {
            // Coins are checked only after the gems check has passed, and nothing has been written
            // yet at this point.
            if (TempCoins <= _coins)
            {
                // Increments the key formed from the row's parent name plus "Upgrade". For
                // showRestaurantUpgrades to read it back, that name must match an item field; a
                // parent named Fry gives FryUpgrade. A missing key reads as 0, so the first
                // purchase stores 1.
                PlayerPrefs.SetInt(UpgradeLevel.transform.parent.name + "Upgrade", PlayerPrefs.GetInt(UpgradeLevel.transform.parent.name + "Upgrade") + 1);
                // Refreshes before charging, so the markers and the next price move on to the new
                // level. The amounts charged below were parsed before this call, so the player
                // pays the price that was shown when the button was pressed.
                showRestaurantUpgrades();
                // Subtracts coins, then gems, then adds the XP, using the parsed amounts
                // unchanged.
                GlobalFunctions.SubtractCoins(TempCoins);
                GlobalFunctions.SubtractGems(TempGems);
                GlobalFunctions.AddGameXP(TempXp);

                // Moves the visible row on by one sibling, or marks row level3 as maxed.
                hideUpgradeLevel(UpgradeLevel);

                // Counts purchases per restaurant, one per successful buy. For example, restaurant
                // 2 writes RESTAURANT_2_MAX_KITCHEN_UPGRADES; the key reads as 0 before the first
                // purchase.
                PlayerPrefs.SetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_KITCHEN_UPGRADES", PlayerPrefs.GetInt("RESTAURANT_" + CurrentRestaurant + "_MAX_KITCHEN_UPGRADES") + 1);
            }
            else//low coins
            {
                // Not enough coins: nothing is stored or charged, and a CoinsIAP prefab from
                // Resources is spawned instead.
                var CoinsPopup = Instantiate(Resources.Load("Game/CoinsIAP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                // The false argument keeps the popup's local position, rotation and scale relative
                // to the Canvas instead of preserving its world position.
                CoinsPopup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                CoinsPopup.SetActive(true);
            }
        }
        else//low gems
        {
            // Not enough gems: same handling with the GemsIAP prefab. The coin balance is never
            // compared on this path.
            var GemsPopup = Instantiate(Resources.Load("Game/GemsIAP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            GemsPopup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            GemsPopup.SetActive(true);
        }

    }
}
