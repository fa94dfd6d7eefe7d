// The Restaurant1..4 scenes as their Unity scene files lay them out: the Canvas with RestaurantManager,
// order places, customers, top bar, combo bar, kitchen (pans, machines, ingredient taps, plates),
// DishesStates, FoodStages recipes and the tutorial steps; and the prefabs these scenes load.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// Builds each Restaurant scene from the Kitchens table. Register registers Restaurant1 to
/// Restaurant4 with Host, and BuildScene parses the number from the scene name to pick the Kitchen
/// at index n - 1. It makes the scene-wide managers, then the Canvas with RestaurantManager,
/// background, top bar, combo bar, spawn points, seats, customer prefabs, kitchen, popups and,
/// last, the tutorial. Most links are made by name: DishesStates fields are set by reflection from
/// Kitchen strings, buttons are wired by method name, and tutorial steps find their targets by
/// searching the Canvas for names the kitchen build created.
/// </summary>
public static class RestaurantScene
{
    // One restaurant's kitchen. Plates: DishesStates field, lockers field, object name, dish, plate tap.
    // Pans: field, lockers field, object name, cooked item, raw tap, dishMatchingName. Drink: cups field,
    // machine, dish (extra: machine visuals field). Serving: items field, maker tap, dish (a self-filling dish).
    // Snack: field, CookieType dish. Recipes: "dish: first | second alternatives | ...", one level per slot.
    // Tutorial: "text|flags|target.method,..." per step (flags: w wait for customer, r release a customer, h hide).
    class Kitchen
    {
        /// <summary>
        /// Each inner array is read by index in BuildKitchen. For Restaurant1's first plate:
        /// BurgerDishes and BurgerDishLockers are DishesStates field names, BurgerDish makes
        /// BurgerDish1..3, burgerDish is the foodID and sprite folder, and BurgerBunTap is the tap
        /// that shows them.
        /// </summary>
        public string[][] Plates, Pans;
        /// <summary>
        /// Serving may be null, as for Restaurant4, which skips the serving station and its dish.
        /// An Ingredients name ending in [] (Cream[]) builds one blender ingredient per upgrade
        /// instead of one tap. Drink[3] is empty when there is no machine-visuals field.
        /// </summary>
        public string[] Ingredients, Drink, Serving, Snack, Recipes, Tutorial;
    }

    /// <summary>
    /// Index 0 to 3 serve Restaurant1 to Restaurant4. Every Tutorial target must name an object
    /// BuildKitchen makes from these specs, e.g. BurgerPan1/Meat is pan 1 of the BurgerPan spec
    /// with its Meat child; otherwise FindIn throws while the scene is built.
    /// </summary>
    static readonly Kitchen[] Kitchens =
    {
        new Kitchen
        {
            Plates = new[] { new[] { "BurgerDishes", "BurgerDishLockers", "BurgerDish", "burgerDish", "BurgerBunTap" },
                             new[] { "HotDogDishes", "HotDogDishLockers", "HotDogDish", "hotdogDish", "HotDogBunTap" } },
            Pans = new[] { new[] { "BurgerPans", "BurgerPanLockers", "BurgerPan", "Meat", "MeatTap", "" },
                           new[] { "HotDogPans", "HotDogPanLockers", "HotDogPan", "Sausage", "HotDogSausageTap", "" } },
            Ingredients = new[] { "Ketchup", "Mustard", "Tomato", "Salad" },
            Drink = new[] { "Coke", "CokeMachine", "ColaDish", "CokeBig" },
            Serving = new[] { "Fries", "FriedTap", "FryDish" },
            Snack = new[] { "Cookie", "CookieDish" },
            Recipes = new[] { "burgerDish: Meat | Ketchup Mustard | Tomato Salad | Tomato Salad", "hotdogDish: Sausage | Ketchup Mustard" },
            Tutorial = new[]
            {
                "Tap the bun box to set out a burger bun|w|BurgerBunTap.showSingleItems",
                "Tap the meat to grill a patty||MeatTap.showItems",
                "Tap the cooked patty to put it in the bun||BurgerPan1/Meat.ProcessFood",
                "Tap the burger to serve it|r|BurgerDish1.FeedCustomers",
                "Tap the cola machine to pour a cola|w|CokeMachine.showSingleItems",
                "Tap the cola to serve it||Coke1.FeedCustomers",
                "Coins are collected by themselves, or tap them||",
                "Serve every customer to win the level|h|",
                "Tap the bun box to set out a hot dog bun|w|HotDogBunTap.showSingleItems",
                "Tap the sausages to grill one||HotDogSausageTap.showItems",
                "Tap the cooked sausage to put it in the bun||HotDogPan1/Sausage.ProcessFood",
                "Tap the hot dog to serve it|r|HotDogDish1.FeedCustomers",
                "Tap the fryer to fry potatoes|w|FriedTap.processFriedItems",
                "Tap the fries to serve them||Fries1.FeedCustomers",
                "Tap the cookie jar to serve the snack|h|Cookie.FeedSmallOrderCustomer",
                "New: ketchup and mustard go on burgers and hot dogs|h|",
                "New: tomato and salad go on burgers|h|",
                "Use the no-burn booster: food never burns|h|",
                "Use the profit booster: dishes pay double|h|",
                "Use the fast-cook booster: food cooks faster|h|",
                "Don't let customers leave unserved|h|",
                "Serve as many customers as you can before the time runs out|h|",
                "Combos: serve dishes quickly one after another|h|",
            },
        },
        new Kitchen
        {
            Plates = new[] { new[] { "PastaDishes", "PastaDishLockers", "PastaDish", "pastaDish", "PastaPlatesTap" },
                             new[] { "SalmonDishes", "SalmonDishLockers", "SalmonDish", "fishDish", "SalmonPlatesTap" } },
            Pans = new[] { new[] { "PastaPans", "PastaPanLockers", "PastaPan", "Pasta", "PastaTap", "" },
                           new[] { "SalmonPans", "SalmonPanLockers", "SalmonPan", "Salmon", "SalmonMeatTap", "" } },
            Ingredients = new[] { "Cheese", "Chilli", "Herbs", "Lemon", "Mayo" },
            Drink = new[] { "Coffee", "CoffeeMachine", "CoffeeDish", "" },
            Serving = new[] { "SmallSoup", "SoupTap", "SoupDish" },
            Snack = new[] { "CookieCake", "CakeDish" },
            Recipes = new[] { "pastaDish: Pasta | Cheese | Herbs Chilli Mayo | Herbs Chilli Mayo", "fishDish: Salmon | Lemon | Mayo Herbs" },
            Tutorial = new[]
            {
                "Tap the plates to set out a plate|w|PastaPlatesTap.showSingleItems",
                "Tap the pasta to boil it||PastaTap.showItems",
                "Tap the cooked pasta to put it on the plate||PastaPan1/Pasta.ProcessFood",
                "Tap the cheese to top the pasta||Cheese.ProcessIngredientFood",
                "Tap the pasta to serve it|r|PastaDish1.FeedCustomers",
                "Tap the coffee machine to make a coffee|w|CoffeeMachine.showSingleItems",
                "Tap the coffee to serve it|h|Coffee1.FeedCustomers",
                "Tap the plates to set out a plate|w|SalmonPlatesTap.showSingleItems",
                "Tap the salmon to grill it||SalmonMeatTap.showItems",
                "Tap the cooked salmon, add lemon and serve|r|SalmonPan1/Salmon.ProcessFood,Lemon.ProcessIngredientFood,SalmonDish1.FeedCustomers",
                "Tap the soup pot to cook soup|w|SoupTap.processFriedItems",
                "The soup is cooking||",
                "Tap the soup to serve it||SmallSoup1.FeedCustomers",
                "Tap the cake to serve the snack||CookieCake.FeedSmallOrderCustomer",
                "Well done!|h|",
                "New: herbs and mayo|h|",
                "New: chilli|h|",
            },
        },
        new Kitchen
        {
            Plates = new[] { new[] { "SpringRollsDishes", "SpringRollsDishLockers", "SpringRollsDish", "SpringRollsDish", "SpringRollsPlatesTap" },
                             new[] { "ChickenWingsDishes", "ChickenWingsDishLockers", "ChickenWingsDish", "ChickenWingsDish", "ChickenWingsPlatesTap" } },
            Pans = new[] { new[] { "SpringRollsPans", "SpringRollsPanLockers", "SpringRollsPan", "SpringRolls", "SpringRollsTap", "SpringRollsDish" },
                           new[] { "ChickenWingsPans", "ChickenWingsPanLockers", "ChickenWingsPan", "ChickenWings", "ChickenWingsTap", "ChickenWingsDish" },
                           new[] { "ShrimpsPans", "ShrimpsPanLockers", "ShrimpsPan", "Shrimps", "ShrimpsTap", "ShrimpsDish" } },
            Ingredients = new[] { "Rice", "Broccoli", "SoySauce", "TomatoSauce", "ChineseMayo" },
            Drink = new[] { "Tea", "TeaMachine", "ChineseTeaDish", "" },
            Serving = new[] { "SmallChineseSoup", "ChineseSoupTap", "SoupDish" },
            Snack = new[] { "ChineseCookieCake", "ChineseCakeDish" },
            Recipes = new[] { "SpringRollsDish: SpringRolls | Rice TomatoSauce | TomatoSauce ChineseMayo SoySauce | SoySauce Broccoli",
                              "ChickenWingsDish: ChickenWings | TomatoSauce Rice", "ShrimpsDish: Shrimps | ChineseMayo Rice" },
            Tutorial = new[]
            {
                "Tap the plates to set out a plate|w|SpringRollsPlatesTap.showSingleItems",
                "Tap the spring rolls to fry them||SpringRollsTap.showItems",
                "Tap the fried spring rolls to put them on the plate||SpringRollsPan1/SpringRolls.ProcessFood",
                "Tap the rice to add it||Rice.ProcessIngredientFood",
                "Tap the spring rolls to serve them|r|SpringRollsDish1.FeedCustomers",
                "Tap the tea machine to make tea|w|TeaMachine.showSingleItems",
                "Tap the tea to serve it|h|Tea1.FeedCustomers",
                "Tap the plates to set out a plate|w|ChickenWingsPlatesTap.showSingleItems",
                "Tap the chicken wings to fry them||ChickenWingsTap.showItems",
                "Tap the wings, add tomato sauce and serve|r|ChickenWingsPan1/ChickenWings.ProcessFood,TomatoSauce.ProcessIngredientFood,ChickenWingsDish1.FeedCustomers",
                "Tap the soup pot to cook soup|w|ChineseSoupTap.processFriedItems",
                "The soup is cooking||",
                "Tap the soup to serve it||SmallChineseSoup1.FeedCustomers",
                "Tap the cake to serve the snack||ChineseCookieCake.FeedSmallOrderCustomer",
                "Well done!|h|",
                "Shrimps go on any empty plate|w|SpringRollsPlatesTap.showSingleItems",
                "Tap the shrimps to cook them||ShrimpsTap.showItems",
                "Tap the cooked shrimps to put them on the plate||ShrimpsPan1/Shrimps.ProcessFood",
                "Tap the mayo to add it||ChineseMayo.ProcessIngredientFood",
                "Tap the shrimps to serve them|h|SpringRollsDish1.FeedCustomers",
                "New: soy sauce|h|",
                "New: broccoli|h|",
            },
        },
        new Kitchen
        {
            Plates = new[] { new[] { "RectangledWafflesDishes", "RectangledWafflesDishLockers", "RectangledWafflesDish", "SquaredWafflesDish", "SquaredWafflesPlatesTap" },
                             new[] { "RoundWafflesDishes", "RoundWafflesDishLockers", "RoundWafflesDish", "RoundWafflesDish", "RoundWafflesPlatesTap" } },
            Pans = new[] { new[] { "RectangledWafflesPans", "RectangledWafflesPanLockers", "RectangledWafflesPan", "SquaredWaffle", "SquaredWafflesTap", "" },
                           new[] { "RoundWafflesPans", "RoundWafflesPanLockers", "RoundWafflesPan", "RoundWaffle", "RoundWafflesTap", "" } },
            Ingredients = new[] { "Strawberry", "Raspberry", "Blueberry", "Honey", "TubeCream", "Cream[]" },
            Drink = new[] { "Shake", "ShakeMachine", "ShakeDish", "" },
            Serving = null,
            Snack = new[] { "AustralianCookieCake", "AustralianCakeDish" },
            Recipes = new[] { "SquaredWafflesDish: SquaredWaffle | Strawberry Honey | Cream Honey | TubeCream Blueberry Strawberry | Raspberry Blueberry",
                              "RoundWafflesDish: RoundWaffle | Honey Strawberry | Cream Blueberry" },
            Tutorial = new[]
            {
                "Tap the plates to set out a plate|w|SquaredWafflesPlatesTap.showSingleItems",
                "Tap the batter to bake a waffle||SquaredWafflesTap.showItems",
                "Tap the baked waffle to put it on the plate||RectangledWafflesPan1/SquaredWaffle.ProcessFood",
                "Tap the strawberries to add them||Strawberry.ProcessIngredientFood",
                "Tap the waffle to serve it|r|RectangledWafflesDish1.FeedCustomers",
                "Tap the shake machine to make a shake|w|ShakeMachine.showSingleItems",
                "Tap the shake to serve it|h|Shake1.FeedCustomers",
                "Tap the plates to set out a plate|w|RoundWafflesPlatesTap.showSingleItems",
                "Tap the batter to bake a round waffle||RoundWafflesTap.showItems",
                "Tap the waffle, add honey and serve||RoundWafflesPan1/RoundWaffle.ProcessFood,Honey.ProcessIngredientFood,RoundWafflesDish1.FeedCustomers",
                "Tap the cake to serve the snack||AustralianCookieCake.FeedSmallOrderCustomer",
                "Snacks pay extra coins||",
                "Well done!|h|",
                "New: cream from the blender|h|",
                "New: tube cream|h|",
                "New: blueberries|h|",
                "New: raspberries|h|",
            },
        },
    };

    /// <summary>
    /// Every plate, pan, locker, cup and blender row has this many copies, numbered 1 to 3
    /// (BurgerDish1..BurgerDish3), and the DishesStates arrays get this length.
    /// </summary>
    const int Upgrades = 3;

    public static void Register()
    {
        for (int n = 1; n <= 4; n++)
        {
            // The name is declared inside the loop, so each lambda captures its own
            // Restaurant1..4; capturing the shared loop variable n would give every scene the
            // value after the loop.
            string name = "Restaurant" + n;
            Host.RegisterScene(name, () => BuildScene(name));
        }
        Host.RegisterPrefab("Game/StarParticles", root => root.AddComponent<ParticleSystem>());
        // burnSmoke's builder gives its root an Image with the burnSmoke sprite; StarParticles
        // gets only a ParticleSystem.
        Host.RegisterPrefab("Game/burnSmoke", root => root.AddComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/burnSmoke"));
    }

    static void BuildScene(string sceneName)
    {
        // Restaurant3 gives n = 3 and Kitchens[2]; a name with no number after Restaurant makes
        // int.Parse throw.
        int n = int.Parse(sceneName.Substring("Restaurant".Length));
        Kitchen kitchen = Kitchens[n - 1];
        B.Add<LevelsSet>(null, "LevelsSet");
        // One Restaurant per kitchen, numbered i + 1, so every scene's FoodStages carries the
        // recipes of all four restaurants, not only this one.
        B.Add<FoodStages>(null, "FoodStages").Restaurants = Kitchens.Select((k, i) => Recipes(k, i + 1)).ToArray();
        var soundManager = Resources.Load<GameObject>("Game/SoundManager");
        // The SoundManager prefab is optional: Resources.Load returns null when it is missing, and
        // the scene is built without it.
        if (soundManager != null)
            Object.Instantiate(soundManager).name = "SoundManager";
        var music = B.Add<BackgroundMusic>(null, "BackgroundMusic");
        music.audioSource = music.gameObject.AddComponent<AudioSource>();
        var soundGame = B.Add<SoundGame>(null, "SoundGame");
        soundGame.MapMusic = soundGame.gameObject.AddComponent<AudioSource>();
        B.Add<FireAnalyticsRestaurant>(null, "FireAnalyticsRestaurant");

        GameObject canvas = B.Tagged(null, "Canvas", "Canvas");
        var manager = canvas.AddComponent<RestaurantManager>();
        Background(canvas, n);
        B.Add<InteriorUpgrades>(null, "InteriorUpgrades");
        GameTopBar bar = TopBar(canvas);
        manager.ComboTimerContainer = ComboBar(canvas);
        manager.CustomerParent = B.Node(canvas, "CustomerParent");
        // Two spawn points at x = -2.5, the second 0.3 higher; Select's index names them Spawn1
        // and Spawn2.
        manager.Spawnpoints = new[] { new Vector3(-2.5f, 0, 0), new Vector3(-2.5f, 0.3f, 0) }
            .Select((at, i) => Place(B.Node(canvas, "Spawnpoints/Spawn" + (i + 1)), at).transform).ToArray();
        // Four seats, OrderPlace1 to OrderPlace4; each coin effect needs the top bar, so TopBar
        // must be built before this.
        manager.OrderPlace = Enumerable.Range(0, 4).Select(i => Seat(canvas, i, bar)).ToArray();
        // Customer1 and Customer2 share the Customer builder; they differ only by the sprite their
        // root's name picks.
        manager.Customers = Enumerable.Range(1, 2).Select(i => Host.Prefab("Customer" + i, Customer)).ToArray();
        manager.closed = B.Image(canvas, "closed", false).gameObject;
        BuildKitchen(canvas, kitchen);
        RestaurantPopups.Build(canvas, manager);
        // Last, because the tutorial looks up kitchen objects by name under the canvas and fails
        // if they are not built yet.
        Tutorial(canvas, kitchen.Tutorial);
    }

    // RestaurantBGinGame holds the interior levels that InteriorUpgrades shows for this restaurant.
    static void Background(GameObject canvas, int n)
    {
        GameObject bg = B.Tagged(canvas, "RestaurantBGinGame", "RestaurantBGinGame");
        B.Node(bg, "Restaurant" + n, false);
        // Four types times level0 to level3 make 16 images, each under RestaurantN/type.
        foreach (string type in new[] { "Aquarium", "Tables", "TV", "Plants" })
            for (int level = 0; level <= 3; level++)
                B.Image(bg, "Restaurant" + n + "/" + type + "/level" + level, false);
    }

    static GameTopBar TopBar(GameObject canvas)
    {
        var bar = B.Add<GameTopBar>(canvas, "GameTopBar");
        GameObject root = bar.gameObject;
        bar.txtCoins = B.Text(root, "CoinsContainer/Coins");
        B.Image(root, "CoinsContainer/CoinsImg");
        bar.txtCoinsXP = B.Text(root, "XPContainer/XP");
        bar.XpImg = B.Image(root, "XPContainer/XpImg");
        bar.txtXP = B.Text(root, "XPContainer/Level");
        bar.txtCUS_NUM = B.Text(root, "Customers/Count");
        bar.imgTimeProccess = B.Image(root, "Customers/Progress");
        bar.CoinBar = B.Image(root, "CoinBar");
        bar.CoinBar.fillAmount = 0;
        bar.imgStar1 = B.Image(root, "CoinBar/Star1");
        bar.imgStar2 = B.Image(root, "CoinBar/Star2");
        bar.imgStar3 = B.Image(root, "CoinBar/Star3");
        // The full-star sprite is only loaded and kept; no child object is made for it.
        bar.imgStarReplacer = Resources.Load<Sprite>("Graphics/INGAME Top GUI/star-full");
        bar.iconLevelTarget = B.Image(root, "LevelTarget");
        bar.txtTimer = B.Text(root, "Timer");
        bar.LevelTypeContainer = B.Node(root, "LevelType");
        // The same four LevelType signs as RestaurantPopups.LevelTypes, made under the bar's own
        // container.
        for (int type = 1; type <= 4; type++)
            B.Image(bar.LevelTypeContainer, "LevelType" + type, false);
        return bar;
    }

    static GameObject ComboBar(GameObject canvas)
    {
        GameObject combo = B.Node(canvas, "ComboTimerContainer");
        // Both bars start at fill 0 and the count text at "0"; ComboGold is created and then
        // switched off.
        B.Image(combo, "timerFull").fillAmount = 0;
        B.Text(combo, "ComboCount", "0");
        B.Image(combo, "ComboLoadingBar").fillAmount = 0;
        B.Add<ParticleSystem>(combo, "StarParticles");
        B.Text(combo, "ComboGold").gameObject.SetActive(false);
        return combo;
    }

    static GameObject Place(GameObject node, Vector3 at)
    {
        // localPosition, so the offset is relative to the node's parent, not world space.
        node.transform.localPosition = at;
        return node;
    }

    // A seat with the coin pile that a served customer leaves there.
    static GameObject Seat(GameObject canvas, int i, GameTopBar bar)
    {
        var place = B.Add<OrderPlace>(canvas, "OrderPlaces/OrderPlace" + (i + 1));
        // Seat i sits at x = -1.5 + i: seat 0 at -1.5, seat 3 at 1.5, one unit apart.
        Place(place.gameObject, new Vector3(-1.5f + i, 0, 0));
        // OrderID and the coin effect id use the zero-based i, while the object name uses i + 1.
        place.OrderID = i;
        place.Coins = B.Tagged(place.gameObject, "Coins", "Coins");
        place.Coins.AddComponent<Image>().sprite = Resources.Load<Sprite>("Images/coins");
        var coins = place.Coins.AddComponent<CoinsEffect>();
        coins.id = i;
        coins.GameTopbar = bar.gameObject;
        // The coin pile starts hidden.
        place.Coins.SetActive(false);
        return place.gameObject;
    }

    static void Customer(GameObject root)
    {
        root.tag = "Player";
        // The sprite path is Characters/ plus the root's name, so each customer prefab's name must
        // match a sprite.
        root.AddComponent<Image>().sprite = Resources.Load<Sprite>("Characters/" + root.name);
        var player = root.AddComponent<PlayerController>();
        root.AddComponent<Animator>();
        player.characterSound = root.AddComponent<AudioSource>();
        player.sound_move = Resources.Load<AudioClip>("Sound/move");
        player.sound_hello1 = Resources.Load<AudioClip>("Sound/hello1");
        player.sound_eatFood = Resources.Load<AudioClip>("Sound/eat");
        player.sound_drink = Resources.Load<AudioClip>("Sound/drink");
        player.sound_angry1 = Resources.Load<AudioClip>("Sound/angry1");
        // The big banner gets three food groups and the small one a single group.
        player._OrderBanner = Banner(root, "_OrderBanner", 3);
        player.smallOrderBanner = Banner(root, "smallOrderBanner", 1);
        player.Expressions = B.Node(root, "Expressions", false);
        B.Text(player.Expressions, "GoldBonus/Coins");
        B.Image(player.Expressions, "Reaction");
        player.Combo = B.Node(root, "Combo", false);
        player.Combo.AddComponent<Animator>();
        B.Text(player.Combo, "Combo");
    }

    // An order banner: its countdown bar and groups Food1..FoodN with that many dish slots.
    static GameObject Banner(GameObject root, string name, int groups)
    {
        GameObject banner = B.Node(root, name);
        banner.AddComponent<CountTimeOrder>().img = B.Image(banner, "Timer");
        // Group Food k gets k dish slots, so three groups make 1 + 2 + 3 = 6 DishItemStage images:
        // Food1/Dish1, Food2/Dish1..2, Food3/Dish1..3.
        for (int food = 1; food <= groups; food++)
        {
            B.Node(banner, "Food" + food, false);
            for (int dish = 1; dish <= food; dish++)
                B.Image(banner, "Food" + food + "/Dish" + dish, false).gameObject.AddComponent<DishItemStage>();
        }
        // The banner is built whole and then switched off.
        banner.SetActive(false);
        return banner;
    }

    // FoodStages' recipes of one restaurant: each slot of a recipe adds one level, whose stages are every
    // way to fill the slots so far with different ingredients; a stage's comboName lists them last first.
    static Restaurant Recipes(Kitchen kitchen, int n)
    {
        var dishes = new List<Dish>();
        foreach (string recipe in kitchen.Recipes)
        {
            string name = recipe.Split(':')[0];
            // For "hotdogDish: Sausage | Ketchup Mustard" the name is hotdogDish and the slots are
            // [Sausage] and [Ketchup, Mustard]; RemoveEmptyEntries drops the blanks that spaces
            // around ':' and '|' leave.
            string[][] slots = recipe.Split(':')[1].Split('|').Select(slot => slot.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).ToArray();
            var levels = new Levels[slots.Length];
            // One empty way to start, so level 1's ways are just the first slot's items.
            var ways = new List<List<string>> { new List<string>() };
            for (int level = 0; level < slots.Length; level++)
            {
                // Each way grows by every item of this slot it does not yet hold, as a new list. A
                // way with no new item in the slot is dropped. For hotdogDish, level 1 has
                // [Sausage] and level 2 has [Sausage, Ketchup] and [Sausage, Mustard]. For
                // burgerDish's repeated "Tomato Salad" slot, level 3 has four ways and level 4
                // adds the other of the two, so it stays at four.
                ways = ways.SelectMany(way => slots[level].Where(item => !way.Contains(item)).Select(item => way.Append(item).ToList())).ToList();
                // levelCoins is 3 + 2 × levelNumber: level 1 pays 5 and level 4 pays 11. Each
                // stage's comboName is its way reversed and joined, e.g. [Sausage, Ketchup] gives
                // KetchupSausage, with sprite Food/hotdogDish/KetchupSausage.
                levels[level] = new Levels
                {
                    levelNumber = level + 1,
                    levelCoins = 3 + 2 * (level + 1),
                    FoodStages = ways.Select(way => Stage(name, string.Concat(Enumerable.Reverse(way)))).ToArray(),
                };
            }
            dishes.Add(new Dish { DishName = name, foodType = Dish.FoodType.Food, LevelsNumber = levels });
        }
        // Drink, serving and snack are single-stage dishes named by their dish string: the drink
        // and the serving pay 4 and the snack pays 3. A null Serving adds no dish.
        dishes.Add(Single(kitchen.Drink[2], Dish.FoodType.Drink, 4));
        if (kitchen.Serving != null)
            dishes.Add(Single(kitchen.Serving[2], Dish.FoodType.Food, 4));
        dishes.Add(Single(kitchen.Snack[1], Dish.FoodType.CookieType, 3));
        return new Restaurant { RestaurantName = "Restaurant" + n, dish = dishes.ToArray() };
    }

    static Dish Single(string name, Dish.FoodType type, int coins)
    {
        // The only stage uses the dish name as comboName too, so its sprite is Food/name/name.
        var level = new Levels { levelNumber = 1, levelCoins = coins, FoodStages = new[] { Stage(name, name) } };
        return new Dish { DishName = name, foodType = type, LevelsNumber = new[] { level } };
    }

    static ItemStage Stage(string dish, string combo)
    {
        // Resources.Load returns null when no sprite is at Food/dish/combo, leaving stageImage
        // null.
        return new ItemStage { comboName = combo, stageImage = Resources.Load<Sprite>("Food/" + dish + "/" + combo) };
    }

    // The kitchen: plates on the counter (DishesContainer/DishesLeft), ready servings (DishesRight), pans,
    // machines and taps under Kitchen, lockers over locked items; DishesStates unlocks them by level.
    static void BuildKitchen(GameObject canvas, Kitchen kitchen)
    {
        GameObject root = B.Node(canvas, "Kitchen");
        GameObject left = B.Node(canvas, "DishesContainer/DishesLeft");
        GameObject right = B.Node(canvas, "DishesContainer/DishesRight");
        var states = B.Add<DishesStates>(canvas, "DishesStates");
        foreach (string[] spec in kitchen.Plates)
        {
            // Plates go under DishesLeft as spec[2] plus 1..3, with foodID spec[3], sprite
            // Food/spec[3]/plate and the FeedCustomers handler.
            GameObject[] plates = Row(i => Plate(left, spec[2] + i, spec[3], Dish.FoodType.Food, Resources.Load<Sprite>("Food/" + spec[3] + "/plate"), "FeedCustomers"));
            Set(states, spec[0], plates);
            // Lockers are images under Kitchen/Lockers named like BurgerDishLocker1, one per
            // plate, stored in the spec[1] field.
            Set(states, spec[1], Row(i => B.Image(root, "Lockers/" + spec[2] + "Locker" + i).gameObject));
            Tap<TappableItems>(root, states, spec[4], "showSingleItems").ItemsToShow = plates;
        }
        foreach (string[] spec in kitchen.Pans)
        {
            // spec[5] is the pan's dishMatchingName, empty except in Restaurant3, where it names
            // the dish the cooked item belongs to.
            GameObject[] pans = Row(i => Pan(root, spec[2] + i, spec[3], spec[5], left));
            Set(states, spec[0], pans);
            Set(states, spec[1], Row(i => B.Image(root, "Lockers/" + spec[2] + "Locker" + i).gameObject));
            Tap<TappableItems>(root, states, spec[4], "showItems").ItemsToShow = pans;
        }
        foreach (string name in kitchen.Ingredients)
        {
            // Cream[] becomes Cream: nodes CreamBlender1/Cream to CreamBlender3/Cream, each a
            // self-built ingredient, stored as an array in the Cream field; Cream is the name
            // recipes use.
            if (name.EndsWith("[]"))
            {
                string item = name.TrimEnd('[', ']');
                Set(states, item, Row(i => Ingredient(B.Node(root, item + "Blender" + i + "/" + item, false), left, true)));
            }
            else
                Ingredient(Tap<TappableIngredient>(root, states, name, "ProcessIngredientFood").gameObject, left, false);
        }
        string[] drink = kitchen.Drink;
        // One sprite, Food/<dish>/<dish>, shared by all three cups.
        Sprite drinkSprite = Stage(drink[2], drink[2]).stageImage;
        GameObject[] cups = Row(i => Cup(right, drink[0] + i, drink[2], drinkSprite));
        Set(states, drink[0], cups);
        var machine = Tap<TappableItems>(root, states, drink[1], "showSingleItems");
        machine.ItemsToShow = cups;
        // Only Restaurant1 has a visuals field (CokeBig), which gets CokeBig1..3 images under the
        // machine; an empty name skips this.
        if (drink[3] != "")
            Set(states, drink[3], Row(i => B.Image(machine.gameObject, drink[3] + i, false).gameObject));
        if (kitchen.Serving != null)
        {
            string[] serving = kitchen.Serving;
            GameObject[] items = Row(i => Plate(right, serving[0] + i, serving[2], Dish.FoodType.Food, Stage(serving[2], serving[2]).stageImage, "FeedCustomers", true));
            Set(states, serving[0], items);
            var maker = Tap<TappableItems>(root, states, serving[1], "processFriedItems");
            maker.ItemsToShow = items;
            // The maker's clock runs 3 seconds as FoodWithChildren, uses the maker's own Image as
            // its food image and is built with active false.
            maker.Clock = Clock(maker.gameObject, CookingTimer.FoodOption.FoodWithChildren, 3f, maker.GetComponent<Image>(), false).gameObject;
        }
        // The snack is a single object, not a row, and is the only item marked Unlocked here; a
        // tap on it calls FeedSmallOrderCustomer.
        GameObject snack = Plate(right, kitchen.Snack[0], kitchen.Snack[1], Dish.FoodType.CookieType, Stage(kitchen.Snack[1], kitchen.Snack[1]).stageImage, "FeedSmallOrderCustomer", true);
        snack.GetComponent<UnlockItem>().Unlocked = true;
        Set(states, kitchen.Snack[0], snack);
    }

    static GameObject[] Row(System.Func<int, GameObject> make)
    {
        // make receives 1, 2 and 3, so the names it builds end in 1..Upgrades.
        return Enumerable.Range(1, Upgrades).Select(make).ToArray();
    }

    static void Set(DishesStates states, string field, object value)
    {
        // GetField finds public fields only; a name that is not one gives null and SetValue
        // throws. The value must fit the field's type, a GameObject or a GameObject[].
        typeof(DishesStates).GetField(field).SetValue(states, value);
    }

    // A tap in the kitchen wired to its handler; those that DishesStates lists wait inactive for their level.
    static T Tap<T>(GameObject root, DishesStates states, string name, string method) where T : MonoBehaviour
    {
        // Whether a tap is listed depends only on a public DishesStates field of exactly its name,
        // so renaming that field changes how the tap is built.
        bool listed = typeof(DishesStates).GetField(name) != null;
        GameObject node = B.Node(root, name, !listed);
        node.AddComponent<Image>().sprite = Resources.Load<Sprite>("Kitchen/" + name);
        var tap = node.AddComponent<T>();
        Wire(node, tap, method);
        if (listed)
            Set(states, name, node);
        return tap;
    }

    static void Wire(GameObject node, Object target, string method)
    {
        // A Button already on the node is reused, so repeated calls on one object, such as the
        // tutorial hand, each add one more listener to the same button.
        var button = node.GetComponent<Button>() ?? node.AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method);
    }

    // An ingredient: its name is the part it adds to a dish's comboName.
    static GameObject Ingredient(GameObject node, GameObject dishes, bool own)
    {
        // With own, the node gets its Image from Kitchen/ plus its name, an UnlockItem and its own
        // TappableIngredient. Without own, the node must already carry a TappableIngredient, or
        // the next lookup gives null.
        if (own)
        {
            node.AddComponent<Image>().sprite = Resources.Load<Sprite>("Kitchen/" + node.name);
            node.AddComponent<UnlockItem>();
            Wire(node, node.AddComponent<TappableIngredient>(), "ProcessIngredientFood");
        }
        var ingredient = node.GetComponent<TappableIngredient>();
        // The node itself is the dragged item, and DishContainer is the plate parent (DishesLeft)
        // whose dishes the ingredient is added to.
        ingredient.DraggableItem = node;
        ingredient.DishContainer = dishes;
        return node;
    }

    // A dish a customer is served by a tap on it (hidden until shown); with fill, it fills itself when shown.
    static GameObject Plate(GameObject parent, string name, string foodID, Dish.FoodType type, Sprite sprite, string method, bool fill = false)
    {
        GameObject node = B.Node(parent, name, false);
        var image = node.AddComponent<Image>();
        image.sprite = sprite;
        var dish = node.AddComponent<TappableDish>();
        dish.foodID = foodID;
        dish.itemImage = image;
        // The dish starts with an empty name, no levels and an empty comboName.
        dish.dish = new Dish { DishName = "", foodType = type, LevelsNumber = new Levels[0] };
        dish.foodStage = new ItemStage { comboName = "" };
        // ProfitBio goes under the parent's parent, so a plate under DishesContainer/DishesLeft
        // gets DishesContainer/ProfitBio/<name>; parent must itself have a parent.
        dish.ProfitBioImage = B.Image(parent.transform.parent.gameObject, "ProfitBio/" + name, false).gameObject;
        node.AddComponent<UnlockItem>();
        if (fill)
            node.AddComponent<UpdateSingleDish>();
        Wire(node, dish, method);
        return node;
    }

    // A cup that a drink machine shows, filled by its own clock before it can be served.
    static GameObject Cup(GameObject parent, string name, string foodID, Sprite sprite)
    {
        GameObject cup = Plate(parent, name, foodID, Dish.FoodType.Drink, sprite, "FeedCustomers", true);
        // Cups are self-filling plates with a 2-second Drinks clock, built active, that uses the
        // cup's image as its food image.
        Clock(cup, CookingTimer.FoodOption.Drinks, 2f, cup.GetComponent<Image>(), true);
        return cup;
    }

    // A pan: its first child is the cooked item (tag CookedItem) with its Clock, then the noBurn sign.
    static GameObject Pan(GameObject root, string name, string item, string dishMatchingName, GameObject dishes)
    {
        GameObject pan = B.Node(root, name, false);
        pan.AddComponent<Image>().sprite = Resources.Load<Sprite>("Kitchen/pan");
        pan.AddComponent<UnlockItem>().WithChildrenToUnlock = true;
        // The cooked item is tagged CookedItem and hidden; initialImage keeps its raw sprite, and
        // every pan item is a CookedIngredient.
        GameObject food = B.Tagged(pan, item, "CookedItem");
        food.SetActive(false);
        var image = food.AddComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Kitchen/" + item);
        var cooked = food.AddComponent<TappableCookedItem>();
        cooked.DishContainer = dishes;
        cooked.initialImage = image.sprite;
        cooked.dishMatchingName = dishMatchingName;
        cooked.itemType = TappableCookedItem.FoodTypeEnum.CookedIngredient;
        Wire(food, cooked, "ProcessFood");
        // A 3-second CookedFood clock built active under the still hidden item, timing this item's
        // image.
        Clock(food, CookingTimer.FoodOption.CookedFood, 3f, image, true);
        B.Image(pan, "noBurn", false);
        return pan;
    }

    static CookingTimer Clock(GameObject owner, CookingTimer.FoodOption option, float seconds, Image food, bool active)
    {
        GameObject clock = B.Node(owner, "Clock", active);
        clock.AddComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1");
        var timer = clock.AddComponent<CookingTimer>();
        // The clock's own Image is also imgClock; the Full image starts at fill 0, and seconds go
        // to _timeNum.
        timer.imgClock = clock.GetComponent<Image>();
        timer.imgClockEmpty = B.Image(clock, "Empty");
        timer.imgClockFull = B.Image(clock, "Full");
        timer.imgClockFull.fillAmount = 0;
        timer.imgFood = food;
        timer.audio = clock.AddComponent<AudioSource>();
        timer._timeNum = seconds;
        timer._foodOption = option;
        return timer;
    }

    // The tutorial steps, each a hint whose hand does what it points at and then moves the tutorial on.
    static void Tutorial(GameObject canvas, string[] steps)
    {
        var controller = B.Add<TutorialController>(canvas, "TutorialController");
        controller.Tutorial = new GameObject[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            // parts[0] is the hint text, parts[1] the flags and parts[2] the targets. A step like
            // "Well done!|h|" splits into three parts with empty targets and gets only the
            // TutorialClick listener. Every step needs two bars, or parts[2] throws.
            string[] parts = steps[i].Split('|');
            GameObject step = B.Node(controller.gameObject, "Step" + i, false);
            B.Text(step, "Text", parts[0]);
            GameObject hand = B.Node(step, "Hand");
            foreach (string target in parts[2].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            {
                int dot = target.LastIndexOf('.');
                // Each target splits at its last dot. SalmonPan1/Salmon.ProcessFood finds
                // SalmonPan1's Salmon child and wires its TappableCookedItem's ProcessFood to the
                // hand. Comma-separated targets are wired in order, before the TutorialClick
                // listener below.
                Wire(hand, Handler(FindIn(canvas.transform, target.Substring(0, dot)), target.Substring(dot + 1)), target.Substring(dot + 1));
            }
            var click = hand.AddComponent<TutorialClick>();
            // One-based: Step0 gets 1.
            click.showTutorialNumber = i + 1;
            // Each flag is one letter checked with Contains, so w, r and h can be combined in any
            // order; an empty flag string sets all three false.
            click.WaitForCustomer = parts[1].Contains('w');
            click.releaseNewCustomer = parts[1].Contains('r');
            click.hideTutorial = parts[1].Contains('h');
            Wire(hand, click, "ShowHideTutorial");
            controller.Tutorial[i] = step;
        }
    }

    static Object Handler(GameObject target, string method)
    {
        // The component is picked by method name; any other method, such as showItems or
        // processFriedItems, goes to the target's TappableItems. A target without that component
        // gives null.
        switch (method)
        {
            case "ProcessFood": return target.GetComponent<TappableCookedItem>();
            case "ProcessIngredientFood": return target.GetComponent<TappableIngredient>();
            case "FeedCustomers":
            case "FeedSmallOrderCustomer": return target.GetComponent<TappableDish>();
            default: return target.GetComponent<TappableItems>();
        }
    }

    // The first object under root (breadth first) named as the path's first part, then the rest of the path.
    static GameObject FindIn(Transform root, string path)
    {
        // A count of 2 keeps everything after the first slash together: BurgerPan1/Meat gives
        // BurgerPan1 and Meat.
        string[] parts = path.Split('/', 2);
        // The queue starts with root's direct children, so root itself is never matched.
        var queue = new Queue<Transform>(root.Cast<Transform>());
        while (queue.Count > 0)
        {
            Transform node = queue.Dequeue();
            if (node.name == parts[0])
                return (parts.Length == 1 ? node : node.Find(parts[1])).gameObject;
            foreach (Transform child in node)
                queue.Enqueue(child);
        }
        // Reached only when no object under root has the first name; the scene build stops with
        // this exception.
        throw new System.ArgumentException("no " + path + " in the kitchen");
    }
}
