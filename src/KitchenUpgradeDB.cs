/*
 * Serializable data classes for kitchen upgrade prices: a restaurant holds an array of levels, and
 * each level holds per-dish coin, gem and XP costs, filled by Unity serialization.
 */
using UnityEngine;

[System.Serializable]
public class KitchenUpgradeDB
{
    public int RestaurantNumber;
    public KitchenLevelUpgradeDB[] levelDB;
}

[System.Serializable]
public class KitchenLevelUpgradeDB
{
    public int LevelNumber;
    public KitchenDishUpgradeDB[] KitchenDishUpgradeDB;
}

[System.Serializable]
public class KitchenDishUpgradeDB
{
    public string dishName;
    public int coins;
    public int gems;
    public int xp;
}
