/*
 * Drives the in-game top bar: the level progress bar, the customer or time counter, the coin total
 * against the next star target and the XP readout. Start picks the mode from
 * GameSetting.TIME_LEVEL. A positive value starts a once-per-second countdown through
 * InvokeRepeating; zero shows the customer count and lets updateProcess fill the bar from
 * countCustomer. Both paths call RestaurantManager.instance.checkGameWinGameLose when their limit
 * is reached. All values are read from and written to GameSetting statics.
 */
using UnityEngine;
using UnityEngine.UI;



public class GameTopBar : MonoBehaviour
{
    public static GameTopBar instance;

    public Text txtXP;
    public Text txtCoins;
    public Text txtCoinsXP;
    public Text txtCUS_NUM;
    public int idXP;
    public Image CoinBar;
    public Image iconLevelTarget;
    public Image imgStar1, imgStar2, imgStar3,XpImg;
    public Sprite imgStarReplacer;
    public Text txtTimer;

    [SerializeField]
    public Image imgTimeProccess;

    public int countCustomer;

    public GameObject LevelTypeContainer;

    void OnEnable()
    {
        // Set in OnEnable, which runs before Start, so other scripts can reach the bar from their
        // own Start.
        instance = this;
    }

    void Start()
    {
        // The countdown works on this copy, leaving TIME_LEVEL intact as the divisor for each
        // tick.
        GameSetting.currentTimeLevel = GameSetting.TIME_LEVEL;
        if (GameSetting.TIME_LEVEL > 0)
        {
            txtCUS_NUM.text = GameSetting.currentTimeLevel.ToString();            
            // A start delay of 0 makes the first tick run without waiting a full second.
            InvokeRepeating("CountDownTimer", 0, 1f);
        }
        else
        {
            txtCUS_NUM.text = GameSetting.CUS_NUM.ToString();
        }
        // Shows zero coins against the first star target.
        txtCoins.text = "0/" + GameSetting.STAR1.ToString();
        // Passing 0 adds no XP but fills the XP text with the current total.
        updateCurrentXP(0);

        GlobalFunctions.ShowLevelTypes(LevelTypeContainer);
    }

    void Update()
    {

    }

    public void updateProcess()
    {
        if(GameSetting.TIME_LEVEL == 0)
        {
            // The float cast avoids integer division: 3 customers of 12 gives 0.25. A CUS_NUM of 0
            // gives infinity or NaN rather than an exception.
            var fil = (float)countCustomer / GameSetting.CUS_NUM;

            // Only a negative countCustomer reaches the win or lose check from this method.
            if (fil < 0f)
            {
                fil = 0f;
                imgTimeProccess.fillAmount = fil;
                RestaurantManager.instance.checkGameWinGameLose();
            }
            else
            {
                imgTimeProccess.fillAmount = fil;
            }
        }
    }

    private void CountDownTimer()
    {
        // While paused, at game over or during the tutorial, the tick does nothing, so no time
        // passes.
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover || TutorialController.isTutorial) { }
        else
        {
            // Each tick removes one TIME_LEVEL-th of the fill; a 60-second level loses 1/60 per
            // tick.
            imgTimeProccess.fillAmount -= 1f / GameSetting.TIME_LEVEL;
            GameSetting.currentTimeLevel--;
            txtCUS_NUM.text = GameSetting.currentTimeLevel.ToString();

            // Keeps the counter, bar and text from showing a value below zero.
            if (GameSetting.currentTimeLevel < 0)
            {
                GameSetting.currentTimeLevel = 0;
                imgTimeProccess.fillAmount = 0;
                txtCUS_NUM.text = "0";

            }
            // At zero the level result is checked once and the repeating tick is cancelled;
            // InvokeCountTime can start it again.
            if (GameSetting.currentTimeLevel == 0)
            {                
                RestaurantManager.instance.checkGameWinGameLose();
                CancelInvoke("CountDownTimer");
            }
        }
    }

    public void InvokeCountTime()
    {
        InvokeRepeating("CountDownTimer", 0, 1f);
    }

    /// <summary>
    /// Maps coins to bar fill piecewise: below STAR1 the range is 0 to 0.6, from STAR1 to STAR2 it
    /// is 0.6 to 0.75, and from STAR2 to STAR3 it is 0.75 to 0.9. At or above STAR3 the fill is
    /// coins divided by STAR3. Example: STAR1 100, STAR2 200 and 150 coins give 0.6 + 50 × 0.15 /
    /// 100 = 0.675.
    /// </summary>
    public void updateProgressCoin()
    {
        int starTarget = GameSetting.STAR1;

        if (GameSetting.Current_Coins >= GameSetting.STAR1 && GameSetting.Current_Coins < GameSetting.STAR2)
        {             
            imgStar1.sprite = imgStarReplacer;
            CoinBar.fillAmount = 0.6f + ((GameSetting.Current_Coins - GameSetting.STAR1) * 0.15f / (GameSetting.STAR2 - GameSetting.STAR1));
            // A new particle object is loaded and created on every call that lands in this band.
            // It is parented to the star and placed at its local origin at unit scale.
            GameObject newobj = Instantiate(Resources.Load("Game/StarParticles") as GameObject);
            newobj.transform.SetParent(imgStar1.transform);
            newobj.transform.localScale = new Vector3(1, 1, 1);
            newobj.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (GameSetting.Current_Coins >= GameSetting.STAR2 && GameSetting.Current_Coins < GameSetting.STAR3)
        {
            imgStar1.sprite = imgStarReplacer;
            imgStar2.sprite = imgStarReplacer;
            CoinBar.fillAmount = 0.75f + (GameSetting.Current_Coins - GameSetting.STAR2) * 0.15f / (GameSetting.STAR3 - GameSetting.STAR2);

            GameObject newobj = Instantiate(Resources.Load("Game/StarParticles") as GameObject);
            newobj.transform.SetParent(imgStar2.transform);

            newobj.transform.localScale = new Vector3(1, 1, 1);

            newobj.transform.localPosition = new Vector3(0, 0, 0);

            starTarget = GameSetting.STAR2;
        }
        else if (GameSetting.Current_Coins >= GameSetting.STAR3)
        {
            imgStar1.sprite = imgStarReplacer;
            imgStar2.sprite = imgStarReplacer;
            imgStar3.sprite = imgStarReplacer;
            CoinBar.fillAmount = (float)GameSetting.Current_Coins / GameSetting.STAR3;

            GameObject newobj = Instantiate(Resources.Load("Game/StarParticles") as GameObject);
            newobj.transform.SetParent(imgStar3.transform);

            newobj.transform.localScale = new Vector3(1, 1, 1);

            newobj.transform.localPosition = new Vector3(0, 0, 0);

            starTarget = GameSetting.STAR3;
        }
        else
        {
            CoinBar.fillAmount = (GameSetting.Current_Coins * 0.6f / GameSetting.STAR1);
        }

        // The clamp runs after the bar is filled, so only the stored total and the text use the
        // clamped value.
        if (GameSetting.Current_Coins <= 0)
        {
            GameSetting.Current_Coins = 0;
        }
        // The target shown is STAR1 below STAR2, STAR2 from STAR2 up to STAR3, and STAR3 beyond
        // that.
        txtCoins.text = GameSetting.Current_Coins.ToString() + "/" + starTarget.ToString();
       
    }

   

    //XP System


    public void updateCurrentXP(int number)
    {

        // Only positive amounts are added; zero or a negative amount just refreshes the text.
        if (number > 0)
        {
            GameSetting.Current_XP += number;
        }
        txtCoinsXP.text = GameSetting.Current_XP.ToString();
    }   

}
