using System;
using UnityEngine;

/// <summary>
/// The kitchen upgrade costs of every restaurant, read once from
/// Resources/KitchenUpgradesLevels.json into the classes of KitchenUpgradeDB.cs. For a
/// restaurant, levelDB[level - 1] holds one entry per kitchen item, in the order KitchenUpgrades
/// indexes them: the price of going from that level to the next (level 3 is the last, all 0).
/// </summary>
public class KitchenUpgradesLevels
{
    private const string FILE = "KitchenUpgradesLevels";

    private static KitchenUpgradesLevels _instance;
    public static KitchenUpgradesLevels instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new KitchenUpgradesLevels();
            }
            return _instance;
        }
    }

    private KitchenUpgradeDB[] kitchenUpgrades;

    /// <summary>
    /// The file's root object: { "kitchenUpgrade": [ one entry per restaurant ] }.
    /// </summary>
    [Serializable]
    private class KitchenFile
    {
        public KitchenUpgradeDB[] kitchenUpgrade;
    }

    private KitchenUpgradesLevels()
    {
        kitchenUpgrades = JsonUtility.FromJson<KitchenFile>(Resources.Load<TextAsset>(FILE).text).kitchenUpgrade;
    }

    /// <summary>
    /// The kitchen table of a restaurant by index from 0 (restaurant 1 is 0).
    /// </summary>
    public KitchenUpgradeDB getKitchenUpgrade(int restaurantIndex)
    {
        return kitchenUpgrades[restaurantIndex];
    }
}
