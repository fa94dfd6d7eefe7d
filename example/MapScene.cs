// The Map scene: the top bar, one button per restaurant, the pre-play, levels, unlock and kitchen
// upgrade popups, the map tutorial, and the SoundManager prefab that every scene uses.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's restaurant count comes from GameConstant.RestaurantsNumber, while the kitchen popup's
/// restaurant count comes from KitchenItems.Length.
/// </summary>
public static class MapScene
{
    // The kitchen items of each restaurant, as KitchenUpgrades names its fields and PlayerPrefs keys.
    public static readonly string[][] KitchenItems =
    {
        new[] { "CokeMachine", "Fry", "BurgerDish", "HotdogDish", "BurgerPan", "HotdogPan" },
        new[] { "CoffeeMachine", "Soup", "PastaDish", "SalmonDish", "PastaPan", "SalmonPan" },
        new[] { "Tea", "ChineseSoup", "SpringRollsDish", "ChickenWingsDish", "SpringRollsPan", "ChickenWingsPan", "ShrimpsPan" },
        new[] { "ShakesMachine", "RectangleWaffleDish", "RoundWaffleDish", "RectangleWaffleGrillPan", "RoundWaffleGrillPan" },
    };

    public static void Register()
    {
        // Registers the Map scene and four prefab builders; BuildMap also calls the SoundManager
        // builder directly.
        Host.RegisterScene("Map", BuildMap);
        Host.RegisterPrefab("Game/SoundManager", SoundPlayer);
        Host.RegisterPrefab("Game/PrePlay", PrePlay);
        Host.RegisterPrefab("Game/UnlockRestaurantComplete", UnlockComplete);
        Host.RegisterPrefab("Game/KitchenUpgrades", Kitchen);
    }

    static void BuildMap()
    {
        var canvas = Canvas();
        // The map's own sound object is built directly by SoundPlayer on a new root, not loaded
        // through the registered prefab.
        SoundPlayer(Build.Node(null, "SoundManager"));
        // SoundMap gets its own AudioSource for the map music, separate from the SoundManager's.
        var soundMap = Build.Add<SoundMap>(null, "SoundMap");
        soundMap.MapMusic = soundMap.gameObject.AddComponent<AudioSource>();
        // Loaded once and shared by every restaurant button.
        var prePlay = Resources.Load("Game/PrePlay") as GameObject;
        for (int n = 1; n <= GameConstant.RestaurantsNumber; n++)
        {
            var restaurant = Build.Image(canvas, "Map/Restaurant" + n).gameObject;
            var set = restaurant.AddComponent<LevelsSet>();
            set.MapRestaurant = restaurant;
            // Each restaurant image is also its button: the click runs SetCurrentRestaurant on
            // that restaurant's LevelsSet before the pre-play popup is shown. With
            // RestaurantsNumber 4 this makes Map/Restaurant1 to Map/Restaurant4.
            Opener(canvas, "Map/Restaurant" + n, prePlay, "showPopup", set, "SetCurrentRestaurant");
        }
        TopBar(canvas);
        MapExtras.Build(canvas);
        MapTutorial(canvas);
    }

    /// <summary>
    /// Build.Node with no parent always makes a new root, so each call adds another tagged Canvas.
    /// </summary>
    public static GameObject Canvas() => Build.Tagged(null, "Canvas", "Canvas");

    /// <summary>
    /// Returns the bar so callers can reach its labels; the three icons are images whose sprites
    /// are loaded by their paths.
    /// </summary>
    public static TopMenuMap TopBar(GameObject canvas)
    {
        var bar = Build.Add<TopMenuMap>(canvas, "TopMenuMap");
        var root = bar.gameObject;
        Build.Image(root, "CoinsContainer/CoinsImg");
        Build.Image(root, "GemsContainer/GemsImg");
        Build.Image(root, "XPContainer/XPimg");
        bar.txtCoins = Build.Text(root, "CoinsContainer/CoinsTxt");
        bar.txtGems = Build.Text(root, "GemsContainer/GemsTxt");
        bar.txtXp = Build.Text(root, "XPContainer/XpTxt");
        bar.txtLvl = Build.Text(root, "XPContainer/LvlTxt");
        return bar;
    }

    // The sound player: one AudioSource and every clip field filled with its placeholder clip.
    static void SoundPlayer(GameObject root)
    {
        var sounds = root.AddComponent<SoundManager>();
        // The AudioSource is assigned before the loop, which only touches public fields typed
        // AudioClip, so the loop leaves it alone.
        sounds.audio = root.AddComponent<AudioSource>();
        // Each public AudioClip field is filled from Sound/ plus its field name, so a new clip
        // field needs a clip at the matching Resources path.
        foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sounds, Resources.Load<AudioClip>("Sound/" + field.Name));
    }

    // A button with its own PopupShowHide for popup; an optional first handler runs before it.
    static Button Opener(GameObject parent, string path, GameObject popup, string method, Object first = null, string firstMethod = null)
    {
        // Unlike MapExtras.Opener, this fetches the Button first, so the optional first listener
        // lands ahead of the PopupShowHide call; for the restaurant buttons this sets the current
        // restaurant before the pre-play popup opens.
        var button = Build.Add<Button>(parent, path);
        if (first != null)
            button.onClick.AddPersistentListener(first, firstMethod);
        var opener = Build.Add<PopupShowHide>(parent, path);
        opener.PopupToShow = popup;
        button.onClick.AddPersistentListener(opener, method);
        return button;
    }

    // A Button on the object itself, calling method on target.
    static void Wire(GameObject node, Object target, string method, object arg = null) =>
        (node.GetComponent<Button>() ?? node.AddComponent<Button>()).onClick.AddPersistentListener(target, method, arg);

    // A loader bar (Image) with its percentage text.
    static (Image, GameObject) Loader(GameObject bg, string name)
    {
        // For name Kitchen this makes the image Kitchen/Loader under bg with fillAmount 0 and the
        // text Kitchen/Percentage reading 0%, returned as a pair that PrePlay deconstructs into
        // two fields.
        var fill = Build.Image(bg, name + "/Loader");
        fill.fillAmount = 0f;
        return (fill, Build.Text(bg, name + "/Percentage", "0%").gameObject);
    }

    static GameObject Stat(GameObject bg, string name)
    {
        Build.Text(bg, "Stats/" + name + "/LvlNumber", "0");
        Build.Image(bg, "Stats/" + name + "/Fill").fillAmount = 0f;
        // Returns the Stats/name node itself; the Text call has already created it, so Build.Node
        // only finds it.
        return Build.Node(bg, "Stats/" + name);
    }

    static void PrePlay(GameObject root)
    {
        var popup = root.AddComponent<PrePlayPopup>();
        var bg = Build.Node(root, "BG");
        Build.Text(bg, "RestaurantTitle");
        (popup.KitchenUpgradesLoaderTimer, popup.KitchenUpgradesLoaderPercentage) = Loader(bg, "Kitchen");
        (popup.RestaurantLoaderTimer, popup.RestaurantLoaderPercentage) = Loader(bg, "Levels");
        (popup.interiorUpgradesLoaderTimer, popup.interiorUpgradesLoaderPercentage) = Loader(bg, "Interior");
        popup.BoostDishPriceSlider = Build.Add<Slider>(bg, "Boosts/DishPrice").gameObject;
        popup.BoostCookingTimeSlider = Build.Add<Slider>(bg, "Boosts/CookingTime").gameObject;
        popup.TipsIncreaseSlider = Build.Add<Slider>(bg, "Boosts/Tips").gameObject;
        popup.ClientsWaitingTimeSlider = Build.Add<Slider>(bg, "Boosts/ClientsWaiting").gameObject;
        popup.nbrCompletedLevels = Stat(bg, "Completed");
        popup.nbr3StarsLevels = Stat(bg, "Stars3");
        popup.nbr2StarsLevels = Stat(bg, "Stars2");
        popup.nbr1StarsLevels = Stat(bg, "Stars1");
        popup.totalCustomerServed = Build.Text(bg, "Served/Customers", "0");
        popup.totalDishServed = Build.Text(bg, "Served/Dishes", "0");
        popup.totalCoins = Build.Text(bg, "Totals/Coins", "0");
        popup.totalGems = Build.Text(bg, "Totals/Gems", "0");
        // The play and unlock buttons each open their own popup built through Host.Prefab. The
        // unlock button starts hidden, as do both texts about the previous restaurant.
        popup.PlayBtn = Opener(bg, "PlayBtn", Host.Prefab("Levels", Levels), "showPopup").gameObject;
        popup.UnlockBtn = Opener(bg, "UnlockBtn", Host.Prefab("UnlockRestaurant", Unlock), "showPopup").gameObject;
        popup.UnlockBtn.SetActive(false);
        popup.UnlockPreviousRestTxt = Build.Text(bg, "UnlockPreviousRestTxt", "Finish the previous restaurant first").gameObject;
        popup.UnlockPreviousRestTxt.SetActive(false);
        popup.UnlockPreviousRestLevels = Build.Text(bg, "UnlockPreviousRestLevels", "or finish its levels").gameObject;
        popup.UnlockPreviousRestLevels.SetActive(false);
        // The kitchen button shows the KitchenUpgrades prefab first and then calls ClosePreplay,
        // in the order the listeners are added.
        var kitchen = Opener(bg, "UpgradeKitchenBtn", Resources.Load("Game/KitchenUpgrades") as GameObject, "showPopup");
        kitchen.onClick.AddPersistentListener(popup, "ClosePreplay");
        popup.upgradeKitchenBtn = kitchen.gameObject;
        popup.upgradeKitchenBtnShine = Build.Image(bg, "UpgradeKitchenBtn/Shine").gameObject;
        // The interior button has no PopupShowHide; it calls loadInteriorUpgradeScene on the
        // popup.
        popup.upgradeInteriorBtn = Build.Button(bg, "UpgradeInteriorBtn", popup, "loadInteriorUpgradeScene").gameObject;
        popup.upgradeInteriorBtnShine = Build.Image(bg, "UpgradeInteriorBtn/Shine").gameObject;
        Build.Button(bg, "btn-close", popup, "ClosePreplay");
    }

    // The levels popup: one LevelSelect button per level, named with its number.
    static void Levels(GameObject root)
    {
        var controller = root.AddComponent<LevelsController>();
        // Makes one button per level up to the largest entry of
        // GameConstant.RESTAURANT_MAX_LEVELS, so restaurants with fewer levels use the same
        // buttons; Max throws on an empty array.
        for (int i = 1; i <= GameConstant.RESTAURANT_MAX_LEVELS.Max(); i++)
        {
            var level = Build.Node(root, "BG/Levels/Level" + i);
            var select = level.AddComponent<LevelSelect>();
            // The level node is its own button, wired to startLevel on its LevelSelect; the stars
            // and locker start hidden, and the label shows the level number.
            Wire(level, select, "startLevel");
            for (int s = 1; s <= 3; s++)
                Build.Image(level, "stars/star" + s, false);
            Build.Image(level, "levelLocker", false);
            Build.Text(level, "leveltext", i.ToString());
        }
        Build.Button(root, "BG/btn-close", controller, "closeLevelPopup");
    }

    /// <summary>
    /// Loads sprites for restaurants 2 to RestaurantsNumber only: with 4 restaurants, Range(2, 3)
    /// yields 2, 3 and 4, so index 0 holds restaurant 2.
    /// </summary>
    static Sprite[] RestaurantImages() =>
        Enumerable.Range(2, GameConstant.RestaurantsNumber - 1).Select(n => Resources.Load<Sprite>("Map/Restaurant" + n)).ToArray();

    static void Unlock(GameObject root)
    {
        var unlock = root.AddComponent<UnlockRestaurant>();
        unlock.RestaurantImages = RestaurantImages();
        unlock.RestaurantImage = Build.Add<Image>(root, "BG/RestaurantImage");
        unlock.coinsCost = Build.Text(root, "BG/Coins/CoinsTxt");
        unlock.gemsCost = Build.Text(root, "BG/Gems/GemsTxt");
        Build.Button(root, "BG/btn-unlock", unlock, "unlockRestaurants");
        // The close button's PopupShowHide points at the popup root itself and calls hidePopup.
        Opener(root, "BG/btn-close", root, "hidePopup");
    }

    static void UnlockComplete(GameObject root)
    {
        var complete = root.AddComponent<UnlockRestaurantComplete>();
        complete.RestaurantImages = RestaurantImages();
        complete.RestaurantImage = Build.Add<Image>(root, "BG/RestaurantImage");
        // Its PopupToShow is the pre-play prefab loaded from Resources, the same one that the
        // map's restaurant buttons open.
        complete.PopupToShow = Resources.Load("Game/PrePlay") as GameObject;
        complete.btnOpenRestaurant = Build.Button(root, "BG/btn-open", complete, "OpenRestaurant").gameObject;
        complete.btnAwesome = Opener(root, "BG/btn-awesome", root, "hidePopup").gameObject;
    }

    // Kitchen upgrades: per restaurant, the kitchen items (left, their owned levels) and the upgrade
    // panels (right, BG/UpgradeArea/Restaurant<n>/<item>/level1..3) with costs and buy buttons.
    static void Kitchen(GameObject root)
    {
        var upgrades = root.AddComponent<KitchenUpgrades>();
        int count = KitchenItems.Length;
        // Both arrays are sized by KitchenItems, so index r holds restaurant r + 1.
        upgrades.RestaurantUpgrades = new GameObject[count];
        upgrades.RestaurantUpgradesRight = new GameObject[count];
        for (int r = 0; r < count; r++)
        {
            var left = upgrades.RestaurantUpgrades[r] = Build.Node(root, "BG/Kitchen/Restaurant" + (r + 1));
            var right = upgrades.RestaurantUpgradesRight[r] = Build.Node(root, "BG/UpgradeArea/Restaurant" + (r + 1));
            foreach (string item in KitchenItems[r])
            {
                var owned = Build.Node(left, item);
                // The item's left node stays shown; its right panel starts hidden, as do all three
                // level steps and owned-level images.
                var panel = Build.Node(right, item, false);
                for (int level = 1; level <= 3; level++)
                {
                    Build.Image(owned, "level" + level, false);
                    var step = Build.Node(panel, "level" + level, false);
                    Build.Text(step, "mainItems/Coins/CoinsText", "0");
                    Build.Text(step, "mainItems/Gems/GemsText", "0");
                    Build.Text(step, "mainItems/XpBadge/XpVal", "+0");
                    // Each buy button passes its own level step to Upgrade, and each left item
                    // passes itself to showRestaurantUpgrade.
                    Build.Button(step, "mainItems/Button", upgrades, "Upgrade", step);
                    Build.Text(step, "FullText", "FULL").gameObject.SetActive(false);
                }
                Wire(owned, upgrades, "showRestaurantUpgrade", owned);
                // For item Fry this sets FryUpgrade to the left node and FryUpgradeRight to the
                // right panel.
                typeof(KitchenUpgrades).GetField(item + "Upgrade").SetValue(upgrades, owned);
                typeof(KitchenUpgrades).GetField(item + "UpgradeRight").SetValue(upgrades, panel);
            }
        }
        Build.Button(root, "BG/btn-close", upgrades, "closeKitchenPopup");
    }

    // The map tutorial: steps 0-2 on the first visit (then TutMap1), 3-6 on the next (kitchen
    // upgrades, then the pre-play popup; then TutMap2). Each step is tapped through its TutorialClick.
    static void MapTutorial(GameObject canvas)
    {
        var tutorial = Build.Add<TutorialController>(canvas, "MapTutorial");
        tutorial.MapTutorial = true;
        tutorial.Tutorial = new GameObject[7];
        for (int i = 0; i < tutorial.Tutorial.Length; i++)
        {
            var step = tutorial.Tutorial[i] = Build.Node(tutorial.gameObject, "Step" + i, false);
            Build.Text(step, "Text", "Map tutorial " + i);
            var click = step.AddComponent<TutorialClick>();
            // Step i asks for tutorial number i + 1. Steps 2 and 6 hide the tutorial, closing the
            // first and second visits, and only step 4 starts from the next number.
            click.showTutorialNumber = i + 1;
            click.hideTutorial = i == 2 || i == 6;
            click.StartFromNextTutNumber = i == 4;
            Wire(step, click, "ShowHideTutorial");
        }
    }
}
