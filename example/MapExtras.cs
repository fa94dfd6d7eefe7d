// The Map scene's extras: the shop and promo prefabs with their store buttons, the reward fly effects,
// the rate popup, and under the Map's Canvas the achievements, daily reward sign, settings, rewarded
// video, Facebook rewards, shop and pack buttons and the cross promo window.
using System;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Velnotia.CrossPromo;
using B = Build; // the scene builder (the name Build is this class's method)

/// <summary>
/// Builds the Map's purchase and promo prefabs and the extra controls under its Canvas. Register
/// must run before Build, because Build loads the registered prefabs back through Resources.Load.
/// </summary>
public static class MapExtras
{
    /// <summary>
    /// Prefix of every store product id: Buy appends the short product name, so the first coins
    /// pack gets this prefix followed by coins1.
    /// </summary>
    const string Store = "com.cook.cookinggamespro.";

    /// <summary>
    /// Hands each prefab builder to the host under the Resources path that other code loads, such
    /// as the five shop paths that Build opens from the map's shop buttons.
    /// </summary>
    public static void Register()
    {
        // Both currency shops share Shop. The first argument sets the product and field kind and
        // the second the node prefix, so the gems shop gets nodes Gems1 to Gems3 selling gems1 to
        // gems3.
        Host.RegisterPrefab("Game/CoinsIAP", root => Shop(root, "coins", "Coins"));
        Host.RegisterPrefab("Game/GemsIAP", root => Shop(root, "gems", "Gems"));
        Host.RegisterPrefab("Game/StarterPack", root =>
        {
            var pack = root.AddComponent<StarterPack>();
            pack.PriceCoins = B.Text(root, "Coins");
            pack.PriceGems = B.Text(root, "Gems");
            // The price label is a child of the buy button's node, so the IAPButton and Button
            // that Buy adds sit on the parent of this text.
            pack.PriceStarter = B.Text(root, "btn-buy/Price");
            Buy(root, "btn-buy", pack, "beginnerpack");
            B.Button(root, "btn-close", pack, "ClosePopup");
        });
        Host.RegisterPrefab("Game/KitchenPack", root =>
        {
            var pack = root.AddComponent<KitchenPack>();
            pack.PriceCoins = B.Text(root, "Coins");
            pack.PriceGems = B.Text(root, "Gems");
            pack.noBurnBoostTxt = B.Text(root, "noBurnBoost");
            pack.profitBoostTxt = B.Text(root, "profitBoost");
            pack.fastCookBoostTxt = B.Text(root, "fastCookBoost");
            pack.PriceSous = B.Text(root, "btn-buy/Price");
            Buy(root, "btn-buy", pack, "kitchenpack");
            B.Button(root, "btn-close", pack, "ClosePopup");
        });
        Host.RegisterPrefab("Game/WeekendPromo", root =>
        {
            var pack = root.AddComponent<WeekendPromo>();
            pack.PriceCoins = B.Text(root, "Coins");
            pack.PriceGems = B.Text(root, "Gems");
            pack.PriceSous = B.Text(root, "btn-buy/Price");
            Buy(root, "btn-buy", pack, "weekendpromo");
            // Unlike the other packs, the promo closes through a PopupShowHide whose popup is the
            // prefab root itself, not through a close method on its own script.
            Opener(root, "btn-close", root, "hidePopup");
        });
        // All three reward effects are built alike: one Star image whose StarEffect has its time
        // set to 0.5.
        foreach (string effect in new[] { "CoinEffect", "XpEffect", "GemsEffect" })
            Host.RegisterPrefab("Game/" + effect, root =>
            {
                B.Image(root, "Star").gameObject.AddComponent<StarEffect>().time = 0.5f;
            });
        Host.RegisterPrefab("Game/RateUs", root =>
        {
            var rating = root.AddComponent<RatingPopup>();
            B.Button(root, "btn-rate", rating, "rateApp");
            B.Button(root, "btn-later", rating, "closePopup");
            B.Button(root, "btn-never", rating, "hateApp");
        });
    }

    // The coins or gems shop: three amounts of its kind and the three packs, each bought through the store.
    static void Shop(GameObject root, string kind, string name)
    {
        var shop = root.AddComponent<CoinsGemsPopup>();
        // Amount and price labels are gathered in arrays first, so one loop builds both kinds; any
        // kind other than coins fills the gems fields, and the other kind's fields stay unassigned
        // on this prefab.
        var amounts = new Text[3];
        var prices = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // For i = 0 and name Coins this makes Coins1/Amount, Coins1/btn-buy/Price and the buy
            // button Coins1/btn-buy selling coins1.
            amounts[i] = B.Text(root, name + (i + 1) + "/Amount");
            prices[i] = B.Text(root, name + (i + 1) + "/btn-buy/Price");
            Buy(root, name + (i + 1) + "/btn-buy", shop, kind + (i + 1));
        }
        if (kind == "coins")
            (shop.coins1Text, shop.coins2Text, shop.coins3Text, shop.coins1Price, shop.coins2Price, shop.coins3Price)
                = (amounts[0], amounts[1], amounts[2], prices[0], prices[1], prices[2]);
        else
            (shop.gems1Text, shop.gems2Text, shop.gems3Text, shop.gems1Price, shop.gems2Price, shop.gems3Price)
                = (amounts[0], amounts[1], amounts[2], prices[0], prices[1], prices[2]);
        // The kitchen, restaurant and megachef bundles appear in both shops with the same product
        // names, each sold through Buy like the amounts above.
        shop.kitchenCoinsText = B.Text(root, "Kitchen/Coins");
        shop.kitchenGemsText = B.Text(root, "Kitchen/Gems");
        shop.kitchenPrice = B.Text(root, "Kitchen/btn-buy/Price");
        Buy(root, "Kitchen/btn-buy", shop, "kitchenpack");
        shop.restaurantCoinsText = B.Text(root, "Restaurant/Coins");
        shop.restaurantGemsText = B.Text(root, "Restaurant/Gems");
        shop.restaurantPrice = B.Text(root, "Restaurant/btn-buy/Price");
        Buy(root, "Restaurant/btn-buy", shop, "restaurantpack");
        shop.megachefCoinsText = B.Text(root, "Megachef/Coins");
        shop.megachefGemsText = B.Text(root, "Megachef/Gems");
        shop.megachefPrice = B.Text(root, "Megachef/btn-buy/Price");
        Buy(root, "Megachef/btn-buy", shop, "megachefpack");
        B.Button(root, "btn-close", shop, "ClosePopup");
    }

    // A store button: the IAP button buys its product; a completed purchase goes to the popup's Fulfill.
    public static void Buy(GameObject popup, string path, MonoBehaviour fulfill, string product)
    {
        // Both parts of a store button share one node: the IAPButton holds the product id and the
        // completion event, and the Button on the same node starts the purchase.
        var iap = B.Add<IAPButton>(popup, path);
        iap.productId = Store + product;
        // Fulfill is wired with no argument, on the script passed in, which in every caller here
        // is the popup's own component.
        iap.onPurchaseComplete.AddPersistentListener(fulfill, "Fulfill");
        B.Button(popup, path, iap, "PurchaseProduct");
    }

    // A button with a PopupShowHide for popup, calling method on it.
    static Button Opener(GameObject parent, string path, GameObject popup, string method)
    {
        // The PopupShowHide is added before the Button on the same node; the returned Button lets
        // callers append more click listeners, which then run after the popup call.
        var opener = B.Add<PopupShowHide>(parent, path);
        opener.PopupToShow = popup;
        return B.Button(parent, path, opener, method);
    }

    public static void Build(GameObject canvas)
    {
        Achievements(canvas);
        // Daily reward: the plug-in's window is reduced to its claim, taken by the button that shows the sign.
        var daily = B.Add<DailyRewardWarning>(canvas, "btn-dailyreward");
        // The warning sign starts hidden; a click on the button first calls hideWarningSign and
        // then ClaimPrize on the DailyRewards object, in the order the listeners were added.
        daily.warningSign = B.Node(canvas, "btn-dailyreward/Warning", false);
        B.Button(canvas, "btn-dailyreward", daily, "hideWarningSign")
            .onClick.AddPersistentListener(B.Add<DailyRewards>(canvas, "DailyRewards"), "ClaimPrize");

        // Settings: the two volume sliders, which SettingSoundMusic wires when the panel first opens.
        var settings = B.Node(canvas, "Settings", false);
        // The settings panel is a scene object created inactive; its close and open buttons both
        // target that same object, with hideWithoutDestroy and showWithoutInstance rather than
        // showPopup.
        var volume = settings.AddComponent<SettingSoundMusic>();
        volume.sliderSound = B.Add<Slider>(settings, "SliderSound");
        volume.sliderMusic = B.Add<Slider>(settings, "SliderMusic");
        Opener(settings, "btn-close", settings, "hideWithoutDestroy");
        Opener(canvas, "btn-settings", settings, "showWithoutInstance");

        Opener(canvas, "btn-watchvideo", Host.Prefab("WatchVideo", WatchVideo), "showPopup");
        Opener(canvas, "btn-fbfree", FacebookPopup(), "showPopup");
        // Button names are btn- plus the lower-case prefab name, so the prefab at Game/CoinsIAP
        // opens from btn-coinsiap.
        foreach (string shop in new[] { "CoinsIAP", "GemsIAP", "StarterPack", "KitchenPack", "WeekendPromo" })
            Opener(canvas, "btn-" + shop.ToLowerInvariant(), Resources.Load("Game/" + shop) as GameObject, "showPopup");
        CrossPromo(canvas);
    }

    // The achievements panel (24 entries) and the button that opens it, which shows the new-achievement sign.
    static void Achievements(GameObject canvas)
    {
        var panel = B.Node(canvas, "Achievements", false);
        var list = panel.AddComponent<Achievements>();
        // One entry for each row of the first dimension of GameConstant.AchievementList, so the
        // panel's size follows that table.
        list.AchievementsArray = new GameObject[GameConstant.AchievementList.GetLength(0)];
        for (int i = 0; i < list.AchievementsArray.Length; i++)
        {
            var entry = B.Node(panel, "List/Achievement_" + i);
            B.Text(entry, "badgeXp/Value");
            B.Text(entry, "Gems/GemsTxt");
            B.Text(entry, "Coins/CoinsTxt");
            // processClaim gets the claim button's own node as argument; Build.Node finds the node
            // that the Button call just made, so no second btn-claim is created.
            B.Button(entry, "btn-claim", list, "processClaim", B.Node(entry, "btn-claim"));
            // Of the three claim states, btn-ok starts hidden while btn-claim and btn-claim-off
            // start shown.
            B.Node(entry, "btn-ok", false);
            B.Node(entry, "btn-claim-off");
            list.AchievementsArray[i] = entry;
        }
        Opener(panel, "btn-close", panel, "hideWithoutDestroy");
        var warning = B.Add<AchievementWarning>(canvas, "btn-achievements");
        warning.achievementWarning = B.Node(canvas, "btn-achievements/Warning", false);
        // The opener's showWithoutInstance listener is added first, so the panel is shown before
        // the warning sign is hidden.
        Opener(canvas, "btn-achievements", panel, "showWithoutInstance").onClick.AddPersistentListener(warning, "hideWarningSign");
    }

    static void WatchVideo(GameObject root)
    {
        var video = root.AddComponent<WatchVideo>();
        // Only the top text and the button label get starting words; the coins and gems labels
        // start empty.
        video.topTxt = B.Text(root, "TopText", "Watch a video and get");
        video.coins = B.Text(root, "Coins/CoinsTxt");
        video.gems = B.Text(root, "Gems/GemsTxt");
        video.btnTxt = B.Text(root, "btn-watch/Text", "Watch");
        B.Button(root, "btn-watch", video, "ShowRewardedVideo");
        B.Button(root, "btn-close", video, "closePopup");
    }

    // The Facebook rewards popup: like, login, share and invite rows, each with its reward texts.
    static GameObject FacebookPopup()
    {
        // The reward popup is built first so that FBFree can hold it as its popup to show.
        var reward = Host.Prefab("RewardPopup", root =>
        {
            var popup = root.AddComponent<RewardPopup>();
            B.Text(root, "Coins/CoinsValue");
            B.Text(root, "Gems/GemsValue");
            B.Button(root, "btn-ok", popup, "closePopup");
        });
        return Host.Prefab("FBFree", root =>
        {
            var fb = root.AddComponent<FBFree>();
            fb.PopupToShow = reward;
            (fb.coinsLike, fb.gemsLike) = (B.Text(root, "Like/Coins"), B.Text(root, "Like/Gems"));
            (fb.coinsLogin, fb.gemsLogin) = (B.Text(root, "Login/Coins"), B.Text(root, "Login/Gems"));
            (fb.coinsShare, fb.gemsShare) = (B.Text(root, "Share/Coins"), B.Text(root, "Share/Gems"));
            (fb.coinsInvite, fb.gemsInvite) = (B.Text(root, "Invite/Coins"), B.Text(root, "Invite/Gems"));
            // LikeBtn and LoginBtn hold the objects of the buttons' Text children, not the button
            // nodes.
            fb.LikeBtn = B.Text(root, "Like/btn-like/Text", "Like").gameObject;
            fb.LoginBtn = B.Text(root, "Login/btn-login/Text", "Log In").gameObject;
            B.Button(root, "Like/btn-like", fb, "fbLike");
            B.Button(root, "Login/btn-login", fb, "fbLogin");
            B.Button(root, "Share/btn-share", fb, "fbShare");
            B.Button(root, "Invite/btn-invite", fb, "FbAppRequest");
            B.Button(root, "btn-close", fb, "closeFbFree");
        });
    }

    // The cross promo: its descriptor address comes from CROSSPROMO_DESCRIPTOR_URL (file:// or http(s));
    // unset or empty, the controller and its more-games button stay off and no promo is fetched or shown.
    static void CrossPromo(GameObject canvas)
    {
        string url = Environment.GetEnvironmentVariable("CROSSPROMO_DESCRIPTOR_URL");
        var root = B.Node(canvas, "CrossPromo", !string.IsNullOrEmpty(url));
        var promo = root.AddComponent<CrossPromoController>();
        // A null variable is stored as an empty string, so DescriptorUrl is never null.
        promo.DescriptorUrl = url ?? "";
        var window = B.Node(root, "PromoWindow", false);
        promo.PromoWindow = window;
        promo.FrameImage = B.Image(window, "Frame");
        promo.NewTextImage = B.Image(window, "NewText");
        promo.PromoImage = B.Add<Image>(window, "PromoImage");
        // PlayBtn is first made as a hidden image. The Button call then finds that node, and
        // Build.Node only deactivates and never activates, so the button stays hidden.
        promo.PlayBtnGameObject = B.Image(window, "PlayBtn", false).gameObject;
        // A null target makes Build.Button add no listener, so PlayBtn and OkBtn get no persistent
        // click handler here.
        promo.PlayBtn = B.Button(window, "PlayBtn", null, null);
        promo.PlayBtnText = B.Image(window, "PlayBtn/Text");
        promo.OkBtn = B.Button(window, "OkBtn", null, null);
        Opener(window, "btn-close", window, "hideWithoutDestroy");
        // The more-games button sits under the CrossPromo root, so it is hidden with the root when
        // no address is set.
        B.Button(root, "btn-moregames", promo, "showPopup");
    }
}
