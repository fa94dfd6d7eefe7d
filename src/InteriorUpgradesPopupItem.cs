/*
 * One buyable row for an interior item in the upgrade popup. Start builds the PlayerPrefs key
 * "{Item}_{restaurant}", fetches the next level's data from InteriorUpgradeDB, and fills the cost,
 * XP and bonus labels. Upgrade checks gems and then coins. On success it spends both, adds XP,
 * raises the item level and the restaurant's upgrade count, refreshes the InteriorUpgrades view
 * and closes the popup. If either currency is short, it opens a store prefab instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteriorUpgradesPopupItem : MonoBehaviour {

    public int currentRestaurant;
    public string currentLevelName;
    public int currentInteriorUpgradeLevel;

    public GameObject GemsText;
    public GameObject CoinsText;
    public GameObject XpText;
    public GameObject CoinsExtra;
    public GameObject CookingTimeExtra;
    public GameObject TipsExtra;
    public GameObject ClientsTimeExtra;

    /// <summary>
    /// ToString of these values forms both PlayerPrefs keys and child names, so they must match
    /// "Aquarium", "TV", "Tables" and "Plants".
    /// </summary>
    public enum InteriorType { Aquarium, TV, Tables, Plants };
    public InteriorType interiorType;

    InteriorUpgradeInfo ItemInfo;

    // Use this for initialization
    void Start() {
        currentRestaurant = LevelsSet.getCurrentRestaurant();
        currentLevelName = interiorType.ToString() + "_" + currentRestaurant;
        // The level on offer is the saved level plus one, capped at the maximum; with a maximum of
        // 5 and a saved level of 5, it gives 6, capped to 5, so a finished item shows the last
        // level's data.
        currentInteriorUpgradeLevel = PlayerPrefs.GetInt(currentLevelName) +1;
        if(currentInteriorUpgradeLevel > GameConstant.maxInteriorUpgradeLevelPerItem)
        {
            currentInteriorUpgradeLevel = GameConstant.maxInteriorUpgradeLevelPerItem;
        }

        ItemInfo = InteriorUpgradeDB.instance.getInteriorUpgrade(interiorType.ToString(), currentInteriorUpgradeLevel);

        XpText.GetComponent<Text>().text = "+" + ItemInfo.xp;

        // This check uses the uncapped value, so cost labels are switched on only while a further
        // level exists.
        if (PlayerPrefs.GetInt(currentLevelName) + 1 <= GameConstant.maxInteriorUpgradeLevelPerItem)
        {
            GemsText.SetActive(true);
            CoinsText.SetActive(true);

            GemsText.transform.GetChild(0).GetComponent<Text>().text = ItemInfo.gems.ToString();
            CoinsText.transform.GetChild(0).GetComponent<Text>().text = ItemInfo.coins.ToString();
        }

        // Each bonus row appears only when its value is positive.
        if(ItemInfo.extracoins > 0)
        {
            CoinsExtra.SetActive(true);
            CoinsExtra.transform.GetChild(0).GetComponent<Text>().text = "+" + ItemInfo.extracoins;
        }

        if (ItemInfo.extratime > 0)
        {
            CookingTimeExtra.SetActive(true);
            CookingTimeExtra.transform.GetChild(0).GetComponent<Text>().text = "+" + ItemInfo.extratime + "s";
        }

        if (ItemInfo.tipamount > 0)
        {
            TipsExtra.SetActive(true);
            TipsExtra.transform.GetChild(0).GetComponent<Text>().text = "+" + ItemInfo.tipamount;
        }

        if (ItemInfo.waitingtime > 0)
        {
            ClientsTimeExtra.SetActive(true);
            ClientsTimeExtra.transform.GetChild(0).GetComponent<Text>().text = "+" + ItemInfo.waitingtime + "s";
        }
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Gems are checked before coins, so a player short of both is shown the gems store.
    /// </summary>
    public void Upgrade()
    {
        int currentGems = GlobalFunctions.GetGems();
        int currentCoins = GlobalFunctions.GetCoins();

        int neededGems = ItemInfo.gems;
        int neededCoins = ItemInfo.coins;

        int xpIncrease = ItemInfo.xp;

        if (neededGems <= currentGems)
        {
            if (neededCoins <= currentCoins)
            {
                GlobalFunctions.SubtractCoins(neededCoins);
                GlobalFunctions.SubtractGems(neededGems);
                GlobalFunctions.AddGameXP(xpIncrease);

                PlayerPrefs.SetInt(currentLevelName, PlayerPrefs.GetInt(currentLevelName) + 1);
                // The restaurant-wide count raised here is the numerator of the popup's overall
                // progress bar.
                PlayerPrefs.SetInt("RESTAURANT_" + currentRestaurant + "_MAX_INTERIOR_UPGRADES", PlayerPrefs.GetInt("RESTAURANT_" + currentRestaurant + "_MAX_INTERIOR_UPGRADES") + 1);

                // The view is refreshed before the popup goes, so the new level and its particles
                // are visible when it closes.
                InteriorUpgrades.instance.refreshInteriorUpgrades(interiorType.ToString());

                this.gameObject.SetActive(false);

                Destroy(InteriorUpgradesPopup.instance.gameObject);

                SoundManager.instance.Sound_CollectGem();

            }
            else
            {
                // The store prefab is loaded from Resources and placed under the "Canvas" object
                // the same way as the upgrade popup.
                GameObject ItemObj = Instantiate(Resources.Load("Game/CoinsIAP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                ItemObj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                ItemObj.SetActive(true);
            }

        }
        else
        {
      

            GameObject ItemObj = Instantiate(Resources.Load("Game/GemsIAP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            ItemObj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            ItemObj.SetActive(true);
        }
    }

}
