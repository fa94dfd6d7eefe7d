// The InteriorUpgrade scene: the current restaurant's room with its Aquarium, Tables, TV and Plants
// at their levels and level bullets, a button per item opening the upgrade popup, the way back to
// the map, the map's top bar and the interior tutorial.
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class InteriorScene
{
    static readonly string[] Types = { "Aquarium", "Tables", "TV", "Plants" };

    public static void Register() => Host.RegisterScene("InteriorUpgrade", Scene);

    static void Scene()
    {
        GameObject canvas = B.Tagged(null, "Canvas", "Canvas");
        _ = SoundManager.instance;
        MapScene.TopBar(canvas);
        var interior = B.Add<InteriorUpgrades>(canvas, "InteriorUpgrades");
        GameObject room = B.Tagged(interior.gameObject, "RestaurantBG", "RestaurantBG");
        for (int n = 1; n <= 4; n++)
            foreach (string type in Types)
            {
                GameObject item = B.Node(room, "Restaurant" + n + "/" + type);
                Levels(item);
                for (int i = 1; i <= 3; i++)
                    B.Image(item, "LevelBullets/Bullet" + i + "/full", false);
                B.Add<ParticleSystem>(item, "InteriorParticles");
            }
        foreach (Transform restaurant in room.transform)
            restaurant.gameObject.SetActive(false);
        interior.InteriorUpgradePopup = Host.Prefab("InteriorUpgradesPopup", Popup);
        var tutorial = B.Add<TutorialController>(canvas, "InteriorTutorial");
        tutorial.InteriorTutorial = true;
        tutorial.Tutorial = new GameObject[3];
        string[] steps = { "Tap an item to upgrade it", "Tap Upgrade to buy the next level", "Go back to the map and play" };
        for (int i = 0; i < 3; i++)
        {
            tutorial.Tutorial[i] = B.Node(tutorial.gameObject, "Step" + i, false);
            B.Image(tutorial.Tutorial[i], "Hand");
            B.Text(tutorial.Tutorial[i], "Message", steps[i]);
        }
        // Step 0 points at the items' buttons, step 1 at the popup's upgrade, step 2 at the way back.
        foreach (string type in Types)
            Tutored(interior.gameObject, "btn-" + type, interior, "showPopup", type).showTutorialNumber = 1;
        Tutored(interior.gameObject, "btn-back", interior, "goBackToMap").hideTutorial = true;
    }

    // The upgrade popup: per restaurant and item, what the next level costs and brings, with the
    // upgrade button under each level short of the last; the upgrades loader and the four bonus sliders.
    static void Popup(GameObject root)
    {
        var popup = root.AddComponent<InteriorUpgradesPopup>();
        popup.UpgradeArea = B.Node(root, "UpgradeArea");
        for (int n = 1; n <= 4; n++)
            foreach (string type in Types)
            {
                GameObject node = B.Node(popup.UpgradeArea, "Restaurant" + n + "/" + type);
                var item = node.AddComponent<InteriorUpgradesPopupItem>();
                item.interiorType = System.Enum.Parse<InteriorUpgradesPopupItem.InteriorType>(type);
                item.GemsText = Cost(node, "Gems");
                item.CoinsText = Cost(node, "Coins");
                item.XpText = B.Text(node, "Xp").gameObject;
                item.CoinsExtra = Cost(node, "CoinsExtra");
                item.CookingTimeExtra = Cost(node, "CookingTimeExtra");
                item.TipsExtra = Cost(node, "TipsExtra");
                item.ClientsTimeExtra = Cost(node, "ClientsTimeExtra");
                GameObject[] levels = Levels(node);
                for (int k = 0; k < 3; k++)
                {
                    var click = Tutored(levels[k], "btn-upgrade", item, "Upgrade");
                    (click.showTutorialNumber, click.StartFromNextTutNumber) = (2, true);
                }
                node.SetActive(false);
            }
        foreach (Transform restaurant in popup.UpgradeArea.transform)
            restaurant.gameObject.SetActive(false);
        popup.UpgradesLoaderTimer = B.Image(root, "Loader/Fill");
        popup.UpgradesLoaderTimer.fillAmount = 0;
        popup.UpgradesLoaderPercentage = B.Text(root, "Loader/Percentage").gameObject;
        popup.BoostDishPriceSlider = Slider(root, "BoostDishPrice");
        popup.BoostCookingTimeSlider = Slider(root, "BoostCookingTime");
        popup.TipsIncreaseSlider = Slider(root, "TipsIncrease");
        popup.ClientsWaitingTimeSlider = Slider(root, "ClientsWaitingTime");
        B.Button(root, "btn-close", popup, "closePopup");
    }

    // The pictures of an item's levels 0 to 3, all hidden until the script shows the current one.
    static GameObject[] Levels(GameObject item)
    {
        var levels = new GameObject[4];
        for (int k = 0; k <= 3; k++)
            levels[k] = B.Image(item, "level" + k, false).gameObject;
        return levels;
    }

    // A hidden label whose first child holds its amount.
    static GameObject Cost(GameObject parent, string name)
    {
        GameObject label = B.Node(parent, name, false);
        B.Text(label, "Amount");
        return label;
    }

    static GameObject Slider(GameObject parent, string name)
    {
        var slider = B.Add<Slider>(parent, "Sliders/" + name);
        (slider.minValue, slider.maxValue, slider.value) = (0, 1, 0);
        return slider.gameObject;
    }

    // A button doing its job, then telling the interior tutorial that it was tapped.
    static TutorialClick Tutored(GameObject parent, string path, Object target, string method, object arg = null)
    {
        B.Button(parent, path, target, method, arg);
        var click = B.Add<TutorialClick>(parent, path);
        B.Button(parent, path, click, "ShowHideTutorial");
        return click;
    }
}
