// The Restaurant scenes' popups: the mission popup prefab, the sous chef pack that a win offers,
// and the win, lose, buy-time and pause popups that RestaurantManager opens under the Canvas.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// Builds the restaurant popups in code. Build makes the win, lose, buy-time and pause popups under
/// the canvas and stores each in the RestaurantManager field that opens it. Register hands the
/// mission popup's builder to Host under a resource path. Each builder adds the popup's component,
/// fills its fields with the child texts, images and buttons it creates, and wires each button to a
/// method named by a string on that component. The win popup also keeps the sous chef pack prefab,
/// and both result popups get their private result texts by reflection through Results.
/// </summary>
public static class RestaurantPopups
{
    public static void Register()
    {
        // MissionPopup is passed as a builder that takes the prefab's root object; the string is
        // the path the prefab is registered under.
        Host.RegisterPrefab("Game/MissionPopup", MissionPopup);
    }

    // The popups under the restaurant's Canvas, the manager's fields that open them, the pause button.
    public static void Build(GameObject canvas, RestaurantManager manager)
    {
        // Each popup is stored straight into the manager field that opens it, so renaming one of
        // these fields breaks the scene build, not the game later.
        manager._gameWin = GameWin(canvas);
        manager._gameLose = GameLost(canvas);
        manager._CusBuyTime = CustomerBuyTime(canvas);
        manager.popupPause = Pause(canvas);
        // GameMission gets only its node here; no MissionPopup component is added to it, unlike
        // the registered prefab.
        manager._gameMission = B.Node(canvas, "GameMission", false);
        // The pause button calls the manager's PauseGame by its name as a string, so renaming that
        // method leaves the button pointing at nothing.
        B.Button(canvas, "btnPause", manager, "PauseGame");
    }

    static void MissionPopup(GameObject root)
    {
        var popup = root.AddComponent<MissionPopup>();
        popup.coinsGoal = B.Text(root, "Goal/coinsGoal");
        popup.LevelTitle = B.Text(root, "LevelTitle");
        popup.LevelTypeContainer = LevelTypes(root);
        // The second string is the booster type passed to UseBooster and BuyBooster; the
        // fastCooking slot uses the type fastCookBoost, the same name as the SousChefPack text.
        popup.noBurnBoost = Booster(root, popup, "noBurnBoost", "noBurnBoost");
        popup.profitBoost = Booster(root, popup, "profitBoost", "profitBoost");
        popup.fastCooking = Booster(root, popup, "fastCooking", "fastCookBoost");
        // An empty array rather than null, so a loop over Dishes runs zero times.
        popup.Dishes = new GameObject[0];
        B.Button(root, "btnStart", popup, "hideMissionPopup");
    }

    // A booster slot: locked until its level, then a count and use button, or a buy button with its cost.
    static GameObject Booster(GameObject root, MissionPopup popup, string name, string type)
    {
        GameObject booster = B.Node(root, "Boosters/" + name);
        B.Image(booster, "Locker");
        // The count and both buttons are switched off as they are built; only the Locker image is
        // left as created.
        B.Text(booster, "currentNumber").gameObject.SetActive(false);
        B.Button(booster, "btn-use", popup, "UseBooster", type).gameObject.SetActive(false);
        B.Button(booster, "btn-buy", popup, "BuyBooster", type).gameObject.SetActive(false);
        B.Text(booster, "btn-buy/cost");
        return booster;
    }

    static GameObject GameWin(GameObject canvas)
    {
        GameObject root = B.Node(canvas, "GameWin", false);
        var win = root.AddComponent<GameWin>();
        // Star[0..2] hold Star1 to Star3; for i = 2 the path is Stars/Star3.
        win.Star = new GameObject[3];
        for (int i = 0; i < 3; i++)
            win.Star[i] = B.Image(root, "Stars/Star" + (i + 1), false).gameObject;
        Results(root, win);
        win.LevelType = LevelTypes(root);
        win.DoubleCoinsBtn = B.Button(root, "DoubleCoinsBtn", win, "DoubleCoins").gameObject;
        // Built and then switched off, so the double-coins button stays hidden until something
        // activates it.
        win.DoubleCoinsBtn.SetActive(false);
        win.IapPromoPopup = Host.Prefab("SousChefPack", SousChefPack);
        B.Button(root, "btnReplay", win, "Replay");
        B.Button(root, "btnNext", win, "GoNext");
        return root;
    }

    static GameObject GameLost(GameObject canvas)
    {
        GameObject root = B.Node(canvas, "GameLost", false);
        var lost = root.AddComponent<GameLost>();
        Results(root, lost);
        lost.LevelType = LevelTypes(root);
        lost.audio = root.AddComponent<AudioSource>();
        B.Button(root, "btnMap", lost, "BackMap");
        B.Button(root, "btnReplay", lost, "Replay");
        return root;
    }

    // The level's results that GameWin and GameLost show, in their private text fields.
    static void Results(GameObject root, MonoBehaviour popup)
    {
        // The two arrays are parallel: field i gets the text at Results/names[i], so txtCoins
        // takes Results/Coins and coinTips takes Results/Tips. Both must keep the same length and
        // order.
        string[] fields = { "txtCoins", "txtGems", "txtXP", "coinTips", "clientServed", "coinsLevel", "coinsGlobal" };
        string[] names = { "Coins", "Gems", "XP", "Tips", "Served", "CoinsLevel", "CoinsGlobal" };
        // Only non-public instance fields are found; a field that is public, renamed or missing
        // gives null and the SetValue call throws.
        for (int i = 0; i < fields.Length; i++)
            popup.GetType().GetField(fields[i], BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(popup, B.Text(root, "Results/" + names[i]));
    }

    static GameObject CustomerBuyTime(GameObject canvas)
    {
        GameObject root = B.Node(canvas, "CustomerBuyTime", false);
        var buy = root.AddComponent<CustomerBuyTime>();
        buy.Goal = B.Text(root, "Goal");
        buy.BuyTime = B.Button(root, "BuyTime", buy, "BuyGemAndContinue").gameObject;
        buy.CustomerCostGems = B.Text(root, "BuyTime/CustomerCostGems");
        buy.WatchVideo = B.Button(root, "WatchVideo", buy, "ShowRewardedVideo").gameObject;
        buy.LoseGame = B.Button(root, "LoseGame", buy, "LoseAndHide").gameObject;
        buy.LevelTypeContainer = LevelTypes(root);
        return root;
    }

    static GameObject Pause(GameObject canvas)
    {
        GameObject root = B.Node(canvas, "PauseGame", false);
        var pause = root.AddComponent<PauseGame>();
        B.Button(root, "btnContinue", pause, "ContinueGame");
        B.Button(root, "btnReplay", pause, "replayLevel");
        B.Button(root, "btnMap", pause, "goToMap");
        return root;
    }

    static void SousChefPack(GameObject root)
    {
        var pack = root.AddComponent<SousChefPack>();
        pack.PriceCoins = B.Text(root, "Coins");
        pack.PriceGems = B.Text(root, "Gems");
        pack.noBurnBoostTxt = B.Text(root, "noBurnBoost");
        pack.profitBoostTxt = B.Text(root, "profitBoost");
        pack.fastCookBoostTxt = B.Text(root, "fastCookBoost");
        pack.PriceSous = B.Text(root, "btn-buy/Price");
        // The buy button goes through MapExtras with the product name souschefpack rather than
        // through a plain button.
        MapExtras.Buy(root, "btn-buy", pack, "souschefpack");
        B.Button(root, "btn-close", pack, "ClosePopup");
    }

    // The level-type signs that GlobalFunctions.ShowLevelTypes picks from.
    static GameObject LevelTypes(GameObject root)
    {
        GameObject container = B.Node(root, "LevelType");
        // The four signs, LevelType1 to LevelType4, all get false; the container is returned for
        // the popup's field.
        for (int type = 1; type <= 4; type++)
            B.Image(container, "LevelType" + type, false);
        return container;
    }
}
