// The Restaurant level's popups: the mission popup with its boosters, win, lose with buy-time,
// pause, the rate popup after a win and the level-start analytics event. A level is ended as play
// leaves it (coins earned, customers gone or clock out) and then judged by RestaurantManager's own
// check.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test opens a Restaurant level as a returning player, ends it through Finish or by setting
/// GameSetting's counters, and asserts the popup state and the saved progress; the static
/// GameSetting and the manager instances carry the level's state between these calls.
/// </summary>
public class LevelEndTests : GameTest
{
    /// <summary>
    /// The mission popup is instantiated, so its absence is tested with Find; Win, Lost and BuyTime
    /// are scene objects that are switched on and off, so they are tested with Active.
    /// </summary>
    const string Mission = "Canvas/MissionPopup(Clone)";
    const string Win = "Canvas/GameWin";
    const string Lost = "Canvas/GameLost";
    const string BuyTime = "Canvas/CustomerBuyTime";

    // A returning player (every tutorial done) opens level of restaurant; the mission popup shows.
    static void Open(int restaurant, int level)
    {
        // The coin count is unused; the call seeds the saved game before the keys below are set.
        GlobalFunctions.GetCoins();
        GlobalFunctions.UnlockRestaurant(restaurant);
        PlayerPrefs.SetInt("currentRestaurant", restaurant);
        PlayerPrefs.SetInt("currentRestaurantLevel", level);
        // Marks the map, interior and this level's tutorials as seen, so the level opens on its
        // mission popup.
        foreach (string key in new[] { "TutMap1", "TutMap2", "TutInteriorUpgrade", "TutRes" + restaurant + "Level" + level })
            PlayerPrefs.SetInt(key, 1);
        Load("Restaurant" + restaurant);
    }

    /// <summary>
    /// Starting from the mission popup leaves the game in play, as the mission test checks.
    /// </summary>
    static void Play(int restaurant, int level)
    {
        Open(restaurant, level);
        Click(Mission + "/btnStart");
    }

    // The first level of restaurant with the given level type in the levels data.
    static int LevelOfType(int restaurant, int type) =>
        GameLevelsDB.instance.restaurantDB[restaurant - 1].levelDB.First(level => level.levelType == type).LevelNumber;

    // Leaves the level as play does when the last customer has gone or the clock ran out, with
    // coins earned, and lets the manager judge it.
    static void Finish(int coins)
    {
        // The coins are set first because the manager's check judges the goal by them.
        GameSetting.Current_Coins = coins;
        // A timed level ends when its clock runs out; any other level ends when every customer has
        // gone, with no customer left to come and as many customers left the tables as the level
        // has.
        if (GameSetting.TIME_LEVEL > 0)
            GameSetting.currentTimeLevel = 0;
        else
        {
            GameTopBar.instance.countCustomer = 0;
            RestaurantManager.instance.CustomersLeftTableNbr = GameSetting.CUS_NUM;
        }
        // The manager's check is what decides between win, buy time and loss.
        RestaurantManager.instance.checkGameWinGameLose();
        Host.Frame();
    }

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MissionPopupShowsGoalAndSellsAndUsesBoosters()
    {
        Open(1, 7);
        Assert.Equal("Level 7", TextOf(Mission + "/LevelTitle"));
        // The popup's goal is the one-star coin threshold.
        Assert.Equal(GameSetting.STAR1.ToString(), TextOf(Mission + "/Goal/coinsGoal"));
        // The game stays paused while the mission popup is shown.
        Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
        // The three boosters cost 20, 30 and 25 gems.
        Assert.Equal(new[] { "20", "30", "25" }, new[] { "noBurnBoost", "profitBoost", "fastCooking" }
            .Select(b => TextOf(Mission + "/Boosters/" + b + "/btn-buy/cost")));
        Click(Mission + "/Boosters/noBurnBoost/btn-buy");
        // Buying the no-burn booster takes 20 gems from the starting gems and gives three uses,
        // after which its buy button hides.
        Assert.Equal(GameConstant.STARTING_GEMS - 20, GlobalFunctions.GetGems());
        Assert.Equal("X3", TextOf(Mission + "/Boosters/noBurnBoost/currentNumber"));
        Assert.False(Active(Mission + "/Boosters/noBurnBoost/btn-buy"));
        // Using one booster drops the count to two, saves it, and turns the no-burn effect on for
        // this level.
        Click(Mission + "/Boosters/noBurnBoost/btn-use");
        Assert.Equal("X2", TextOf(Mission + "/Boosters/noBurnBoost/currentNumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("noBurnBoost"));
        Assert.True(GameSetting.burnBoostActive);
        Click(Mission + "/btnStart");
        Assert.Null(Find(Mission));
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        // Two seconds of play bring in at least one customer, tagged Player.
        Host.Run(2);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Theory]
    [InlineData(1, 4, 0, 0, 0)]
    [InlineData(1, 5, 1, 0, 0)]
    [InlineData(1, 6, 1, 1, 0)]
    [InlineData(2, 1, 1, 1, 1)]
    public void BoostersUnlockByLevelAndOwnedOnesAreUsable(int restaurant, int level, int noBurn, int profit, int fast)
    {
        // The player already owns two profit boosters before the popup opens.
        PlayerPrefs.SetInt("profitBoost", 2);
        Open(restaurant, level);
        string[] boosters = { "noBurnBoost", "profitBoost", "fastCooking" };
        int[] open = { noBurn, profit, fast };
        for (int i = 0; i < 3; i++)
        {
            string booster = Mission + "/Boosters/" + boosters[i];
            // In restaurant 1, level 4 has none of the boosters unlocked, level 5 unlocks no-burn
            // and level 6 unlocks profit too; restaurant 2 level 1 has all three.
            Assert.Equal(open[i] == 0, Active(booster + "/Locker"));
            // An unlocked booster the player owns none of shows its buy button; the owned profit
            // booster shows its use button instead.
            Assert.Equal(open[i] == 1 && i != 1, Active(booster + "/btn-buy"));
            Assert.Equal(open[i] == 1 && i == 1, Active(booster + "/btn-use"));
        }
        if (profit == 1)
            Assert.Equal("X2", TextOf(Mission + "/Boosters/profitBoost/currentNumber"));
    }

    [Fact]
    public void BoosterWithTooFewGemsOpensTheGemsShopAndBuysNothing()
    {
        GlobalFunctions.GetGems();
        // 25 gems is below the profit booster's 30.
        PlayerPrefs.SetInt("Gems", 25);
        Open(2, 1);
        Click(Mission + "/Boosters/profitBoost/btn-buy");
        Assert.True(Active("Canvas/GemsIAP(Clone)"));
        Assert.Equal(25, GlobalFunctions.GetGems());
        Assert.Equal(0, PlayerPrefs.GetInt("profitBoost"));
        Assert.True(Active(Mission + "/Boosters/profitBoost/btn-buy"));
    }

    [Fact]
    public void WinShowsStarsAndRewardsAndNextSavesProgress()
    {
        // An earlier level of this run left its XP, tips and dishes behind; this level starts from none.
        (GameSetting.Current_XP, GameSetting.Current_Bonus, GameSetting.dishesServed) = (20, 3, 4);
        Play(1, 3);
        // The level's own gem reward is read before the win so it can be compared with the popup
        // and the wallet.
        int coins = GlobalFunctions.GetCoins(), gems = GlobalFunctions.GetGems(), levelGems = GameSetting.Current_Gems;
        // Reaching the three-star threshold gives three stars.
        Finish(GameSetting.STAR3);
        Host.Run(2);
        Assert.True(Active(Win));
        Assert.All(new[] { 1, 2, 3 }, star => Assert.True(Active(Win + "/Stars/Star" + star)));
        Assert.Equal(GameSetting.STAR3.ToString(), TextOf(Win + "/Results/Coins"));
        Assert.Equal(levelGems.ToString(), TextOf(Win + "/Results/Gems"));
        Assert.Equal(("0", "0"), (TextOf(Win + "/Results/XP"), TextOf(Win + "/Results/Tips")));
        // The customers are cleared once the level is won.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        Click(Win + "/btnNext");
        Host.Frame();
        Assert.Equal("Map", Scene);
        // The saved record holds 3 stars, the STAR3 coins and the level's gems in its second,
        // third and fifth places.
        Assert.Equal(new[] { 1, 3, GameSetting.STAR3, 0, levelGems, 0, 0 },
            PlayerPrefsX.GetIntArray("Restaurant1_level_3"));
        Assert.Equal(coins + GameSetting.STAR3, GlobalFunctions.GetCoins());
        Assert.Equal(gems + levelGems, GlobalFunctions.GetGems());
        // The count of levels done rises to 1, and so does the count of levels with three stars.
        Assert.Equal(1, PlayerPrefs.GetInt("Restaurant1_NbrLevelsCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("Restaurant1_Stars_3"));
        // The map opens on the kitchen upgrades popup after this win.
        Assert.True(Active("Canvas/KitchenUpgrades(Clone)"));
    }

    [Fact]
    public void WinningTheLastLevelUnlocksTheNextRestaurant()
    {
        // The last level of restaurant 1 is taken from the constant listing each restaurant's
        // level count.
        int last = GameConstant.RESTAURANT_MAX_LEVELS[0];
        Play(1, last);
        Finish(GameSetting.STAR1);
        Click(Win + "/btnNext");
        Host.Frame();
        Assert.Equal("Map", Scene);
        Assert.Equal(2, GlobalFunctions.getUnlockedRestaurant());
        Assert.True(Active("Canvas/UnlockRestaurantComplete(Clone)"));
    }

    [Fact]
    public void DoubleCoinsVideoDoublesTheLevelsRewards()
    {
        Play(1, 2);
        int coins = GlobalFunctions.GetCoins();
        Finish(GameSetting.STAR3);
        int gems = GameSetting.Current_Gems;
        Click(Win + "/DoubleCoinsBtn");
        // The video doubles both the coins and the gems shown, and the button hides so it can be
        // used only once.
        Assert.Equal((2 * GameSetting.STAR3).ToString(), TextOf(Win + "/Results/Coins"));
        Assert.Equal((2 * gems).ToString(), TextOf(Win + "/Results/Gems"));
        Assert.False(Active(Win + "/DoubleCoinsBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("DoubleCoinsVideo"));
        Click(Win + "/btnNext");
        Host.Frame();
        // After this level the Next button leads to the interior scene rather than to the map.
        Assert.Equal("InteriorUpgrade", Scene);
        Assert.Equal(coins + 2 * GameSetting.STAR3, GlobalFunctions.GetCoins());
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    [InlineData(3, 0)]
    public void StarsFollowTheCoinThresholdsAndFewerStarsCostGems(int stars, int gemsLost)
    {
        Play(1, 3);
        int levelGems = GameSetting.Current_Gems;
        // The thresholds are padded with 0 below and int.MaxValue above so each star count has a
        // next threshold.
        int[] goals = { 0, GameSetting.STAR1, GameSetting.STAR2, GameSetting.STAR3, int.MaxValue };
        // The level earns one coin below the next threshold, or the STAR3 threshold itself for
        // three stars: one star earns STAR2 - 1 coins, two stars STAR3 - 1.
        Finish(goals[stars + 1] == int.MaxValue ? goals[stars] : goals[stars + 1] - 1);
        Host.Run(2);
        Assert.Equal(stars, GameSetting.Current_Stars);
        Assert.Equal(stars, new[] { 1, 2, 3 }.Count(star => Active(Win + "/Stars/Star" + star)));
        // One star costs 2 of the level's gems, two stars cost 1 and three stars cost none.
        Assert.Equal((levelGems - gemsLost).ToString(), TextOf(Win + "/Results/Gems"));
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(3, true)]
    public void ReplayingAWonLevelSavesOnlyABetterResult(int stars, bool saved)
    {
        // The earlier result of this level is two stars with 10 coins.
        int[] before = { 1, 2, 10, 5, 1, 3, 4 };
        PlayerPrefsX.SetIntArray("Restaurant1_level_3", before);
        PlayerPrefs.SetInt("Restaurant1_NbrLevelsCompleted", 3);
        // Level 3 is one of the two levels counted as having two stars.
        PlayerPrefs.SetInt("Restaurant1_Stars_2", 2);
        Play(1, 3);
        int coins = GlobalFunctions.GetCoins();
        Finish(stars == 3 ? GameSetting.STAR3 : GameSetting.STAR1);
        Host.Run(2);
        Click(Win + "/btnNext");
        int[] after = PlayerPrefsX.GetIntArray("Restaurant1_level_3");
        // A one-star replay keeps the old record; a three-star replay replaces its stars and
        // coins.
        Assert.Equal(saved ? new[] { 1, 3, GameSetting.STAR3 } : new[] { 1, 2, 10 }, after.Take(3));
        // Only the improvement is paid: STAR3 - 10 coins for the better result, and nothing for
        // the worse one.
        Assert.Equal(saved ? coins + GameSetting.STAR3 - 10 : coins, GlobalFunctions.GetCoins());
        // The better result moves the level from the two-star count (2 to 1) to the three-star
        // count (0 to 1).
        Assert.Equal(saved ? (1, 0) : (2, 0), (PlayerPrefs.GetInt("Restaurant1_Stars_2"), PlayerPrefs.GetInt("Restaurant1_Stars_1")));
        Assert.Equal(saved ? 1 : 0, PlayerPrefs.GetInt("Restaurant1_Stars_3"));
        // Replaying a level already counted as done does not raise the count of levels done.
        Assert.Equal(3, PlayerPrefs.GetInt("Restaurant1_NbrLevelsCompleted"));
    }

    [Fact]
    public void LoseOffersBuyTimeForGemsThenGameLostAndReplay()
    {
        // A level of type 1 is lost by missing the coin goal when it ends.
        int level = LevelOfType(1, 1);
        Play(1, level);
        // One coin short of the goal offers buy time instead of a loss.
        Finish(GameSetting.STAR1 - 1);
        Assert.True(Active(BuyTime));
        Assert.False(Active(Lost));
        Assert.Equal((GameSetting.STAR1 - 1) + "/" + GameSetting.STAR1, TextOf(BuyTime + "/Goal"));
        // Buying time costs 15 gems, and the free video is still on offer.
        Assert.Equal("15", TextOf(BuyTime + "/BuyTime/CustomerCostGems"));
        Assert.True(Active(BuyTime + "/WatchVideo"));
        Assert.False(Active(BuyTime + "/LoseGame"));
        int customers = GameSetting.CUS_NUM;
        Click(BuyTime + "/BuyTime");
        Assert.Equal(GameConstant.STARTING_GEMS - 15, GlobalFunctions.GetGems());
        Assert.False(Active(BuyTime));
        // Buying time adds two customers to the level and resumes play.
        Assert.Equal(customers + 2, GameSetting.CUS_NUM);
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        // Falling short again after buying time goes straight to the lost screen.
        Finish(10);
        Assert.True(Active(Lost));
        Assert.Equal("10", TextOf(Lost + "/Results/Coins"));
        Click(Lost + "/btnReplay");
        Host.Frame();
        Assert.Equal("Restaurant1", Scene);
        Assert.True(Active(Mission));
    }

    [Fact]
    public void BuyTimeVideoContinuesOncePerLevelThenOnlyLosingIsLeft()
    {
        Play(1, 1);
        Finish(0);
        // The video continues the level without spending gems and is counted.
        Click(BuyTime + "/WatchVideo");
        Assert.False(Active(BuyTime));
        Assert.Equal(1, GlobalFunctions.GetCustomerBuyTimeVideo());
        Assert.Equal(GameConstant.STARTING_GEMS, GlobalFunctions.GetGems());
        // After the video has been used, the replayed level no longer offers it.
        Play(1, 1);
        Finish(0);
        Assert.False(Active(BuyTime + "/WatchVideo"));
        Click(BuyTime + "/LoseGame");
        Assert.False(Active(BuyTime));
        Assert.True(Active(Lost));
        Click(Lost + "/btnMap");
        Host.Frame();
        Assert.Equal("Map", Scene);
    }

    [Fact]
    public void BuyTimeWithTooFewGemsOpensTheGemsShopAndSpendsNothing()
    {
        GlobalFunctions.GetGems();
        // 14 gems is one below the 15 needed to buy time.
        PlayerPrefs.SetInt("Gems", 14);
        Play(1, 1);
        Finish(0);
        Click(BuyTime + "/BuyTime");
        Assert.True(Active("Canvas/GemsIAP(Clone)"));
        Assert.True(Active(BuyTime));
        Assert.Equal(14, GlobalFunctions.GetGems());
        // The buy-time flag is not set when the purchase is refused.
        Assert.False(GameSetting.customerBuyTimeActivated);
    }

    // Each level type's own way to lose, and what buying time gives back for it.
    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void LevelTypesLoseTheirOwnWayAndBuyingTimeResumes(int type)
    {
        Play(1, LevelOfType(1, type));
        // With no coins, each type is made to lose its own way: type 2 by its clock running out,
        // type 3 by burned food, type 4 by a customer leaving unserved.
        GameSetting.Current_Coins = 0;
        if (type == 2)
            GameSetting.currentTimeLevel = 0;
        if (type == 3)
            GameSetting.foodBurned = 1;
        if (type == 4)
            GameSetting.customersLeftUnserved = 1;
        // The time is read after the clock is set, so for type 2 it is 0.
        int time = GameSetting.currentTimeLevel;
        RestaurantManager.instance.checkGameWinGameLose();
        Assert.True(Active(BuyTime));
        Assert.Equal(type, GameSetting.gameLoseType);
        Click(BuyTime + "/BuyTime");
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        // On a timed level, buying time gives back about 30 seconds; the range allows for a second
        // of play.
        if (GameSetting.TIME_LEVEL > 0)
            Assert.InRange(GameSetting.currentTimeLevel, time + 29, time + 30);
        // Buying time also clears the burned food and unserved customer counts.
        Assert.Equal(0, GameSetting.foodBurned);
        Assert.Equal(0, GameSetting.customersLeftUnserved);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EveryLevelTypeIsWonByTheCoinGoalWhenItEnds(int type)
    {
        Play(1, LevelOfType(1, type));
        // Reaching the one-star threshold wins every level type, with no buy-time offer.
        Finish(GameSetting.STAR1);
        Assert.True(Active(Win));
        Assert.False(Active(BuyTime));
        Assert.Equal(GameSetting.GameState.isGameWin, GameSetting._gameState);
    }

    [Fact]
    public void PauseStopsTheGameAndContinuesReplaysOrGoesToTheMap()
    {
        Play(1, 2);
        // The sound toggle turns the music on; the pause holds it and continuing plays it again.
        AudioSource music = BackgroundMusic.Instance.audioSource;
        // The level starts with its music stopped.
        Assert.False(music.isPlaying);
        BackgroundMusic.Instance.ClickSound();
        Assert.True(music.isPlaying);
        Click("Canvas/btnPause");
        Assert.False(music.isPlaying);
        Assert.True(Active("Canvas/PauseGame"));
        // Pausing stops time altogether.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
        Click("Canvas/PauseGame/btnContinue");
        Host.Frame();
        Assert.True(music.isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.False(Active("Canvas/PauseGame"));
        Click("Canvas/btnPause");
        Assert.True(Active("Canvas/PauseGame"));
        Click("Canvas/PauseGame/btnContinue");
        // The level is loaded again while it is still running.
        Play(1, 2);
        // The toggle's setting is kept: the reloaded level plays music until it is toggled off.
        Assert.True(BackgroundMusic.Instance.audioSource.isPlaying);
        BackgroundMusic.Instance.ClickSound();
        Assert.False(BackgroundMusic.Instance.audioSource.isPlaying);
        Click("Canvas/btnPause");
        // Replaying from the pause reloads the level on its mission popup and restores normal
        // time.
        Click("Canvas/PauseGame/btnReplay");
        Host.Frame();
        Assert.Equal("Restaurant1", Scene);
        Assert.True(Active(Mission));
        Assert.Equal(1f, Time.timeScale);
        Click(Mission + "/btnStart");
        Click("Canvas/btnPause");
        // Leaving for the map from the pause also restores normal time.
        Click("Canvas/PauseGame/btnMap");
        Host.Frame();
        Assert.Equal("Map", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(5, false, true)]
    [InlineData(10, false, true)]
    [InlineData(4, false, false)]
    [InlineData(5, true, false)]
    public void RatePopupFollowsAWinOfEveryFifthLevel(int level, bool rated, bool shown)
    {
        // A saved Rating key stops the rate popup for good.
        if (rated)
            PlayerPrefs.SetInt("Rating", 1);
        Play(1, level);
        Finish(GameSetting.STAR1);
        // Levels 5 and 10 show the popup after a win and level 4 does not.
        Assert.Equal(shown, Active("Canvas/RateUs(Clone)"));
    }

    // After a win past level 5 the sous chef pack is offered now and then, until it is bought.
    [Fact]
    public void WinOffersTheSousChefPackThatOnlyAPaidAnswerGrants()
    {
        // The offer only comes now and then, so level 6 is won up to 50 times until it shows.
        for (int tries = 0; tries < 50 && !Active("Canvas/SousChefPack(Clone)"); tries++)
        {
            Play(1, 6);
            Finish(GameSetting.STAR1);
        }
        const string Pack = "Canvas/SousChefPack(Clone)";
        Host.Frame();
        Assert.Equal(("4500", "9.99"), (TextOf(Pack + "/Coins"), TextOf(Pack + "/btn-buy/Price")));
        Assert.Equal("X3", TextOf(Pack + "/noBurnBoost"));
        int coins = GlobalFunctions.GetCoins();
        // Clicking buy with no answer from the store grants nothing and leaves the pack open.
        Click(Pack + "/btn-buy");
        Assert.Equal(coins, GlobalFunctions.GetCoins());
        Assert.True(Active(Pack));
        // A purchase is fulfilled with a product carrying the pack's store id.
        Find(Pack).GetComponent<SousChefPack>().Fulfill(new UnityEngine.Purchasing.Product(GameConstant.IAP_SOUSCHEF_PACK));
        Host.Frame();
        // The pack adds 4500 coins and three fast-cooking boosters, closes, and saves WinPromoIap
        // so it is not offered again.
        Assert.Equal(coins + 4500, GlobalFunctions.GetCoins());
        Assert.Equal(3, PlayerPrefs.GetInt("fastCookBoost"));
        Assert.Null(Find(Pack));
        Assert.True(PlayerPrefs.HasKey("WinPromoIap"));
    }

    [Fact]
    public void StartingTheLevelLogsItsAnalyticsEvent()
    {
        Open(2, 3);
        // The event is caught by redirecting the console while start is clicked; finally puts the
        // console back even if the click throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Click(Mission + "/btnStart");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Analytics: Restaurant2_Level3", log.ToString());
    }
}
