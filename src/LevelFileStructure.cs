using System;

/// <summary>
/// The list of all restaurants in the game and their corresponding levels in json form. 
/// </summary>
[Serializable]
public class RestaurantDB
{
    public string RestaurantName;
    public LevelDB[] levelDB;
}

/// <summary>
/// Contains a list of properties to where all levels and their properties are initialized.
/// </summary>
[Serializable]
public class LevelDB
{
    public int LevelNumber;
    public int gems;
    public int customerNbr; //number of customers
    public int maxFoodId;
    public int levelType;
    public int customerWaitingTime; //timer of the customer for serving
    public int levelTime; //the timer of the level. Used only if customers have to be served in a certain amoumt of time
    public int star1; //coins needed to reach first star (1 star)
    public int star2; //coins needed to reach second star (2 stars)
    public int star3; //coins needed to reach third star (3 stars)
    public int maxDishesPerCustomer;
    public ExcludedFood[] ExcludedFood;
}

[Serializable]
public class ExcludedFood
{
    public string DishName;
    public int maxLevelNumber; //max level at which the dish will be removed from the customer order randomization
    public int maxFoodStageNumber; //max number of stages that will go into the order randomization for a specific dish. There are only 3 stages per dish.

    public bool removeAllLevels;
    
}
