// The InteriorUpgrade scene and its tutorial: opened from the map, an item
// upgraded in its popup, levels and bullets shown, the bonuses in play; then the rules they rest on:
// refusals opening the shop, costs and the level 3 cap, the upgrade count and its achievements.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test seeds PlayerPrefs through the static helpers below, loads a scene with GameTest's Load
/// and drives it by clicking hierarchy paths, so a renamed object in the scene breaks the paths
/// built from these constants.
/// </summary>
public class InteriorTests : GameTest
{
    /// <summary>
    /// The restaurant number is appended straight to this prefix, so Room + 2 names the room of
    /// Restaurant2.
    /// </summary>
    const string Room = "Canvas/InteriorUpgrades/RestaurantBG/Restaurant";
    /// <summary>
    /// The (Clone) suffix means the popup is instantiated when opened, so Find(Popup) returning
    /// null is how the tests see it closed.
    /// </summary>
    const string Popup = "Canvas/InteriorUpgradesPopup(Clone)";
    /// <summary>
    /// Each name serves three roles: the suffix of its btn- button, the child under the popup's and
    /// the room's restaurant, and the prefix of its saved level key, as in "TV_1".
    /// </summary>
    static readonly string[] Types = { "Aquarium", "Tables", "TV", "Plants" };

    // A player back at the game (tutorials and map promos seen) with this wallet and restaurant picked.
    static void Returning(int restaurant = 1, int coins = 4000, int gems = 40, bool interiorTutorial = true)
    {
        // The coin count is unused; the call seeds the saved game first, so the keys set below are
        // written after that seeding.
        GlobalFunctions.GetCoins();
        // Marks the map tutorials and the three promo packs as done, so no overlay or promo popup
        // takes the clicks the tests make.
        foreach (string key in new[] { "TutMap1", "TutMap2", "MapPromoWeekendIap", "MapPromoIap", "KitchenPromoIap" })
            PlayerPrefs.SetInt(key, 1);
        // Passing false leaves TutInteriorUpgrade unset, which makes the interior tutorial start
        // on load.
        if (interiorTutorial)
            PlayerPrefs.SetInt("TutInteriorUpgrade", 1);
        // Marks the tutorial of levels 1 to 10 of the restaurant as seen, so a Restaurant scene
        // loaded later opens on its mission popup.
        for (int l = 1; l <= 10; l++)
            PlayerPrefs.SetInt("TutRes" + restaurant + "Level" + l, 1);
        GlobalFunctions.UnlockRestaurant(restaurant);
        // The current restaurant picks which room and which UpgradeArea entry the scene shows.
        PlayerPrefs.SetInt("currentRestaurant", restaurant);
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("Gems", gems);
    }

    /// <summary>
    /// For example, Item(1, "TV") is Popup + "/UpgradeArea/Restaurant1/TV".
    /// </summary>
    static string Item(int restaurant, string type) => Popup + "/UpgradeArea/Restaurant" + restaurant + "/" + type;

    // Opens the item's popup and taps its upgrade button at the item's current level.
    static void Buy(int restaurant, string type)
    {
        Click("Canvas/InteriorUpgrades/btn-" + type);
        // The level child is chosen from the saved level, read as 0 while the key is unset, so a
        // first Buy taps level0/btn-upgrade and the next taps level1/btn-upgrade.
        Click(Item(restaurant, type) + "/level" + PlayerPrefs.GetInt(type + "_" + restaurant) + "/btn-upgrade");
    }

    /// <summary>
    /// Prices and bonuses come from the upgrade data, so tests compare against the data rather than
    /// repeating its numbers.
    /// </summary>
    static InteriorUpgradeInfo Info(string type, int level) => InteriorUpgradeDB.instance.getInteriorUpgrade(type, level);

    // The item's pictures and bullets in the room: only its level's picture, bullets up to its level full.
    static void AssertRoom(int restaurant, string type, int level)
    {
        // Exactly one picture is active, the one matching the level: at level 1, level1 is shown
        // and level0, level2 and level3 are hidden.
        for (int k = 0; k <= 3; k++)
            Assert.Equal(k == level, Active(Room + restaurant + "/" + type + "/level" + k));
        // At level 0 no bullet is full and at level 3 all three are.
        for (int i = 1; i <= 3; i++)
            Assert.Equal(i <= level, Active(Room + restaurant + "/" + type + "/LevelBullets/Bullet" + i + "/full"));
    }

    [Fact]
    public void FromTheMapAPlayerOpensTheInteriorAndBuysAnUpgrade()
    {
        Returning();
        Load("Map");
        Click("Canvas/Map/Restaurant1");
        Click("Canvas/PrePlay(Clone)/BG/UpgradeInteriorBtn");
        // Running 0.2 seconds lets the scene change finish before the active scene is read.
        Host.Run(0.2f);
        Assert.Equal("InteriorUpgrade", SceneManager.GetActiveScene().name);
        Assert.Equal("4000", TextOf("Canvas/TopMenuMap/CoinsContainer/CoinsTxt"));
        Assert.False(Active(Room + "2"));
        foreach (string type in Types)
            AssertRoom(1, type, 0);

        // Only the tapped item's entry is shown in the popup, which the Aquarium check below
        // confirms.
        Click("Canvas/InteriorUpgrades/btn-TV");
        string tv = Item(1, "TV");
        // Level 1 of the TV costs 300 coins and 3 gems and gives 20 XP and one extra tip; the
        // other bonus rows stay hidden.
        Assert.Equal("300", TextOf(tv + "/Coins/Amount"));
        Assert.Equal("3", TextOf(tv + "/Gems/Amount"));
        Assert.Equal("+20", TextOf(tv + "/Xp"));
        Assert.Equal("+1", TextOf(tv + "/TipsExtra/Amount"));
        Assert.False(Active(tv + "/CoinsExtra") || Active(tv + "/CookingTimeExtra") || Active(tv + "/ClientsTimeExtra"));
        Assert.True(Active(tv + "/level0/btn-upgrade"));
        Assert.False(Active(Item(1, "Aquarium")));
        // Nothing of this restaurant is upgraded yet, so the loader starts at 0%.
        Assert.Equal("0%", TextOf(Popup + "/Loader/Percentage"));
        Click(tv + "/level0/btn-upgrade");
        Host.Frame();

        // A successful upgrade closes the popup.
        Assert.Null(Find(Popup));
        Assert.Equal(1, PlayerPrefs.GetInt("TV_1"));
        // The restaurant's upgrade counter rises with each level bought of any item.
        Assert.Equal(1, PlayerPrefs.GetInt("RESTAURANT_1_MAX_INTERIOR_UPGRADES"));
        // 4000 - 300 = 3700 coins and 40 - 3 = 37 gems; the 20 XP shows against the 100 needed for
        // the next XP level.
        Assert.Equal("3700", TextOf("Canvas/TopMenuMap/CoinsContainer/CoinsTxt"));
        Assert.Equal("37", TextOf("Canvas/TopMenuMap/GemsContainer/GemsTxt"));
        Assert.Equal("20/100", TextOf("Canvas/TopMenuMap/XPContainer/XpTxt"));
        AssertRoom(1, "TV", 1);
        AssertRoom(1, "Plants", 0);

        Click("Canvas/InteriorUpgrades/btn-TV");
        // Reopening shows level 2's price and its tip bonus, now +2.
        Assert.Equal("800", TextOf(Item(1, "TV") + "/Coins/Amount"));
        Assert.Equal("+2", TextOf(Item(1, "TV") + "/TipsExtra/Amount"));
        Host.Run(1);
        // One of twelve upgrades is bought, 1/12 = 8.3%, shown as 8%.
        Assert.Equal("8%", TextOf(Popup + "/Loader/Percentage"));
        // The tips slider sits at about a third after one TV level, while the dish price slider
        // stays at 0.
        Assert.InRange(Find(Popup + "/Sliders/TipsIncrease").GetComponent<Slider>().value, 1 / 3f, 0.4f);
        Assert.Equal(0, Find(Popup + "/Sliders/BoostDishPrice").GetComponent<Slider>().value);
        Click(Popup + "/btn-close");
        Host.Frame();
        Assert.Null(Find(Popup));
        Click("Canvas/InteriorUpgrades/btn-back");
        Host.Frame();
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachBoughtBonusReachesPlayInTheRestaurant()
    {
        Returning();
        // Level 1 is the level whose tutorial Returning marked as seen.
        PlayerPrefs.SetInt("currentRestaurantLevel", 1);
        Load("InteriorUpgrade");
        foreach (string type in Types)
            Buy(1, type);
        // Each item's level 1 costs 300 coins here: 4 × 300 = 1200 spent.
        Assert.Equal(4000 - 4 * 300, GlobalFunctions.GetCoins());

        Load("Restaurant1");
        Click("Canvas/MissionPopup(Clone)/btnStart");
        foreach (string type in Types)
            Assert.True(Active("Canvas/RestaurantBGinGame/Restaurant1/" + type + "/level1"));
        // The customer waiting time is the base 40 seconds plus the Plants level-1 bonus.
        Assert.Equal(40 + Info("Plants", 1).waitingtime, GameSetting.TIME_CUS);
        // Three seconds give the first customer time to arrive and show an order banner.
        Host.Run(3);
        var customer = Find("Canvas/CustomerParent").transform.GetChild(0).GetComponent<PlayerController>();
        // The literal 43 checks the banner's wait against the base 40 plus the Plants bonus.
        Assert.Equal(43, customer._OrderBanner.GetComponent<CountTimeOrder>()._TimeWait);

        // Cooking the order takes the Tables' extra half second, and only once per cooking object.
        bool meat = customer._OrderBanner.transform.Find("Food1/Dish1").GetComponent<DishItemStage>().itemStage.comboName == "Meat";
        // A Meat order is cooked in BurgerPan1 in 3 seconds; any other order is taken to be a
        // Coke, filled at the machine in 2 seconds.
        string food = meat ? "Canvas/Kitchen/BurgerPan1/Meat" : "Canvas/DishesContainer/DishesRight/Coke1";
        float cook = meat ? 3f : 2f;
        // A burger needs its bun tapped before the meat; the coke machine alone starts a drink.
        Click(meat ? "Canvas/Kitchen/BurgerBunTap" : "Canvas/Kitchen/CokeMachine");
        if (meat)
            Click("Canvas/Kitchen/MeatTap");
        CookingTimer timer = Find(food + "/Clock").GetComponent<CookingTimer>();
        // The timer adds the Tables' 0.5 seconds to the base, so a meat order takes 3.5 seconds.
        Assert.Equal(cook + 0.5f, timer._timeNum);
        // The two runs bracket the cooking time: at 3.25 seconds a meat order is not yet done, and
        // at 3.55 it is.
        Host.Run(cook + 0.25f);
        Assert.False(timer.isDone);
        Host.Run(0.3f);
        Assert.True(timer.isDone);
        // Cooked meat is tapped off the pan before the burger dish is served; a coke is served by
        // tapping it.
        if (meat)
            Click(food);
        Click(meat ? "Canvas/DishesContainer/DishesLeft/BurgerDish1" : food);

        // The TV's tip and the Aquarium's extra coin are paid with the dish.
        Host.Run(0.5f);
        Assert.Equal("+" + (Info("TV", 1).tipamount + 1), customer.Expressions.transform.Find("GoldBonus/Coins").GetComponent<Text>().text);
        Host.Run(3);
        // The coin bar adds the dish price (5 for a burger, 4 for a coke), 2 more and the
        // Aquarium's extra coins.
        int paid = (meat ? 5 : 4) + 2 + Info("Aquarium", 1).extracoins;
        Assert.Equal(paid + "/16", TextOf("Canvas/GameTopBar/CoinsContainer/Coins"));
        Click(meat ? "Canvas/Kitchen/MeatTap" : "Canvas/Kitchen/CokeMachine");
        Assert.True(Active(food + "/Clock"));
        // The second item on the same pan or machine gets base + 0.5 again, not base + 1.
        Assert.Equal(cook + 0.5f, Find(food + "/Clock").GetComponent<CookingTimer>()._timeNum);
    }

    [Fact]
    public void TheInteriorTutorialWalksThroughAnUpgradeAndResumesAfterIt()
    {
        Returning(interiorTutorial: false);
        Load("InteriorUpgrade");
        // The interior tutorial starts as soon as the scene loads because TutInteriorUpgrade is
        // unset.
        Assert.True(TutorialController.isTutorial);
        Assert.True(Active("Canvas/InteriorTutorial/Step0"));
        Click("Canvas/InteriorUpgrades/btn-Aquarium");
        Assert.True(Active("Canvas/InteriorTutorial/Step1"));
        Assert.False(Active("Canvas/InteriorTutorial/Step0"));
        // The tutorial is moved to the Canvas's last child so it draws over the popup that was
        // just opened.
        Assert.Same(Find("Canvas/InteriorTutorial").transform, Find("Canvas").transform.GetChild(Find("Canvas").transform.childCount - 1));
        Click(Item(1, "Aquarium") + "/level0/btn-upgrade");
        Assert.True(Active("Canvas/InteriorTutorial/Step2"));
        // The upgrade bought during the tutorial is saved like any other and is paid from
        // Returning's wallet.
        Assert.Equal(1, PlayerPrefs.GetInt("Aquarium_1"));

        // Leaving and coming back mid-way starts again at the step after the upgrade.
        Load("InteriorUpgrade");
        Assert.True(Active("Canvas/InteriorTutorial/Step2"));
        Assert.False(Active("Canvas/InteriorTutorial/Step0"));
        Click("Canvas/InteriorUpgrades/btn-back");
        // The back button ends the tutorial and saves it as done before the scene changes, which
        // only happens on the next frame.
        Assert.False(TutorialController.isTutorial);
        Assert.Equal(1, PlayerPrefs.GetInt("TutInteriorUpgrade"));
        Host.Frame();
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        Load("InteriorUpgrade");
        Assert.False(TutorialController.isTutorial);
        // Once the tutorial is saved as done, later visits show no tutorial.
        Assert.False(Active("Canvas/InteriorTutorial"));
    }

    // Gems are checked first: too few opens the gems shop, else too few coins the coins shop; nothing is spent.
    [Theory]
    [InlineData(299, 40, "CoinsIAP", "GemsIAP")]
    [InlineData(4000, 2, "GemsIAP", "CoinsIAP")]
    [InlineData(0, 0, "GemsIAP", "CoinsIAP")]
    public void AnUpgradeShortOfCoinsOrGemsOpensTheShopAndSpendsNothing(int coins, int gems, string shop, string other)
    {
        // Each case falls just short: 299 coins against the 300 price, or 2 gems against 3; with
        // both at zero the gems shop wins because gems are checked first.
        Returning(coins: coins, gems: gems);
        Load("InteriorUpgrade");
        Buy(1, "Plants");
        Assert.True(Active("Canvas/" + shop + "(Clone)"));
        Assert.Null(Find("Canvas/" + other + "(Clone)"));
        // The shop opens over the upgrade popup, which stays open.
        Assert.True(Active(Popup));
        Assert.Equal(coins, GlobalFunctions.GetCoins());
        Assert.Equal(gems, GlobalFunctions.GetGems());
        Assert.Equal(0, PlayerPrefs.GetInt("Plants_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("RESTAURANT_1_MAX_INTERIOR_UPGRADES"));
        AssertRoom(1, "Plants", 0);
    }

    // Each level costs what the restaurant's data says; level 3 is the last: no price, no upgrade button.
    [Theory]
    [InlineData(2, "Tables")]
    [InlineData(4, "Aquarium")]
    public void LevelsCostTheirPriceUpToTheLevelThreeCap(int restaurant, string type)
    {
        // Cases cover restaurant 2 and restaurant 4, each with a wallet large enough for all three
        // levels.
        Returning(restaurant, 10000, 100);
        Load("InteriorUpgrade");
        Assert.True(Active(Room + restaurant));
        Assert.False(Active(Room + 1));
        int coins = 10000, gems = 100;
        for (int level = 1; level <= 3; level++)
        {
            // Buying an upgrade gives XP, and an XP level reached on the way pays bonus coins and
            // gems, so the expected wallet takes off the price and adds gained × bonus; for
            // example, a 300-coin level that gains one XP level costs 300 - XPCoinsLevelBonus.
            int xpLevel = GlobalFunctions.GetGameXpLvl();
            Buy(restaurant, type);
            int gained = GlobalFunctions.GetGameXpLvl() - xpLevel;
            coins -= Info(type, level).coins - gained * GameConstant.XPCoinsLevelBonus;
            gems -= Info(type, level).gems - gained * GameConstant.XPGemsLevelBonus;
            Host.Frame();
            Assert.Equal((coins, gems), (GlobalFunctions.GetCoins(), GlobalFunctions.GetGems()));
            AssertRoom(restaurant, type, level);
        }
        Assert.True(Info(type, 3).coins > Info(type, 1).coins);
        // Three levels of one item count as three upgrades.
        Assert.Equal(3, PlayerPrefs.GetInt("RESTAURANT_" + restaurant + "_MAX_INTERIOR_UPGRADES"));

        Click("Canvas/InteriorUpgrades/btn-" + type);
        Host.Run(1);
        Assert.True(Active(Item(restaurant, type) + "/level3"));
        // At level 3 the upgrade button is gone altogether and the price rows are hidden.
        Assert.Null(Find(Item(restaurant, type) + "/level3/btn-upgrade"));
        Assert.False(Active(Item(restaurant, type) + "/Coins") || Active(Item(restaurant, type) + "/Gems"));
        // Three of twelve upgrades are bought, 3/12 = 25%; the fill is checked within a range.
        Assert.Equal("25%", TextOf(Popup + "/Loader/Percentage"));
        Assert.InRange(Find(Popup + "/Loader/Fill").GetComponent<Image>().fillAmount, 0.25f, 0.3f);
    }

    // All twelve upgrades of restaurants 1 to 3 each earn their achievement (17 to 19), shown on the map.
    [Fact]
    public void FullInteriorsOfRestaurantsOneToThreeEarnTheirAchievements()
    {
        // The wallet covers all 36 upgrades, so no shop interrupts the loop.
        Returning(1, 100000, 1000);
        for (int restaurant = 1; restaurant <= 3; restaurant++)
        {
            // Returning unlocked only restaurant 1, so each restaurant is unlocked before its
            // upgrades are bought.
            GlobalFunctions.UnlockRestaurant(restaurant);
            PlayerPrefs.SetInt("currentRestaurant", restaurant);
            Load("InteriorUpgrade");
            // Four items × three levels = 12 upgrades per restaurant.
            foreach (string type in Types)
                for (int level = 1; level <= 3; level++)
                    Buy(restaurant, type);
            Assert.Equal(GameConstant.RESTAURANT_MAX_INTERIOR_UPGRADES[restaurant - 1], PlayerPrefs.GetInt("RESTAURANT_" + restaurant + "_MAX_INTERIOR_UPGRADES"));
        }
        Load("Map");
        // Achievements 17 to 19 are saved as 1 when the map loads; the map tests treat 2 as
        // claimed.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 17, 18, 19 }.Select(i => PlayerPrefs.GetInt("Achievement_" + i)));
        Assert.True(Active("Canvas/btn-achievements/Warning"));
    }
}
