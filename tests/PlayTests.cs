// Playing a restaurant level and its in-game tutorial: customers order, the
// kitchen cooks and builds dishes, serving pays; then the rules those rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    const string Kitchen = "Canvas/Kitchen/", Left = "Canvas/DishesContainer/DishesLeft/", Right = "Canvas/DishesContainer/DishesRight/";

    // A player back at the game: first launch seeded, every tutorial seen, this restaurant and level picked.
    static void Returning(int restaurant, int level)
    {
        Fresh(restaurant, level);
        foreach (string key in new[] { "TutMap1", "TutMap2", "TutInteriorUpgrade" })
            PlayerPrefs.SetInt(key, 1);
        for (int l = 1; l <= 10; l++)
            PlayerPrefs.SetInt("TutRes" + restaurant + "Level" + l, 1);
    }

    static void Fresh(int restaurant, int level)
    {
        Assert.NotNull(GlobalFunctions.instance);
        PlayerPrefs.SetInt("currentRestaurant", restaurant);
        PlayerPrefs.SetInt("currentRestaurantLevel", level);
    }

    static void Play(int restaurant)
    {
        Load("Restaurant" + restaurant);
        Click("Canvas/MissionPopup(Clone)/btnStart");
    }

    // The first customer, once seated with its order up.
    static PlayerController Seated()
    {
        Host.Run(3);
        PlayerController customer = Customers().First();
        Assert.True(customer._OrderBanner.activeInHierarchy);
        return customer;
    }

    static PlayerController[] Customers() =>
        Find("Canvas/CustomerParent").transform.Cast<Transform>().Select(t => t.GetComponent<PlayerController>()).ToArray();

    // What the order banner's first slot shows.
    static string Order(PlayerController customer) =>
        customer._OrderBanner.transform.Find("Food1/Dish1").GetComponent<DishItemStage>().itemStage.comboName;

    // Makes what a restaurant 1 level 1 customer ordered (a plain burger or a cola) and serves it.
    static void Serve(PlayerController customer)
    {
        if (Order(customer) == "Meat")
        {
            Click(Kitchen + "BurgerBunTap");
            Click(Kitchen + "MeatTap");
            Host.Run(3.2f);
            Click(Kitchen + "BurgerPan1/Meat");
            Click(Left + "BurgerDish1");
        }
        else
        {
            Assert.Equal("ColaDish", Order(customer));
            Click(Kitchen + "CokeMachine");
            Host.Run(2.2f);
            Click(Right + "Coke1");
        }
    }

    static TappableDish Plate(string name) => Find(Left + name).GetComponent<TappableDish>();

    [Fact]
    public void APlayerServesACustomerForCoinsTipXpAndACombo()
    {
        Returning(1, 1);
        Play(1);
        Assert.Equal("0/16", TextOf("Canvas/GameTopBar/CoinsContainer/Coins"));
        PlayerController customer = Seated();
        Assert.Equal("3", TextOf("Canvas/GameTopBar/Customers/Count"));
        Assert.InRange(customer._OrderBanner.GetComponent<CountTimeOrder>().img.fillAmount, 0.5f, 0.99f);
        int price = Order(customer) == "Meat" ? 5 : 4;
        Serve(customer);
        Assert.Equal("1X", TextOf("Canvas/ComboTimerContainer/ComboCount"));
        Host.Run(0.5f);
        Assert.True(Find("Canvas/OrderPlaces/OrderPlace1/Coins").activeSelf);
        Assert.Equal("+1", customer.Expressions.transform.Find("GoldBonus/Coins").GetComponent<Text>().text);
        Assert.Equal("", Do("tap Canvas/OrderPlaces/OrderPlace1/Coins"));
        Assert.False(Find("Canvas/OrderPlaces/OrderPlace1/Coins").activeSelf);
        Assert.Equal(price + 1 + "/16", TextOf("Canvas/GameTopBar/CoinsContainer/Coins"));
        Assert.Equal(((price + 1) / 2).ToString(), TextOf("Canvas/GameTopBar/XPContainer/XP"));
        Assert.Equal(1, GameSetting.customersServed);
        Assert.Equal(1, GameSetting.Current_Bonus);

        // The next customer takes the freed seat. The two after it are served as they sit, with tips; it is
        // served once its order timer is past half, tips nothing, and the seat's earlier tip is not counted again.
        Host.Run(2);
        PlayerController next = Customers().Single(c => c != customer && c._target == Find("Canvas/OrderPlaces/OrderPlace1").transform);
        while (!next.isOrder || !next._OrderBanner.GetComponent<CountTimeOrder>().state50)
        {
            Host.Run(1);
            foreach (PlayerController other in Customers().Where(c => c != next && c.isOrder && !c.isOrderDone))
                Serve(other);
        }
        Assert.Equal("0", TextOf("Canvas/ComboTimerContainer/ComboCount"));
        Serve(next);
        Host.Run(4);
        Assert.Equal(4, GameSetting.customersServed);
        Assert.Equal(3, GameSetting.Current_Bonus);
    }

    [Fact]
    public void TheFirstPlayOfRestaurantOneLevelOneRunsItsTutorialToTheEnd()
    {
        Fresh(1, 1);
        Play(1);
        PlayerController first = Seated();
        Assert.True(Find("Canvas/TutorialController/Step0").activeSelf);
        Assert.Equal("Meat", Order(first));
        Click("Canvas/TutorialController/Step0/Hand");
        Click("Canvas/TutorialController/Step1/Hand");
        Host.Run(3.2f);
        Click("Canvas/TutorialController/Step2/Hand");
        Assert.Equal("Meat", Plate("BurgerDish1").foodStage.comboName);
        Click("Canvas/TutorialController/Step3/Hand");
        Assert.Equal(1, GameSetting.tutorialServeCount);
        Assert.True(Find("Canvas/TutorialController/Step4").activeSelf);
        Host.Run(8);
        var drinker = Customers().Single(c => c.isOrder && !c.isOrderDone && Order(c) == "ColaDish");
        Click("Canvas/TutorialController/Step4/Hand");
        Host.Run(2.2f);
        Click("Canvas/TutorialController/Step5/Hand");
        Assert.True(drinker.isOrderDone);
        Click("Canvas/TutorialController/Step6/Hand");
        Click("Canvas/TutorialController/Step7/Hand");
        Assert.Equal(2, GameSetting.tutorialServeCount);
        Assert.Equal(1, PlayerPrefs.GetInt("TutRes1Level1"));
        Assert.False(TutorialController.isTutorial);
        Assert.False(Find("Canvas/TutorialController").activeSelf);
    }

    [Fact]
    public void IngredientsBuildADishStageByStageAndAWrongOneIsRefused()
    {
        Returning(1, 4);
        Play(1);
        // A tap with a legacy Animation and no Animator still sets out its plate.
        Find(Kitchen + "BurgerBunTap").AddComponent<Animation>();
        Click(Kitchen + "BurgerBunTap");
        Click(Kitchen + "Tomato");
        Assert.Equal(0, Plate("BurgerDish1").levelNumber);
        Click(Kitchen + "MeatTap");
        Host.Run(3.2f);
        Assert.True(Active(Kitchen + "BurgerPan1/Meat/burnSmoke"));
        Click(Kitchen + "BurgerPan1/Meat");
        Assert.False(Find(Kitchen + "BurgerPan1/Meat").activeSelf);
        Assert.DoesNotContain(Find(Kitchen + "BurgerPan1/Meat").transform.Cast<Transform>(), t => t.name.StartsWith("burnSmoke"));
        Click(Kitchen + "Ketchup");
        Click(Kitchen + "Ketchup");
        Click(Kitchen + "Tomato");
        TappableDish burger = Plate("BurgerDish1");
        Assert.Equal("TomatoKetchupMeat", burger.foodStage.comboName);
        Assert.Equal(3, burger.levelNumber);
        Assert.Equal(9, burger.levelCoins);
        Assert.Same(Resources.Load<Sprite>("Food/burgerDish/TomatoKetchupMeat"), burger.GetComponent<Image>().sprite);
        Click(Kitchen + "Mustard");
        Assert.Equal(3, burger.levelNumber);
    }

    [Fact]
    public void ADoubleTapThrowsAnUnorderedDishAway()
    {
        Returning(1, 1);
        Play(1);
        Assert.Equal("ColaDish", Order(Seated()));
        Click(Kitchen + "BurgerBunTap");
        Click(Kitchen + "MeatTap");
        Host.Run(3.2f);
        Click(Kitchen + "BurgerPan1/Meat");
        Click(Left + "BurgerDish1");
        Assert.True(Find(Left + "BurgerDish1").activeSelf);
        Click(Left + "BurgerDish1");
        Assert.False(Find(Left + "BurgerDish1").activeSelf);
        Assert.Equal(0, Plate("BurgerDish1").levelNumber);
        Assert.Empty(Plate("BurgerDish1").lastLevelComboName);
        Assert.Equal(0, GameSetting.customersServed);
    }

    // getRandomDish draws from the restaurant's dishes, leaving out the snack and what ExcludedFood removes
    // or limits to a level or a number of stages.
    [Theory]
    [InlineData("hotdogDish,FryDish", 0, 0, 1, "burgerDish:Meat ColaDish:ColaDish")]
    [InlineData("burgerDish", 1, 0, 2, "burgerDish:Meat hotdogDish:KetchupSausage hotdogDish:MustardSausage")]
    [InlineData("burgerDish", 0, 1, 3, "burgerDish:TomatoKetchupMeat")]
    public void ARandomDishHonoursExcludedFood(string dishes, int maxLevel, int maxStages, int level, string expected)
    {
        Returning(1, 1);
        Load("Restaurant1");
        GameSetting.excludedFood = dishes.Split(',').Select(name => new ExcludedFood
        {
            DishName = name, maxLevelNumber = maxLevel, maxFoodStageNumber = maxStages, removeAllLevels = maxLevel == 0 && maxStages == 0,
        }).ToArray();
        var customer = Object.Instantiate(RestaurantManager.instance.Customers[0]).GetComponent<PlayerController>();
        MethodInfo draw = typeof(PlayerController).GetMethod("getRandomDish", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 60; i++)
            draw.Invoke(customer, new object[] { level });
        var drawn = customer.randomDish.Zip(customer.randomFoodStage, (dish, stage) => dish.DishName + ":" + stage.comboName);
        Assert.Equal(expected.Split(' ').OrderBy(s => s), drawn.Distinct().OrderBy(s => s));
    }

    // The dishes served in a row: from the third each shows the combo and adds 2 coins, the sixth pays 6 more;
    // the count falls back to 0 three seconds after the last one.
    [Theory]
    [InlineData(0, "1X", false, 0)]
    [InlineData(2, "3X", true, 2)]
    [InlineData(5, "0", true, 8)]
    public void ServingDishesInARowCountsACombo(int before, string count, bool combo, int extra)
    {
        Returning(1, 1);
        Play(1);
        PlayerController customer = Seated();
        GameSetting.countComboDishesServed = before;
        GameSetting.countComboTimer = 10;
        Find("Canvas/ComboTimerContainer/ComboCount").GetComponent<Text>().text = before + "X";
        Serve(customer);
        Assert.Equal(count, TextOf("Canvas/ComboTimerContainer/ComboCount"));
        Assert.Equal(combo, customer.Combo.activeSelf);
        Assert.Equal(before == 5, Find("Canvas/ComboTimerContainer/ComboGold").activeSelf);
        if (combo)
            Assert.Equal("X" + (before + 1) + " COMBO", customer.Combo.transform.Find("Combo").GetComponent<Text>().text);
        Assert.Equal(extra, GameSetting.Current_Coins);
        Host.Run(3.2f);
        Assert.Equal("0", TextOf("Canvas/ComboTimerContainer/ComboCount"));
        Assert.Equal(0, GameSetting.countComboDishesServed);
    }

    // Cooked food burns one cooking time after it is done, and a tap then throws it away for 2 coins;
    // with the no-burn booster the clock stops once it is done and the food waits for the plate.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CookingBurnsUnlessNoBurn(bool noBurn)
    {
        Returning(1, 1);
        Play(1);
        GameSetting.burnBoostActive = noBurn;
        GameSetting.Current_Coins = 10;
        Click(Kitchen + "BurgerBunTap");
        Click(Kitchen + "MeatTap");
        Assert.Equal(noBurn, Find(Kitchen + "BurgerPan1/noBurn").activeSelf);
        Host.Run(6.5f);
        var meat = Find(Kitchen + "BurgerPan1/Meat").GetComponent<TappableCookedItem>();
        Assert.Equal(!noBurn, meat.isBurned);
        Assert.Equal(noBurn ? 0 : 1, GameSetting.foodBurned);
        Assert.False(Find(Kitchen + "BurgerPan1/Meat/Clock").activeSelf);
        Click(Kitchen + "BurgerPan1/Meat");
        Assert.False(meat.gameObject.activeSelf);
        Assert.Equal(noBurn ? 10 : 8, GameSetting.Current_Coins);
        Assert.Equal(noBurn ? "Meat" : "", Plate("BurgerDish1").foodStage.comboName);
    }
}
