// The Map scene and its tutorial, then the rules they rest on:
// restaurant unlock prices, kitchen upgrade costs and caps, XP levels and their bonus.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test first writes player state to PlayerPrefs and then calls Load("Map"), because the scene
/// reads that state as it loads. It then clicks canvas objects by hierarchy path and checks both
/// the on-screen text and the stored values. The "(Clone)" names are the ones Unity gives to prefab
/// instances created at runtime under Canvas.
/// </summary>
public class MapTests : GameTest
{
    /// <summary>
    /// The prefix ends in '/', so child names are appended directly, as in PrePlay + "PlayBtn".
    /// </summary>
    const string PrePlay = "Canvas/PrePlay(Clone)/BG/";
    const string Kitchen = "Canvas/KitchenUpgrades(Clone)/BG/";

    // A returning player: the map tutorial done and the random map promos already seen.
    static void Returning(int coins = 4000, int gems = 40)
    {
        // The result is discarded. The call comes before the writes below, so the Coins and Gems
        // set afterwards are the values the scene reads.
        GlobalFunctions.GetCoins();
        // Marking these keys as seen keeps tutorial steps and promo popups from covering the map.
        // MapTutorialRunsOnFirstVisitsThenNeverAgain skips this helper so that TutMap1 and TutMap2
        // are absent.
        foreach (string key in new[] { "TutMap1", "TutMap2", "MapPromoWeekendIap", "MapPromoIap", "KitchenPromoIap" })
            PlayerPrefs.SetInt(key, 1);
        // The defaults 4000 and 40 match the first-launch balances. The price theory passes the
        // exact price instead, so the balances should end at zero.
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("Gems", gems);
    }

    /// <summary>
    /// fillAmount runs from 0 to 1. This throws if the object has no Image.
    /// </summary>
    static float Fill(string path) => Find(path).GetComponent<Image>().fillAmount;

    /// <summary>
    /// Restaurant and level are 1-based here and become 0-based indexes. The level is the one being
    /// upgraded from, so Cost(1, 1, "CokeMachine") is the price on the level2 panel. Single throws
    /// if the item is missing or listed twice.
    /// </summary>
    static KitchenDishUpgradeDB Cost(int restaurant, int level, string item) =>
        KitchenUpgradesLevels.instance.getKitchenUpgrade(restaurant - 1).levelDB[level - 1].KitchenDishUpgradeDB.Single(d => d.dishName == item);

    [Fact]
    public void FirstLaunchShowsStartingCoinsGemsXpAndLevel()
    {
        // This test writes nothing beforehand, so the top bar shows the game's starting values.
        // The last two asserts show those values were also saved.
        Load("Map");

        Assert.Equal("4000", TextOf("Canvas/TopMenuMap/CoinsContainer/CoinsTxt"));
        Assert.Equal("40", TextOf("Canvas/TopMenuMap/GemsContainer/GemsTxt"));
        // The text is XP into the current level over that level's span. At level 1 the span is
        // 100.
        Assert.Equal("0/100", TextOf("Canvas/TopMenuMap/XPContainer/XpTxt"));
        Assert.Equal("1", TextOf("Canvas/TopMenuMap/XPContainer/LvlTxt"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(40, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void RestaurantPickShowsStatsPercentagesAndPlayOrUnlock()
    {
        Returning();
        // The percentages and fills below agree with a 40-level restaurant: 10 completed gives 25%
        // and a 0.25 fill, and 4 three-star levels gives 0.1.
        PlayerPrefs.SetInt("Restaurant1_NbrLevelsCompleted", 10);
        PlayerPrefs.SetInt("Restaurant1_Stars_3", 4);
        // The assert reads 3 kitchen upgrades as 25% and 6 interior upgrades as 50%.
        PlayerPrefs.SetInt("RESTAURANT_1_MAX_KITCHEN_UPGRADES", 3);
        PlayerPrefs.SetInt("RESTAURANT_1_MAX_INTERIOR_UPGRADES", 6);
        PlayerPrefs.SetInt("Aquarium_1", 3);
        PlayerPrefs.SetInt("Restaurant1_totalCoins", 1234);
        PlayerPrefs.SetInt("Restaurant1_totalGems", 12);
        PlayerPrefs.SetInt("Restaurant1_totalCustomers", 56);
        PlayerPrefs.SetInt("Restaurant1_totalDishes", 78);
        // A popup saved inactive in its prefab still shows.
        Resources.Load<GameObject>("Game/PrePlay").SetActive(false);
        Load("Map");

        Click("Canvas/Map/Restaurant1");
        // Three simulated seconds let the popup's loaders move. The loader checks use >= rather
        // than equality.
        Host.Run(3f);
        // Choosing a restaurant stores it as currentRestaurant.
        Assert.Equal(1, PlayerPrefs.GetInt("currentRestaurant"));
        Assert.Equal("STEAK RESTAURANT", TextOf(PrePlay + "RestaurantTitle"));
        Assert.Equal("25%", TextOf(PrePlay + "Levels/Percentage"));
        Assert.Equal("25%", TextOf(PrePlay + "Kitchen/Percentage"));
        Assert.Equal("50%", TextOf(PrePlay + "Interior/Percentage"));
        Assert.True(Fill(PrePlay + "Levels/Loader") >= 0.25f && Fill(PrePlay + "Interior/Loader") >= 0.5f);
        Assert.Equal("10", TextOf(PrePlay + "Stats/Completed/LvlNumber"));
        Assert.Equal(0.25f, Fill(PrePlay + "Stats/Completed/Fill"), 3);
        Assert.Equal("4", TextOf(PrePlay + "Stats/Stars3/LvlNumber"));
        Assert.Equal(0.1f, Fill(PrePlay + "Stats/Stars3/Fill"), 3);
        Assert.True(Find(PrePlay + "Boosts/DishPrice").GetComponent<Slider>().value >= 1f);
        Assert.Equal(0f, Find(PrePlay + "Boosts/Tips").GetComponent<Slider>().value);
        Assert.Equal(new[] { "1234", "12", "56", "78" },
            new[] { "Totals/Coins", "Totals/Gems", "Served/Customers", "Served/Dishes" }.Select(p => TextOf(PrePlay + p)));
        Assert.True(Active(PrePlay + "PlayBtn") && Active(PrePlay + "UpgradeKitchenBtn") && Active(PrePlay + "UpgradeInteriorBtn"));
        Assert.False(Active(PrePlay + "UnlockBtn"));

        // The next restaurant offers Unlock; the one after asks to open the previous one first.
        Click(PrePlay + "btn-close");
        // One restaurant is unlocked by default, so restaurant 2 is the next one and offers
        // Unlock.
        Click("Canvas/Map/Restaurant2");
        Assert.Equal("DONUT RESTAURANT", TextOf(PrePlay + "RestaurantTitle"));
        Assert.Equal("0%", TextOf(PrePlay + "Levels/Percentage"));
        Assert.True(Active(PrePlay + "UnlockBtn") && Active(PrePlay + "UnlockPreviousRestLevels"));
        Assert.False(Active(PrePlay + "PlayBtn") || Active(PrePlay + "UpgradeKitchenBtn") || Active(PrePlay + "UpgradeInteriorBtn"));
        Click(PrePlay + "btn-close");
        // Restaurant 3 is two beyond the unlocked one, so it shows only the text asking to open
        // the previous restaurant first.
        Click("Canvas/Map/Restaurant3");
        Assert.True(Active(PrePlay + "UnlockPreviousRestTxt"));
        Assert.False(Active(PrePlay + "UnlockBtn") || Active(PrePlay + "PlayBtn"));
    }

    [Fact]
    public void LevelSelectShowsStarsAndLocksAndStartsAnOpenLevel()
    {
        Returning();
        // In these arrays, index 1 holds the star count: 3 for level 1 and 1 for level 2, as the
        // star asserts show.
        PlayerPrefsX.SetIntArray("Restaurant1_level_1", new[] { 1, 3, 0, 0, 0, 0, 0 });
        PlayerPrefsX.SetIntArray("Restaurant1_level_2", new[] { 1, 1, 0, 0, 0, 0, 0 });
        Load("Map");
        Click("Canvas/Map/Restaurant1");
        Click(PrePlay + "PlayBtn");
        string levels = "Canvas/Levels(Clone)/BG/Levels/";

        // The list has one child per level, up to this restaurant's level cap.
        Assert.Equal(GameConstant.RESTAURANT_MAX_LEVELS[0], Find("Canvas/Levels(Clone)/BG/Levels").transform.childCount);
        Assert.True(Enumerable.Range(1, 3).All(s => Active(levels + "Level1/stars/star" + s)));
        Assert.True(Active(levels + "Level2/stars/star1"));
        Assert.False(Active(levels + "Level2/stars/star2"));
        // Level 3 follows the last recorded level, so it is open and shows its number but no
        // stars. Level 4 onward is locked.
        Assert.False(Active(levels + "Level3/levelLocker") || Active(levels + "Level3/stars/star1"));
        Assert.Equal("3", TextOf(levels + "Level3/leveltext"));
        Assert.True(Active(levels + "Level4/levelLocker") && Active(levels + "Level40/levelLocker"));
        // Locked levels hide their number.
        Assert.False(Active(levels + "Level4/leveltext"));

        // Clicking a locked level does nothing, so the Map scene stays active.
        Click(levels + "Level4");
        Host.Run(0.5f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        // An open level loads that restaurant's scene and stores 3 as the current level.
        Click(levels + "Level3");
        Host.Run(0.5f);
        Assert.Equal("Restaurant1", SceneManager.GetActiveScene().name);
        Assert.Equal(3, LevelsSet.getCurrentLevelRestaurant());
    }

    [Fact]
    public void UnlockRestaurantForCoinsAndGemsOrOpenTheShop()
    {
        // Restaurant 2 costs 5000 coins and 400 gems, so 6000 and 500 leave 1000 and 100.
        Returning(6000, 500);
        Load("Map");
        Click("Canvas/Map/Restaurant2");
        Click(PrePlay + "UnlockBtn");
        Assert.Equal("5000", TextOf("Canvas/UnlockRestaurant(Clone)/BG/Coins/CoinsTxt"));
        Assert.Equal("400", TextOf("Canvas/UnlockRestaurant(Clone)/BG/Gems/GemsTxt"));

        // One click takes both currencies, raises the unlocked count to 2 and closes the price
        // popup. The pre-play popup behind it switches to Play and the upgrade buttons.
        Click("Canvas/UnlockRestaurant(Clone)/BG/btn-unlock");
        Assert.Equal(2, GlobalFunctions.getUnlockedRestaurant());
        Assert.Equal((1000, 100), (GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
        Assert.Equal("1000", TextOf("Canvas/TopMenuMap/CoinsContainer/CoinsTxt"));
        Assert.Null(Find("Canvas/UnlockRestaurant(Clone)"));
        Assert.True(Active(PrePlay + "PlayBtn"));
        Assert.False(Active(PrePlay + "UnlockBtn"));

        // The purchase opens the unlock-complete popup with its "awesome" close.
        Assert.True(Active("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-awesome"));
        Assert.False(Active("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-open"));
        // The unlock-complete popup appears without this key being set.
        Assert.False(PlayerPrefs.HasKey("UnlockRestaurantFromPurchase"));
        Click("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-awesome");
        Assert.Null(Find("Canvas/UnlockRestaurantComplete(Clone)"));

        // Restaurant 3 costs 10000 coins and 750 gems: too few gems opens the gems shop, then too few coins the coins shop.
        Click(PrePlay + "btn-close");
        // With 1000 coins and 100 gems, both currencies fall short of 10000 and 750. Gems are
        // checked first, so the gems shop opens.
        Click("Canvas/Map/Restaurant3");
        Click(PrePlay + "UnlockBtn");
        Click("Canvas/UnlockRestaurant(Clone)/BG/btn-unlock");
        Assert.True(Active("Canvas/GemsIAP(Clone)"));
        GlobalFunctions.AddGems(1000);
        // Gems are now 1100, which is enough, but coins are still 1000, so the coins shop opens.
        // The tuple below confirms that nothing was spent and nothing unlocked.
        Click("Canvas/UnlockRestaurant(Clone)/BG/btn-unlock");
        Assert.True(Active("Canvas/CoinsIAP(Clone)"));
        Assert.Equal((2, 1000, 1100), (GlobalFunctions.getUnlockedRestaurant(), GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
    }

    [Fact]
    public void KitchenUpgradeShowsCostsSpendsAndUnlocksTheItem()
    {
        Returning();
        Load("Map");
        Click("Canvas/Map/Restaurant1");
        Click(PrePlay + "UpgradeKitchenBtn");
        // Opening the kitchen destroys the pre-play popup. Closing the kitchen creates it again.
        Assert.Null(Find("Canvas/PrePlay(Clone)"));
        string coke = Kitchen + "UpgradeArea/Restaurant1/CokeMachine/";
        var first = Cost(1, 1, "CokeMachine");
        Assert.True(Active(coke + "level2") && Active(Kitchen + "Kitchen/Restaurant1/CokeMachine/level1"));
        // The panel shows only the selected restaurant's area and only the selected item.
        Assert.False(Active(Kitchen + "UpgradeArea/Restaurant2") || Active(Kitchen + "UpgradeArea/Restaurant1/Fry"));
        Assert.Equal(first.coins.ToString(), TextOf(coke + "level2/mainItems/Coins/CoinsText"));
        Assert.Equal(first.gems.ToString(), TextOf(coke + "level2/mainItems/Gems/GemsText"));
        Assert.Equal("+" + first.xp, TextOf(coke + "level2/mainItems/XpBadge/XpVal"));

        Click(coke + "level2/mainItems/Button");
        // The item's level goes from 1 to 2. Its price is subtracted, and its XP is added to the
        // 0/100 bar.
        Assert.Equal(2, PlayerPrefs.GetInt("CokeMachineUpgrade"));
        Assert.Equal((4000 - first.coins, 40 - first.gems), (GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
        Assert.Equal(first.xp + "/100", TextOf("Canvas/TopMenuMap/XPContainer/XpTxt"));
        // This per-restaurant counter gains one for each kitchen purchase and drives the Kitchen
        // percentage.
        Assert.Equal(1, PlayerPrefs.GetInt("RESTAURANT_1_MAX_KITCHEN_UPGRADES"));
        Assert.True(Active(coke + "level3") && Active(Kitchen + "Kitchen/Restaurant1/CokeMachine/level2"));
        Assert.False(Active(coke + "level2"));
        Assert.Equal(Cost(1, 2, "CokeMachine").coins.ToString(), TextOf(coke + "level3/mainItems/Coins/CoinsText"));

        // Too few coins for the next level opens the coins shop and buys nothing.
        PlayerPrefs.SetInt("Coins", 10);
        // With 10 coins, the coins shop opens and the level stays at 2.
        Click(coke + "level3/mainItems/Button");
        Assert.True(Active("Canvas/CoinsIAP(Clone)"));
        Assert.Equal(2, PlayerPrefs.GetInt("CokeMachineUpgrade"));
        // With both currencies now short, the gems shop opens, the same order as for restaurant
        // unlocks.
        PlayerPrefs.SetInt("Gems", 0);
        Click(coke + "level3/mainItems/Button");
        Assert.True(Active("Canvas/GemsIAP(Clone)"));

        // Another item shows its own panel; closing goes back to the pre-play popup.
        Click(Kitchen + "Kitchen/Restaurant1/Fry");
        // Selecting another item swaps the panel, so the Coke machine panel is hidden.
        Assert.True(Active(Kitchen + "UpgradeArea/Restaurant1/Fry/level2"));
        Assert.False(Active(coke));
        Click(Kitchen + "btn-close");
        Assert.Null(Find("Canvas/KitchenUpgrades(Clone)"));
        Assert.True(Active(PrePlay + "PlayBtn"));
    }

    [Fact]
    public void MapTutorialRunsOnFirstVisitsThenNeverAgain()
    {
        // On a fresh start the tutorial opens at Step0 and sets TutorialController.isTutorial.
        Load("Map");
        Assert.True(TutorialController.isTutorial && Active("Canvas/MapTutorial/Step0"));
        Click("Canvas/MapTutorial/Step0");
        Click("Canvas/MapTutorial/Step1");
        Assert.True(Active("Canvas/MapTutorial/Step2"));
        Click("Canvas/MapTutorial/Step2");
        // Finishing step 2 records the first part as done.
        Assert.Equal(1, PlayerPrefs.GetInt("TutMap1"));
        Assert.False(TutorialController.isTutorial || Active("Canvas/MapTutorial"));

        // The next visit: the kitchen upgrades part; leaving after step 4 resumes at step 5.
        Load("Map");
        // The second visit opens the kitchen popup along with step 3.
        Assert.True(Active("Canvas/MapTutorial/Step3") && Active("Canvas/KitchenUpgrades(Clone)"));
        Click("Canvas/MapTutorial/Step3");
        Click("Canvas/MapTutorial/Step4");
        Assert.True(PlayerPrefs.HasKey("TutMap_startFromNext5"));
        // Exactly one kitchen popup is present after step 4, so the tutorial did not stack a
        // second one.
        Assert.Single(Find("Canvas").transform.Cast<Transform>(), child => child.name == "KitchenUpgrades(Clone)");
        // The stored resume key makes this load start at step 5 and skip step 3.
        Load("Map");
        Assert.True(Active("Canvas/MapTutorial/Step5") && Active("Canvas/KitchenUpgrades(Clone)"));
        Assert.False(Active("Canvas/MapTutorial/Step3"));
        Click("Canvas/MapTutorial/Step5");
        Assert.True(Active("Canvas/MapTutorial/Step6") && Active("Canvas/PrePlay(Clone)"));
        Click("Canvas/MapTutorial/Step6");
        Assert.Equal(1, PlayerPrefs.GetInt("TutMap2"));
        Assert.False(TutorialController.isTutorial);

        // With both parts recorded, later loads show no tutorial and no kitchen popup.
        Load("Map");
        Assert.False(TutorialController.isTutorial || Active("Canvas/MapTutorial"));
        Assert.Null(Find("Canvas/KitchenUpgrades(Clone)"));
    }

    [Theory]
    [InlineData(2, 5000, 400)]
    [InlineData(3, 10000, 750)]
    [InlineData(4, 25000, 1200)]
    public void RestaurantUnlockPriceIsChargedExactly(int restaurant, int coins, int gems)
    {
        // The balances equal the price exactly, and the unlock still succeeds, leaving 0 and 0
        // with no shop opened.
        Returning(coins, gems);
        // Setting the previous restaurant as unlocked makes the target the next one, so it offers
        // Unlock.
        PlayerPrefs.SetInt("UnlockedRestaurant", restaurant - 1);
        Load("Map");
        Click("Canvas/Map/Restaurant" + restaurant);
        Click(PrePlay + "UnlockBtn");
        Assert.Equal(coins.ToString(), TextOf("Canvas/UnlockRestaurant(Clone)/BG/Coins/CoinsTxt"));
        Assert.Equal(gems.ToString(), TextOf("Canvas/UnlockRestaurant(Clone)/BG/Gems/GemsTxt"));
        Click("Canvas/UnlockRestaurant(Clone)/BG/btn-unlock");
        Assert.Equal((restaurant, 0, 0), (GlobalFunctions.getUnlockedRestaurant(), GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
        // The ?? makes this a check that neither shop exists.
        Assert.Null(Find("Canvas/GemsIAP(Clone)") ?? Find("Canvas/CoinsIAP(Clone)"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void KitchenItemsUpgradeTwiceAtTheirCostsThenAreFull(int restaurant)
    {
        // The balances are large enough that no shop interrupts. All four restaurants are
        // unlocked, so any one can be opened.
        Returning(1000000, 100000);
        PlayerPrefs.SetInt("UnlockedRestaurant", 4);
        Load("Map");
        Click("Canvas/Map/Restaurant" + restaurant);
        Click(PrePlay + "UpgradeKitchenBtn");
        int spentCoins = 0, spentGems = 0, xp = 0;
        // Each restaurant's item names come from MapScene.KitchenItems.
        foreach (string item in MapScene.KitchenItems[restaurant - 1])
        {
            string panel = Kitchen + "UpgradeArea/Restaurant" + restaurant + "/" + item + "/";
            Click(Kitchen + "Kitchen/Restaurant" + restaurant + "/" + item);
            // Two purchases take an item from level 1 to 3, and 3 is the last level.
            for (int level = 1; level <= 2; level++)
            {
                var cost = Cost(restaurant, level, item);
                Assert.Equal(cost.coins.ToString(), TextOf(panel + "level" + (level + 1) + "/mainItems/Coins/CoinsText"));
                Assert.Equal(cost.gems.ToString(), TextOf(panel + "level" + (level + 1) + "/mainItems/Gems/GemsText"));
                Click(panel + "level" + (level + 1) + "/mainItems/Button");
                (spentCoins, spentGems, xp) = (spentCoins + cost.coins, spentGems + cost.gems, xp + cost.xp);
            }
            Assert.Equal(3, PlayerPrefs.GetInt(item + "Upgrade"));
            // At level 3 the panel shows the full text in place of the buy button.
            Assert.True(Active(panel + "level3/FullText"));
            Assert.False(Active(panel + "level3/mainItems/Button"));
        }
        // Each upgrade adds its XP; every XP level gained pays its bonus.
        int levelsGained = GlobalFunctions.GetGameXpLvl() - 1;
        // GameXP stores the running total of all upgrade XP, not the XP into the current level.
        Assert.Equal(xp, PlayerPrefs.GetInt("GameXP"));
        Assert.True(levelsGained > 0);
        // Each level gained adds a fixed coin and gem bonus on top of the balance left after
        // spending.
        Assert.Equal((1000000 - spentCoins + levelsGained * GameConstant.XPCoinsLevelBonus, 100000 - spentGems + levelsGained * GameConstant.XPGemsLevelBonus),
            (GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
        // After every item reaches level 3, the counter equals this restaurant's cap in
        // RESTAURANT_MAX_KITCHEN_UPGRADES.
        Assert.Equal(GameConstant.RESTAURANT_MAX_KITCHEN_UPGRADES[restaurant - 1],
            PlayerPrefs.GetInt("RESTAURANT_" + restaurant + "_MAX_KITCHEN_UPGRADES"));

        // Reopened at the cap, every item shows full; the pre-play popup counts 100%.
        Click(Kitchen + "btn-close");
        // At the cap the popup shows 100%.
        Assert.Equal("100%", TextOf(PrePlay + "Kitchen/Percentage"));
        Click(PrePlay + "UpgradeKitchenBtn");
        Host.Frame();
        string first = MapScene.KitchenItems[restaurant - 1][0];
        Assert.True(Active(Kitchen + "UpgradeArea/Restaurant" + restaurant + "/" + first + "/level3/FullText"));
        // The reopened panel hides the price entirely.
        Assert.False(Active(Kitchen + "UpgradeArea/Restaurant" + restaurant + "/" + first + "/level3/mainItems/Coins"));
    }

    /// <summary>
    /// Worked example for 500 XP: subtracting the spans 100, 140 and 196 reaches level 4 with 64
    /// left toward a 274 span. Level 40 shows MAX.
    /// </summary>
    [Theory]
    [InlineData(99, "1", "99/100", 0)]
    [InlineData(100, "2", "0/140", 1)]
    [InlineData(500, "4", "64/274", 3)]
    [InlineData(200000000, "40", "MAX", 39)]
    public void XpLevelsPayTheirBonusAndShowInTheTopBar(int xp, string level, string xpText, int levelsGained)
    {
        Returning();
        Load("Map");
        // XP is added after the scene has loaded, so the top bar and the bonus update in place.
        GlobalFunctions.AddGameXP(xp);
        Assert.Equal(level, TextOf("Canvas/TopMenuMap/XPContainer/LvlTxt"));
        Assert.Equal(xpText, TextOf("Canvas/TopMenuMap/XPContainer/XpTxt"));
        Assert.Equal((4000 + levelsGained * GameConstant.XPCoinsLevelBonus).ToString(), TextOf("Canvas/TopMenuMap/CoinsContainer/CoinsTxt"));
        Assert.Equal(40 + levelsGained * GameConstant.XPGemsLevelBonus, GlobalFunctions.GetGems());

    }

    [Fact]
    public void UnlockCompleteAfterWinningOpensTheNewRestaurant()
    {
        Returning();
        // Unlocking restaurant 2 with the popup flag set takes the after-winning route, which
        // offers Open rather than Awesome.
        GlobalFunctions.UnlockRestaurant(2);
        PlayerPrefs.SetInt("NewRestaurantUnlockedPopup", 1);
        // Popups saved inactive in their prefabs still show.
        Resources.Load<GameObject>("Game/UnlockRestaurantComplete").SetActive(false);
        Resources.Load<GameObject>("Game/PrePlay").SetActive(false);
        Load("Map");
        Host.Frame();
        Assert.True(Active("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-open"));
        Assert.False(Active("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-awesome"));
        // The popup shows the newly unlocked restaurant's image.
        Assert.Equal("Restaurant2", Find("Canvas/UnlockRestaurantComplete(Clone)/BG/RestaurantImage").GetComponent<Image>().sprite.name);

        // Open closes the popup and shows restaurant 2's pre-play popup, ready to play.
        Click("Canvas/UnlockRestaurantComplete(Clone)/BG/btn-open");
        Assert.Null(Find("Canvas/UnlockRestaurantComplete(Clone)"));
        Assert.Equal("DONUT RESTAURANT", TextOf(PrePlay + "RestaurantTitle"));
        Assert.True(Active(PrePlay + "PlayBtn"));
        // Reloading shows no popup again, so the flag is used only once.
        Load("Map");
        Assert.Null(Find("Canvas/UnlockRestaurantComplete(Clone)"));
    }
}
