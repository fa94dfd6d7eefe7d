/*
 * When the scene starts, the component registers itself as the shared instance and may open popups
 * under the object tagged Canvas. These are a kitchen-upgrade popup while a saved flag equals 1,
 * at most one of three random purchase promos on the Map scene once the player is past early
 * progress, and a restaurant-unlock popup while its key exists. It then fills the coin, gem, XP
 * and level labels. Other code can refresh those labels through instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopMenuMap : MonoBehaviour
{
    public static TopMenuMap instance;
    public Text txtCoins;
    public Text txtGems;
    public Text txtXp;
    public Text txtLvl;

    public int countInit;

    // Use this for initialization
    void Start()
    {
        // Set Instance
        instance = this;
        UnityEngine.SceneManagement.Scene mScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        string sceneName = mScene.name;

        if (PrePlayPopup.instance == null && !TutorialController.isTutorial && sceneName == "Map" && PlayerPrefs.GetInt("showKitchenUpgrade") != 1)
        {
        }

        // Nothing here clears the flag, so this popup reappears on each Start while it stays 1.
        if (PlayerPrefs.GetInt("showKitchenUpgrade") == 1)
        {
            GameObject KitchenUpgradesPopup = Resources.Load("Game/KitchenUpgrades") as GameObject;
            GameObject KitchenUpgradesPopupInstance = Instantiate(KitchenUpgradesPopup, new Vector3(0, 0, 0), Quaternion.identity);
            KitchenUpgradesPopupInstance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            KitchenUpgradesPopupInstance.SetActive(true);
        }

        if (sceneName == "Map")
        {
            // Promos need the player past level 5 of the first restaurant, or to be in any later
            // restaurant.
            if (LevelsSet.getCurrentLevelRestaurant() > 5 || LevelsSet.getCurrentRestaurant() > 1)
            {
                // Each condition draws a fresh Random.value, and the else-if chain allows at most
                // one promo per Start. On a Saturday, if the weekend check fails, the starter pack
                // is tried with a new draw, then the kitchen pack with another. A stored key for a
                // promo turns that promo off.
                if (UnityEngine.Random.value < GameConstant.mapWeekendIapChance && !PlayerPrefs.HasKey("MapPromoWeekendIap") && !TutorialController.isTutorial
                    && (DateTime.Now.DayOfWeek == DayOfWeek.Sunday || DateTime.Now.DayOfWeek == DayOfWeek.Saturday))
                {
                    GameObject promoPopup = Resources.Load("Game/WeekendPromo") as GameObject;
                    GameObject promoPopupInstance = Instantiate(promoPopup, new Vector3(0, 0, 0), Quaternion.identity);
                    promoPopupInstance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                    promoPopupInstance.SetActive(true);
                }
                else if (UnityEngine.Random.value < GameConstant.mapIapChance && !PlayerPrefs.HasKey("MapPromoIap") && !TutorialController.isTutorial)
                {
                    GameObject promoPopup = Resources.Load("Game/StarterPack") as GameObject;
                    GameObject promoPopupInstance = Instantiate(promoPopup, new Vector3(0, 0, 0), Quaternion.identity);
                    promoPopupInstance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                    promoPopupInstance.SetActive(true);
                }
                else if (UnityEngine.Random.value < GameConstant.mapKitchenIapChance && !PlayerPrefs.HasKey("KitchenPromoIap") && !TutorialController.isTutorial)
                {
                    GameObject promoPopup = Resources.Load("Game/KitchenPack") as GameObject;
                    GameObject promoPopupInstance = Instantiate(promoPopup, new Vector3(0, 0, 0), Quaternion.identity);
                    promoPopupInstance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                    promoPopupInstance.SetActive(true);
                }

                // Logs a new draw, not any value the checks above used.
                Debug.Log(UnityEngine.Random.value);
            }
        }

        // This check runs apart from the promos, so it can stack a second popup on the Canvas in
        // the same Start.
        if(PlayerPrefs.HasKey("NewRestaurantUnlockedPopup"))
        {
            GameObject popup = Resources.Load("Game/UnlockRestaurantComplete") as GameObject;
            // This local shadows the static instance field, which stays set to this component.
            GameObject instance = Instantiate(popup, new Vector3(0, 0, 0), Quaternion.identity);
            instance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            instance.SetActive(true);
        }

        updateCoinsGemsXp();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void updateCoinsGemsXp()
    {
        // The purchase sound plays only on the first call while countInit is 0; the increment
        // stops it on later refreshes. A nonzero value set beforehand means it never plays.
        if (countInit == 0)
        {
            SoundManager.instance.Sound_BuyIAP();
            countInit++;
        } 

        txtCoins.text = GlobalFunctions.GetCoins().ToString();
        txtGems.text = GlobalFunctions.GetGems().ToString();
        txtXp.text = GlobalFunctions.GetGameXpText().ToString();
        txtLvl.text = GlobalFunctions.GetGameXpLvl().ToString();
    }
}
