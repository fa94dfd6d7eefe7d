// The Map scene's extras: achievements, shop and promo packs, rewarded video, Facebook rewards, the
// rate popup, settings, cross promo and the daily reward sign, driven as a returning player.
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Velnotia.CrossPromo;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so each test's cross-promo
/// setting and files are removed before the next test.
/// </summary>
public class MapExtrasTests : GameTest, IDisposable
{
    /// <summary>
    /// The map reads the cross-promo descriptor address from this environment variable; without it
    /// the cross promo stays off.
    /// </summary>
    const string PromoSetting = "CROSSPROMO_DESCRIPTOR_URL";
    /// <summary>
    /// ServePromo sets this; it stays null in tests that serve no promo.
    /// </summary>
    string promoFolder;

    public void Dispose()
    {
        // Clearing the variable keeps the next test free of cross promo.
        Environment.SetEnvironmentVariable(PromoSetting, null);
        if (promoFolder == null)
            return;
        Directory.Delete(promoFolder, true);
        // The cached promo icon is deleted too, so File.Exists checks in later tests start from
        // nothing.
        File.Delete(Utils.GetImagePath());
    }

    // A returning player: the game seeded and the map tutorial done.
    static void ReturningPlayer()
    {
        // The coin count is unused; the call seeds the saved game before the tutorial keys are
        // set.
        GlobalFunctions.GetCoins();
        PlayerPrefs.SetInt("TutMap1", 1);
        PlayerPrefs.SetInt("TutMap2", 1);
    }

    static void Map()
    {
        ReturningPlayer();
        Load("Map");
    }

    /// <summary>
    /// The wallet as a (coins, gems) pair, so before and after can be compared in one assertion.
    /// </summary>
    static (int, int) Wallet() => (GlobalFunctions.GetCoins(), GlobalFunctions.GetGems());

    // The store's paid answer: a Product handed to the button's purchase-complete event.
    static void Pay(string button)
    {
        var iap = Find(button).GetComponent<IAPButton>();
        // This does what a successful store purchase does: it raises the button's
        // purchase-complete event with a product of the button's own id.
        iap.onPurchaseComplete.Invoke(new Product(iap.productId));
        Host.Frame();
    }

    // What the game logged while action ran.
    static string Logged(Action action)
    {
        // The console is put back in finally, so a throwing action does not leave the rest of the
        // run redirected.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void AchievementsShowTheSignListAndClaim()
    {
        ReturningPlayer();
        // 600 total coins in restaurant 1 meets the condition of achievement 11, which raises the
        // sign on load.
        PlayerPrefs.SetInt("Restaurant1_totalCoins", 600);
        Load("Map");
        Assert.True(Active("Canvas/btn-achievements/Warning"));
        Click("Canvas/btn-achievements");
        Assert.False(Active("Canvas/btn-achievements/Warning"));
        const string entry = "Canvas/Achievements/List/Achievement_11/";
        // Achievement 11 pays 300 coins, 4 gems and 60 XP.
        Assert.Equal(new[] { "300", "4", "60" }, new[] { TextOf(entry + "Coins/CoinsTxt"), TextOf(entry + "Gems/GemsTxt"), TextOf(entry + "badgeXp/Value") });
        Assert.True(Active(entry + "btn-claim"));
        // Achievement 12 is not yet earned, so its claim button shows its off state.
        Assert.True(Active("Canvas/Achievements/List/Achievement_12/btn-claim-off"));
        var (coins, gems) = Wallet();
        Click(entry + "btn-claim");
        Assert.Equal((coins + 300, gems + 4), Wallet());
        Assert.Equal(60, PlayerPrefs.GetInt("GameXP"));
        // A claimed achievement is saved as 2, where an earned one is saved as 1.
        Assert.Equal(2, PlayerPrefs.GetInt("Achievement_11"));
        Assert.True(Active(entry + "btn-ok"));
        Assert.False(Active(entry + "btn-claim"));
        Assert.Equal((coins + 300).ToString(), TopMenuMap.instance.txtCoins.text);
        Host.Run(1f);
        // The coin effect spawned by the claim is gone after a second.
        Assert.Null(Find("Canvas/CoinEffect(Clone)"));
    }

    [Theory]
    [InlineData("currentRestaurantLevel", 10, 1)]
    [InlineData("Restaurant1_totalCustomers", 100, 4)]
    [InlineData("Restaurant1_totalDishes", 200, 7)]
    [InlineData("UnlockedRestaurant", 4, 10)]
    [InlineData("Restaurant1_totalGems", 20, 14)]
    [InlineData("RESTAURANT_2_MAX_INTERIOR_UPGRADES", 12, 18)]
    [InlineData("RESTAURANT_3_MAX_KITCHEN_UPGRADES", 14, 22)]
    [InlineData("FirstIapPurchase", 1, 23)]
    public void AchievementConditionsRaiseTheSign(string key, int value, int achievement)
    {
        ReturningPlayer();
        // Achievement 0 is marked as claimed, so the first load shows no sign.
        PlayerPrefs.SetInt("Achievement_0", 2);
        Load("Map");
        Assert.False(Active("Canvas/btn-achievements/Warning"));
        // Each case's value meets one achievement but not the one after it: reaching level 10
        // earns achievement 1 and not 2.
        PlayerPrefs.SetInt(key, value);
        Load("Map");
        Assert.True(Active("Canvas/btn-achievements/Warning"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_" + achievement));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement_" + (achievement + 1)));
        // Claiming the achievement clears the sign on the next load.
        PlayerPrefs.SetInt("Achievement_" + achievement, 2);
        Load("Map");
        Assert.False(Active("Canvas/btn-achievements/Warning"));
    }

    [Fact]
    public void ShopPurchaseAnsweredUnpaidGrantsNothingAndPaidGrantsThePack()
    {
        Map();
        var (coins, gems) = Wallet();
        Click("Canvas/btn-gemsiap");
        const string shop = "Canvas/GemsIAP(Clone)/";
        // The smaller pack shows 100 gems for 2.99 and the restaurant pack 1,000 gems for 24.99.
        Assert.Equal(new[] { "100", "1,000", "2.99", "24.99" }, new[] { TextOf(shop + "Gems2/Amount"), TextOf(shop + "Restaurant/Gems"),
            TextOf(shop + "Gems2/btn-buy/Price"), TextOf(shop + "Restaurant/btn-buy/Price") });
        // A click without the store's answer changes nothing and records no purchase.
        Click(shop + "Gems2/btn-buy");
        Assert.Equal((coins, gems), Wallet());
        Assert.False(PlayerPrefs.HasKey("FirstIapPurchase"));
        Pay(shop + "Gems2/btn-buy");
        Pay(shop + "Restaurant/btn-buy");
        // The two packs together add 20000 coins and 1100 gems, and the first purchase is
        // recorded.
        Assert.Equal((coins + 20000, gems + 1100), Wallet());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstIapPurchase"));
        Click(shop + "btn-close");
        Assert.Null(Find("Canvas/GemsIAP(Clone)"));
    }

    [Theory]
    [InlineData("StarterPack", 4000, 200, "4.99", "MapPromoIap", 0)]
    [InlineData("KitchenPack", 10000, 500, "14.99", "KitchenPromoIap", 3)]
    [InlineData("WeekendPromo", 1500, 150, "2.99", "MapPromoWeekendIap", 0)]
    public void PromoPacksOnlyAPaidAnswerGrantsAndCloses(string pack, int coins, int gems, string price, string bought, int boosts)
    {
        Map();
        var before = Wallet();
        // The map button is named after the pack in lower case, as in btn-starterpack.
        Click("Canvas/btn-" + pack.ToLowerInvariant());
        string popup = "Canvas/" + pack + "(Clone)";
        Assert.Equal((coins.ToString(), price), (TextOf(popup + "/Coins"), TextOf(popup + "/btn-buy/Price")));
        Click(popup + "/btn-buy");
        Assert.Equal(before, Wallet());
        Assert.True(Active(popup));
        Pay(popup + "/btn-buy");
        Assert.Equal((before.Item1 + coins, before.Item2 + gems), Wallet());
        Assert.Equal(1, PlayerPrefs.GetInt(bought));
        // Of these packs only the kitchen pack also gives three no-burn boosters.
        Assert.Equal(boosts, PlayerPrefs.GetInt("noBurnBoost"));
        Assert.Null(Find(popup));
    }

    static string ShownPack()
    {
        // Returns the first pack popup found active, or null if none is shown.
        foreach (string pack in new[] { "StarterPack", "KitchenPack", "WeekendPromo" })
            if (Active("Canvas/" + pack + "(Clone)"))
                return pack;
        return null;
    }

    [Fact]
    public void PromoPacksShowOnTheMapUntilBought()
    {
        ReturningPlayer();
        // Level 6 is reached, and the pack shown is random, so the map is loaded up to 30 times
        // until one appears.
        PlayerPrefs.SetInt("currentRestaurantLevel", 6);
        string shown = null;
        for (int i = 0; i < 30 && shown == null; i++)
        {
            Load("Map");
            shown = ShownPack();
        }
        Assert.NotNull(shown);
        Click("Canvas/" + shown + "(Clone)/btn-close");
        Assert.Null(ShownPack());
        // Once all three packs are saved as bought, none appears over 30 loads.
        foreach (string key in new[] { "MapPromoIap", "KitchenPromoIap", "MapPromoWeekendIap" })
            PlayerPrefs.SetInt(key, 1);
        for (int i = 0; i < 30; i++)
        {
            Load("Map");
            Assert.Null(ShownPack());
        }
    }

    [Fact]
    public void RewardedVideoGivesCoinsAndGemsThreeTimesPerTwoHours()
    {
        Map();
        var (coins, gems) = Wallet();
        // Three videos pay 200 coins and 2 gems each: 600 coins and 6 gems.
        for (int i = 0; i < 3; i++)
        {
            Click("Canvas/btn-watchvideo");
            Assert.Equal("200", TextOf("Canvas/WatchVideo(Clone)/Coins/CoinsTxt"));
            Click("Canvas/WatchVideo(Clone)/btn-watch");
        }
        Assert.Equal((coins + 600, gems + 6), Wallet());
        // A fourth request is refused, and its Ok button closes the popup without a reward.
        Click("Canvas/btn-watchvideo");
        Assert.Equal("You watched too many ads, try again in 2 hours", TextOf("Canvas/WatchVideo(Clone)/TopText"));
        Assert.Equal("Ok", TextOf("Canvas/WatchVideo(Clone)/btn-watch/Text"));
        Click("Canvas/WatchVideo(Clone)/btn-watch");
        Assert.Equal((coins + 600, gems + 6), Wallet());
        Assert.Null(Find("Canvas/WatchVideo(Clone)"));
    }

    [Theory]
    [InlineData(0.5, "2 hours", 0)]
    [InlineData(1.5, "1 hours", 0)]
    [InlineData(2.5, null, 200)]
    public void RewardedVideoWindowEndsAfterTwoHours(double hoursAgo, string wait, int reward)
    {
        ReturningPlayer();
        // Three videos, the limit, were watched hoursAgo hours ago; the time is saved as UTC
        // ticks.
        PlayerPrefs.SetInt("RewardedVideoCount", 3);
        PlayerPrefs.SetString("RewardedVideoTime", DateTime.UtcNow.AddHours(-hoursAgo).Ticks.ToString());
        Load("Map");
        int coins = GlobalFunctions.GetCoins();
        Click("Canvas/btn-watchvideo");
        string top = TextOf("Canvas/WatchVideo(Clone)/TopText");
        // The wait is rounded up to whole hours: watched 0.5 hours ago leaves 1.5 hours, shown as
        // 2, and 1.5 hours ago leaves 0.5, shown as 1.
        Assert.Equal(wait != null, top.EndsWith("try again in " + wait));
        Click("Canvas/WatchVideo(Clone)/btn-watch");
        Assert.Equal(coins + reward, GlobalFunctions.GetCoins());
        // Once the two hours are over the video pays again and the count restarts at 1.
        Assert.Equal(reward == 0 ? 3 : 1, PlayerPrefs.GetInt("RewardedVideoCount"));
    }

    [Fact]
    public void FacebookRewardsLikeLoginShareAndInviteOnce()
    {
        Map();
        var (coins, gems) = Wallet();
        Click("Canvas/btn-fbfree");
        const string fb = "Canvas/FBFree(Clone)/";
        Assert.Equal("400", TextOf(fb + "Invite/Coins"));
        string[] buttons = { "Like/btn-like", "Login/btn-login", "Share/btn-share", "Invite/btn-invite" };
        // The four rewards add up to 1000 coins, and 7 gems come with them.
        int[] coinRewards = { 200, 100, 300, 400 };
        for (int i = 0; i < 4; i++)
        {
            Click(fb + buttons[i]);
            Assert.Equal(coinRewards[i].ToString(), TextOf("Canvas/RewardPopup(Clone)/Coins/CoinsValue"));
            Click("Canvas/RewardPopup(Clone)/btn-ok");
        }
        Assert.True(FB.IsLoggedIn);
        Assert.Equal((coins + 1000, gems + 7), Wallet());
        // Logging in again logs the player out.
        Click(fb + "Login/btn-login");
        Assert.False(FB.IsLoggedIn);
        // A second pass over all four buttons pays nothing and shows no reward popup, though the
        // login button still logs in.
        foreach (string button in buttons)
            Click(fb + button);
        Assert.True(FB.IsLoggedIn);
        Assert.Equal((coins + 1000, gems + 7), Wallet());
        Assert.Null(Find("Canvas/RewardPopup(Clone)"));
        Click(fb + "btn-close");
        Click("Canvas/btn-fbfree");
        Assert.Equal(("Log Out", "Liked"), (TextOf(fb + "Login/btn-login/Text"), TextOf(fb + "Like/btn-like/Text")));
    }

    [Theory]
    [InlineData("btn-rate", true, true)]
    [InlineData("btn-later", false, false)]
    [InlineData("btn-never", true, false)]
    public void RatePopupRateLaterOrNever(string button, bool stopsAsking, bool opensStore)
    {
        Map();
        // The rate popup is spawned from Resources under the Canvas, as the game would after a
        // win.
        var popup = UnityEngine.Object.Instantiate(Resources.Load("Game/RateUs") as GameObject);
        popup.transform.SetParent(Find("Canvas").transform, false);
        string log = Logged(() => Click("Canvas/RateUs(Clone)/" + button));
        // Only Rate opens the store page; Rate and Never both save Rating, so the game stops
        // asking, while Later does not.
        Assert.Equal(opensStore, log.Contains("OpenURL: https://play.google.com/store/apps/details?id="));
        Assert.Equal(stopsAsking, PlayerPrefs.HasKey("Rating"));
        Assert.Null(Find("Canvas/RateUs(Clone)"));
    }

    [Fact]
    public void SettingsSetSoundAndMusicVolume()
    {
        Map();
        // A fresh install plays at full volume.
        Assert.Equal((1f, 1f), (SoundMap.instance.MapMusic.volume, SettingSoundMusic.volumSound));
        Click("Canvas/btn-settings");
        Assert.Equal(1f, Find("Canvas/Settings/SliderMusic").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal("", Do("slide Canvas/Settings/SliderMusic 0.4"));
        Assert.Equal("", Do("slide Canvas/Settings/SliderSound 0.7"));
        // The music slider changes the map music at once, and the value is kept after the map
        // reloads.
        Assert.Equal(0.4f, SoundMap.instance.MapMusic.volume);
        Click("Canvas/Settings/btn-close");
        Assert.False(Active("Canvas/Settings"));
        Load("Map");
        Assert.Equal(0.4f, SoundMap.instance.MapMusic.volume);
        Click("Canvas/btn-settings");
        // The sound slider's value is applied to the sound manager's audio on the next load.
        Assert.Equal(0.7f, SoundManager.instance.audio.volume);
        Assert.Equal(0.7f, Find("Canvas/Settings/SliderSound").GetComponent<UnityEngine.UI.Slider>().value);
    }

    // Serves a descriptor (enabled or not) and its icon from a temp folder; returns the descriptor's file:// address.
    string ServePromo(bool enabled, bool withIcon = true)
    {
        // Each call makes its own folder, which Dispose removes.
        promoFolder = Path.Combine(Path.GetTempPath(), "promo-" + Guid.NewGuid());
        Directory.CreateDirectory(promoFolder);
        string icon = Path.Combine(promoFolder, "icon.png");
        if (withIcon)
            File.WriteAllBytes(icon, new byte[] { 137, 80, 78, 71 });
        string descriptor = Path.Combine(promoFolder, "descriptor.json");
        // The descriptor gives the enabled flag, a frame colour and the Android app's title, icon
        // address and store id.
        File.WriteAllText(descriptor, "{\"IsEnabled\": " + (enabled ? "true" : "false") + ", \"FrameColor\": \"#FF8800\", \"App-Android\": "
            + "{\"AppTitle\": \"Other Game\", \"IconUrl\": \"" + new Uri(icon).AbsoluteUri + "\", \"Id\": \"com.example.other\"}}");
        // Any cached icon is deleted so that a later file means a fresh download.
        File.Delete(Utils.GetImagePath());
        return new Uri(descriptor).AbsoluteUri;
    }

    [Fact]
    public void CrossPromoFetchesDescriptorAndIconThenOpensTheStorePage()
    {
        Environment.SetEnvironmentVariable(PromoSetting, ServePromo(true));
        ReturningPlayer();
        // The map raises the ShowMoreGames count on each load with cross promo, here from 5 to 6.
        PlayerPrefs.SetInt("ShowMoreGames", 5);
        Load("Map");
        Host.Run(0.2f);
        Assert.Equal(6, PlayerPrefs.GetInt("ShowMoreGames"));
        Assert.Equal(File.ReadAllBytes(Path.Combine(promoFolder, "icon.png")), File.ReadAllBytes(Utils.GetImagePath()));
        Click("Canvas/CrossPromo/btn-moregames");
        Assert.True(Active("Canvas/CrossPromo/PromoWindow/PlayBtn"));
        Assert.NotNull(Find("Canvas/CrossPromo/PromoWindow/PromoImage").GetComponent<UnityEngine.UI.Image>().sprite);
        string log = Logged(() => Click("Canvas/CrossPromo/PromoWindow/PlayBtn"));
        // The play button opens the store page for the descriptor's app id and records the click.
        Assert.Contains("OpenURL: market://details?id=com.example.other", log);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowMoreGamesBtnClicked"));
    }

    [Theory]
    [InlineData("enabled", true, true)]
    [InlineData("disabled", false, true)]
    [InlineData("no descriptor", false, false)]
    [InlineData("no icon", false, false)]
    public void CrossPromoDescriptorEnabledDisabledOrFailed(string served, bool playable, bool shown)
    {
        // The descriptor is enabled except in the disabled case, and the icon is written except in
        // the no-icon case.
        string url = ServePromo(served != "disabled", served != "no icon");
        // The suffix points the address at a file that does not exist.
        if (served == "no descriptor")
            url += ".missing";
        Environment.SetEnvironmentVariable(PromoSetting, url);
        Map();
        Host.Run(0.2f);
        // Play is offered and the icon cached only when the descriptor is enabled and the icon is
        // fetched.
        Assert.Equal(playable, Find("Canvas/CrossPromo/PromoWindow/PlayBtn").activeSelf);
        Assert.Equal(playable, File.Exists(Utils.GetImagePath()));
        // AdShown is set once a descriptor is read, enabled or not, and stays false when the fetch
        // fails.
        Assert.Equal(shown, CrossPromoController.AdShown);
    }

    [Fact]
    public void CrossPromoStaysOffWithoutTheSetting()
    {
        Map();
        Host.Run(0.2f);
        Assert.False(Active("Canvas/CrossPromo"));
        // With no setting, the map does not touch the ShowMoreGames count.
        Assert.False(PlayerPrefs.HasKey("ShowMoreGames"));
    }

    [Fact]
    public void DailyRewardSignShowsUntilClaimedForTheDay()
    {
        Map();
        Assert.True(Active("Canvas/btn-dailyreward/Warning"));
        Click("Canvas/btn-dailyreward");
        // Claiming clears the sign, and it stays off on reload within the same day.
        Assert.False(Active("Canvas/btn-dailyreward/Warning"));
        Load("Map");
        Assert.False(Active("Canvas/btn-dailyreward/Warning"));
        // A last claim 1.5 days ago, saved as a round-trip date, raises the sign again.
        PlayerPrefs.SetString("DailyRewardsLastClaim", DateTime.UtcNow.AddDays(-1.5).ToString("o"));
        Load("Map");
        Assert.True(Active("Canvas/btn-dailyreward/Warning"));
    }
}
