/*
 * Shows a restaurant's interior furniture at its saved upgrade levels. On enable it finds the two
 * background roots by tag and reads the current restaurant and the four item levels from
 * PlayerPrefs. It then picks a view by scene name: the "InteriorUpgrade" scene gets the
 * reset-and-redraw view with level bullets, and any other scene only switches on the current level
 * objects. Child objects are found by path strings such as "Restaurant{n}/{Item}/level{k}", so the
 * scene hierarchy must use exactly those names. The static instance lets InteriorUpgradesPopupItem
 * call refreshInteriorUpgrades after a purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InteriorUpgrades : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so the most recently enabled component is the one reached;
    /// InteriorUpgradesPopupItem.Upgrade goes through it.
    /// </summary>
    public static InteriorUpgrades instance;

    public GameObject RestaurantBGinGame;
    public GameObject RestaurantBG;
    public GameObject InteriorUpgradePopup;

    public int AquariumLvl;
    public int TablesLvl;
    public int TVLvl;
    public int PlantsLvl;

    public string currentSceneName;
    public string PathToRestaurants;

    /// <summary>
    /// 1-based restaurant number from LevelsSet.getCurrentRestaurant; it builds both the child
    /// paths and the PlayerPrefs keys.
    /// </summary>
    public int currentRestaurant;

    void OnEnable()
    {
        instance = this;
        RestaurantBGinGame = GameObject.FindWithTag("RestaurantBGinGame");
        RestaurantBG = GameObject.FindWithTag("RestaurantBG");
        Scene sceneActive = SceneManager.GetActiveScene();
        currentSceneName = sceneActive.name;
        currentRestaurant = LevelsSet.getCurrentRestaurant();
        // Levels must be loaded before either show method runs, because both build their paths
        // from these fields.
        getCurrentInteriorLevels();

        if (currentSceneName == "InteriorUpgrade")
        {
            showInteriorUpgrades();
        }
        else
        {
            showCurrentUpgrades();
        }
    }

    /// <summary>
    /// Only switches objects on and never turns other levels off, so it relies on the in-game
    /// hierarchy starting with the level objects inactive; each path must exist, since
    /// Transform.Find returns null for a missing child.
    /// </summary>
    public void showCurrentUpgrades()
    {
        RestaurantBGinGame.transform.Find("Restaurant" + currentRestaurant).gameObject.SetActive(true);
        RestaurantBGinGame.transform.Find("Restaurant" + currentRestaurant + "/Aquarium/level" + AquariumLvl).gameObject.SetActive(true);
        RestaurantBGinGame.transform.Find("Restaurant" + currentRestaurant + "/Tables/level" + TablesLvl).gameObject.SetActive(true);
        RestaurantBGinGame.transform.Find("Restaurant" + currentRestaurant + "/TV/level" + TVLvl).gameObject.SetActive(true);
        RestaurantBGinGame.transform.Find("Restaurant" + currentRestaurant + "/Plants/level" + PlantsLvl).gameObject.SetActive(true);
    }

    public void showInteriorUpgrades()
    {
        // The loop uses <=, so indexes run from 0 through the maximum inclusive; with a maximum of
        // 5, level0 to level5 are turned off, which is six objects per item. Clearing first keeps
        // a refresh after an upgrade from leaving the old and new level both visible.
        for (int i = 0; i <= GameConstant.maxInteriorUpgradeLevelPerItem; i++)
        {
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Aquarium/level" + i).gameObject.SetActive(false);
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Tables/level" + i).gameObject.SetActive(false);
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/TV/level" + i).gameObject.SetActive(false);
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Plants/level" + i).gameObject.SetActive(false);            
        }
        // Only after every level is cleared is the saved level of each item switched back on.
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant).gameObject.SetActive(true);
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Aquarium/level" + AquariumLvl).gameObject.SetActive(true);
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Tables/level" + TablesLvl).gameObject.SetActive(true);
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/TV/level" + TVLvl).gameObject.SetActive(true);
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Plants/level" + PlantsLvl).gameObject.SetActive(true);

        showBullets();
    }

    /// <summary>
    /// Rereads PlayerPrefs so a level saved a moment ago is drawn, then plays the particles under
    /// that item; InteriorType must match a child name such as "Aquarium".
    /// </summary>
    public void refreshInteriorUpgrades(string InteriorType)
    {
        getCurrentInteriorLevels();
        showInteriorUpgrades();
        RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/" + InteriorType + "/InteriorParticles").GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Bullets are numbered from 1, so level 3 fills Bullet1 to Bullet3 and level 0 fills none; the
    /// "full" markers are only ever switched on here.
    /// </summary>
    public void showBullets()
    {
        for(int i = 1; i <= AquariumLvl; i++)
        {
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Aquarium/LevelBullets/Bullet"+i+"/full").gameObject.SetActive(true);
        }

        for (int i = 1; i <= TablesLvl; i++)
        {
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Tables/LevelBullets/Bullet" + i + "/full").gameObject.SetActive(true);
        }

        for (int i = 1; i <= TVLvl; i++)
        {
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/TV/LevelBullets/Bullet" + i + "/full").gameObject.SetActive(true);
        }

        for (int i = 1; i <= PlantsLvl; i++)
        {
            RestaurantBG.transform.Find("Restaurant" + currentRestaurant + "/Plants/LevelBullets/Bullet" + i + "/full").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so an item never upgraded reads as level 0;
    /// the keys look like "TV_2".
    /// </summary>
    public void getCurrentInteriorLevels()
    {
        AquariumLvl = PlayerPrefs.GetInt("Aquarium_" + currentRestaurant);
        TablesLvl = PlayerPrefs.GetInt("Tables_" + currentRestaurant);
        TVLvl = PlayerPrefs.GetInt("TV_" + currentRestaurant);
        PlantsLvl = PlayerPrefs.GetInt("Plants_" + currentRestaurant);
    }

    /// <summary>
    /// The popup is placed under the object tagged "Canvas"; passing false to SetParent keeps its
    /// local layout instead of its world position. setInteriorType runs before SetActive so the
    /// popup is set up when it first appears.
    /// </summary>
    public void showPopup(string InteriorType)
    {
        SoundManager.instance.SoundButtonClick();
        GameObject ItemObj = Instantiate(InteriorUpgradePopup, new Vector3(0, 0, 0), Quaternion.identity);
        ItemObj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        ItemObj.GetComponent<InteriorUpgradesPopup>().setInteriorType(InteriorType);
        ItemObj.SetActive(true);
    }

    public void goBackToMap()
    {
        SoundManager.instance.SoundButtonClick();
        // The coroutine runs on this component, so destroying it during the load would stop the
        // scene change.
        StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));
    }
}
