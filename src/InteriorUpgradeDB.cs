using System;
using UnityEngine;

/// <summary>
/// The interior upgrades of every restaurant (Aquarium, Tables, TV, Plants at levels 0 to 3), read
/// once from Resources/InteriorUpgradeDB.json into the classes of InteriorFileStructure.cs. Each
/// level holds its price and the whole effect owned at that level; level 0 is no upgrade.
/// </summary>
public class InteriorUpgradeDB
{
    private const string FILE = "InteriorUpgradeDB";

    private static InteriorUpgradeDB _instance;
    public static InteriorUpgradeDB instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InteriorUpgradeDB();
            }
            return _instance;
        }
    }

    private InteriorUpgrade[] interiorUpgrades;

    /// <summary>
    /// The file's root object: { "interiorUpgrade": [ one entry per restaurant ] }.
    /// </summary>
    [Serializable]
    private class InteriorFile
    {
        public InteriorUpgrade[] interiorUpgrade;
    }

    private InteriorUpgradeDB()
    {
        interiorUpgrades = JsonUtility.FromJson<InteriorFile>(Resources.Load<TextAsset>(FILE).text).interiorUpgrade;
    }

    /// <summary>
    /// The entry of interiorType ("Aquarium", "Tables", "TV" or "Plants") at level (0 to
    /// maxInteriorUpgradeLevelPerItem) for the current restaurant. Level 0, or anything missing,
    /// answers an entry whose prices and effects are all 0.
    /// </summary>
    public InteriorUpgradeInfo getInteriorUpgrade(string interiorType, int level)
    {
        int restaurant = LevelsSet.getCurrentRestaurant();
        if (level <= 0)
        {
            return new InteriorUpgradeInfo();
        }
        if (level > GameConstant.maxInteriorUpgradeLevelPerItem)
        {
            level = GameConstant.maxInteriorUpgradeLevelPerItem;
        }
        foreach (InteriorUpgrade upgrade in interiorUpgrades)
        {
            if (upgrade.RestaurantNumber != restaurant.ToString())
            {
                continue;
            }
            foreach (InteriorUpgradeLevel item in upgrade.levelDB)
            {
                if (item.InteriorName != interiorType)
                {
                    continue;
                }
                foreach (InteriorUpgradeInfo info in item.levelNumber)
                {
                    if (info.LevelNumber == level)
                    {
                        return info;
                    }
                }
            }
        }
        Debug.LogWarning("InteriorUpgradeDB: no " + interiorType + " level " + level + " for restaurant " + restaurant);
        return new InteriorUpgradeInfo { LevelNumber = level };
    }
}
