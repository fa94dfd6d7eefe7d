/*
 * Runs the level-won panel: it shows the run's results, awards one to three stars from the coins
 * earned, and may show a rating prompt or an in-app purchase promotion. Star tiers subtract gems
 * from GameSetting.Current_Gems, and an optional rewarded video doubles the run's coins and gems.
 * Both must happen before GoNext, which saves those GameSetting values into progress. On a replay,
 * GoNext adds only the difference from the stored record, and only when the star count improves;
 * it then picks the next scene. Both Replay and GoNext restore Time.timeScale to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameWin : MonoBehaviour
{

    public GameObject[] Star;
    [SerializeField]
    private Text txtCoins;
    [SerializeField]
    private Text txtGems;
    [SerializeField]
    private Text txtXP;
    [SerializeField]
    private Text coinTips;
    [SerializeField]
    private Text clientServed;
    [SerializeField]
    private Text coinsLevel;
    [SerializeField]
    private Text coinsGlobal;
    public GameObject LevelType;
    public GameObject DoubleCoinsBtn;
    public GameObject IapPromoPopup;
    
    // Use this for initialization
    void Start () {
        
        // The labels are filled first; showStars then overwrites txtGems after applying the
        // star-tier gem deduction.
        showPopupInfo();
        GlobalFunctions.ShowLevelTypes(LevelType);
        StartCoroutine(showStars());
        showPromoIap();

        // The rating prompt appears on every fifth level of a restaurant (5, 10, 15…) until a
        // Rating key exists; it is loaded from Resources/Game/RateUs.
        if ((!PlayerPrefs.HasKey("Rating")) && ( (LevelsSet.getCurrentLevelRestaurant() % 5) == 0 ))
        {
            GameObject popUp = Instantiate(Resources.Load("Game/RateUs"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            popUp.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            popUp.SetActive(true);
        }
        // The double-coins button is enabled on each win, and HandleShowResult hides it after one
        // finished video.
        DoubleCoinsBtn.SetActive(true);
    }

    void Update()
    {

    }

    private IEnumerator showStars()
    {
        // Tiers are half-open ranges on the run's coins. [STAR1, STAR2) gives one star and costs 2
        // gems, [STAR2, STAR3) gives two stars and costs 1, and STAR3 or more gives three stars at
        // no cost. For example, with 5 gems earned a one-star finish leaves 3. Coins below STAR1
        // show no star and leave Current_Stars and the gems unchanged.
        if(GameSetting.Current_Coins >= GameSetting.STAR1 && GameSetting.Current_Coins<GameSetting.STAR2 )
        {
            GameSetting.Current_Gems -= 2;
            txtGems.text = GameSetting.Current_Gems.ToString();
            GameSetting.Current_Stars = 1;
            Star[0].SetActive(true);
 
        }
        else if(GameSetting.Current_Coins>=GameSetting.STAR2 && GameSetting.Current_Coins < GameSetting.STAR3 )
        {
            GameSetting.Current_Gems--;
            txtGems.text = GameSetting.Current_Gems.ToString();
            GameSetting.Current_Stars = 2;
            Star[0].SetActive(true);
            // Stars are revealed one after another, with pauses of 0.5 s and then 1 s measured in
            // scaled game time.
            yield return new WaitForSeconds(0.5f);
            Star[1].SetActive(true);
        }
        else if (GameSetting.Current_Coins >=GameSetting.STAR3)
        {
            txtGems.text = GameSetting.Current_Gems.ToString();
            GameSetting.Current_Stars = 3;
            Star[0].SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star[1].SetActive(true);
            yield return new WaitForSeconds(1f);
            Star[2].SetActive(true);
        }
    }

    public void showPopupInfo()
    {
        txtCoins.text = GameSetting.Current_Coins.ToString();
        txtXP.text = GameSetting.Current_XP.ToString();
        clientServed.text = GameSetting.customersServed.ToString();
        coinTips.text = GameSetting.Current_Bonus.ToString();
        coinsLevel.text = GameSetting.Current_Coins.ToString();
        coinsGlobal.text = GlobalFunctions.FormatAmount(GlobalFunctions.GetCoins()).ToString();
        txtGems.text = GameSetting.Current_Gems.ToString();
    }

    public void showPromoIap()
    {
        // Random.value lies between 0 and 1, so winIapChance acts as a probability. The promo is
        // offered only after the fifth level and only while no WinPromoIap key is stored.
        if( (LevelsSet.getCurrentLevelRestaurant() > 5) && (Random.value < GameConstant.winIapChance) && !PlayerPrefs.HasKey("WinPromoIap") )
        {
            
                GameObject obj = Instantiate(IapPromoPopup, new Vector3(0f, 0f, 0f), Quaternion.identity);
                obj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                obj.SetActive(true);
            
             
        }
    }

    public void Replay()
    {
        SoundManager.instance.SoundButtonClick();
        var scene1 = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        StartCoroutine(GlobalFunctions.instance.LoadNewScene(scene1.name));
        Time.timeScale = 1;
    }

    public void GoNext()
    {
        SoundManager.instance.SoundButtonClick();
        // Builds the PlayerPrefs key of this level's saved record. The code reads that record as
        // an int array where index 1 holds stars, 2 coins, 3 XP, 4 gems, 5 customers served and 6
        // dishes served.
        string levelKey = "Restaurant" + LevelsSet.getCurrentRestaurant() +"_level_"+ LevelsSet.getCurrentLevelRestaurant();

        if (PlayerPrefs.HasKey(levelKey))
        {
            // A replay changes saved progress only when it beats the stored star count, and then
            // only by the difference. Example: stored record 1 star and 100 coins, new run 2 stars
            // and 150 coins. The star total loses 1 and gains 2, and 50 coins are added. A replay
            // with equal or fewer stars adds nothing.
            if (PlayerPrefsX.GetIntArray(levelKey)[1] < GameSetting.Current_Stars)
            {
                LevelsSet.setStarsNbrLevels(PlayerPrefsX.GetIntArray(levelKey)[1], -1);
                LevelsSet.setStarsNbrLevels(GameSetting.Current_Stars);
                GlobalFunctions.AddGameXP(GameSetting.Current_XP - PlayerPrefsX.GetIntArray(levelKey)[3]);
                GlobalFunctions.AddGems(GameSetting.Current_Gems - PlayerPrefsX.GetIntArray(levelKey)[4]);
                GlobalFunctions.AddCoins(GameSetting.Current_Coins - PlayerPrefsX.GetIntArray(levelKey)[2]);

                LevelsSet.setTotalCustomersServed(GameSetting.customersServed - PlayerPrefsX.GetIntArray(levelKey)[5]);
                LevelsSet.setTotalDishesServed(GameSetting.dishesServed - PlayerPrefsX.GetIntArray(levelKey)[6]);
                GlobalFunctions.setTotalGemsPerRestaurant(GameSetting.Current_Gems - PlayerPrefsX.GetIntArray(levelKey)[4]);
                GlobalFunctions.setTotalCoinsPerRestaurant(GameSetting.Current_Coins - PlayerPrefsX.GetIntArray(levelKey)[2]);
                LevelsSet.setCurrentLevelRestaurantArray();
            }
        }
        else
        {
            // First completion of this level: the full run values are added and the level counts
            // as completed.
            LevelsSet.setCurrentLevelRestaurantArray();
            LevelsSet.setStarsNbrLevels(GameSetting.Current_Stars);
            LevelsSet.setNbrCompletedLevelsPerRestaurant();
            GlobalFunctions.AddGameXP(GameSetting.Current_XP);
            GlobalFunctions.AddGems(GameSetting.Current_Gems);
            GlobalFunctions.AddCoins(GameSetting.Current_Coins);

            LevelsSet.setTotalCustomersServed(GameSetting.customersServed);
            LevelsSet.setTotalDishesServed(GameSetting.dishesServed);
            GlobalFunctions.setTotalGemsPerRestaurant(GameSetting.Current_Gems);
            GlobalFunctions.setTotalCoinsPerRestaurant(GameSetting.Current_Coins);

            // RESTAURANT_MAX_LEVELS is indexed from zero while restaurant numbers start at 1.
            // Finishing a restaurant's last level unlocks the next restaurant and flags the map to
            // announce it.
            if (LevelsSet.getCurrentLevelRestaurant() == GameConstant.RESTAURANT_MAX_LEVELS[LevelsSet.getCurrentRestaurant()-1])
            {
                GlobalFunctions.UnlockRestaurant(LevelsSet.getCurrentRestaurant() + 1);
                PlayerPrefs.SetInt("NewRestaurantUnlockedPopup", 1);
                StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));

            }

           
        }

        if (LevelsSet.getCurrentLevelRestaurant() != GameConstant.RESTAURANT_MAX_LEVELS[LevelsSet.getCurrentRestaurant() - 1])
        {
            
            // Between levels, odd levels return to the map and even levels go to the interior
            // upgrade scene. The kitchen upgrade flag is raised for odd levels, except level 1 of
            // restaurant 1.
            if (GameSetting.currentLevel % 2 == 1)
            {


                if( (LevelsSet.getCurrentLevelRestaurant() !=1 )
                    || (LevelsSet.getCurrentRestaurant()>1))
                {
                    PlayerPrefs.SetInt("showKitchenUpgrade", 1);
                }

                StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));
            }
            else
            {
                StartCoroutine(GlobalFunctions.instance.LoadNewScene("InteriorUpgrade"));
            }
        }
        else if( (LevelsSet.getCurrentRestaurant()==GameConstant.RestaurantsNumber) && (LevelsSet.getCurrentLevelRestaurant() == GameConstant.RESTAURANT_MAX_LEVELS[LevelsSet.getCurrentRestaurant() - 1]))
        {
            Debug.Log("brrr");
            // The last restaurant's last level has no next level, so play returns to the map.
            StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));
        }
        
        // Normal time scale is restored so the next scene runs at normal speed.
        Time.timeScale = 1;
    }

    public void DoubleCoins()
    {
        SoundManager.instance.SoundButtonClick();
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        // Shows the Unity Ads placement named rewardedVideo, and the outcome arrives in
        // HandleShowResult. The double-coins video counter is incremented as soon as the ad is
        // requested, whatever the result.
        Advertisement.Show("rewardedVideo", options);
        GlobalFunctions.AddDoubleCoinsVideo(1);
    }
    public void HandleShowResult(ShowResult result)
    {
        // Only a finished video doubles the run's coins and gems; for example, 120 coins and 4
        // gems become 240 and 8, and GoNext later saves the doubled values. A skipped or failed
        // video leaves the button visible for another try.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            GameSetting.Current_Coins *= 2;
            GameSetting.Current_Gems *= 2;
            showPopupInfo();
            SoundManager.instance.Sound_CollectGem();
            DoubleCoinsBtn.SetActive(false);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }


}
