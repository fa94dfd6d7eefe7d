/*
 * Serializable shapes for interior upgrade tables. A restaurant holds named interiors, each with
 * per-level coin, gem and XP values and extra coin, time, tip and waiting-time values.
 */
using System;

[Serializable]
public class InteriorUpgrade
{
    public string RestaurantNumber;
    public InteriorUpgradeLevel[] levelDB;
}

[Serializable]
public class InteriorUpgradeLevel
{
    public string InteriorName;
    public InteriorUpgradeInfo[] levelNumber;
}

[Serializable]
public class InteriorUpgradeInfo
{
    public int LevelNumber;
    public int coins;
    public int gems;
    public int xp;
    public int extracoins;
    public float extratime;
    public int tipamount;
    public int waitingtime;
}
