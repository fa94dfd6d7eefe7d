/*
 * Shows the level-lost summary panel and fills its labels from the run's GameSetting values.
 * OnEnable clamps the run's coins, applies the sound volume setting and sets the restaurant state.
 * Start then switches the game state to game over and fills the labels. The buttons reload either
 * the map or the current scene and restore normal time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLost : MonoBehaviour
{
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
    public static bool errorPlay;
    public AudioSource audio;
    public static GameLost instance;

    void OnEnable()
    {
        instance=this;
        // Negative run coins are clamped to 0 before Start displays them.
        if (GameSetting.Current_Coins <= 0)
        {
            GameSetting.Current_Coins = 0;
        }
        
        audio.volume= SettingSoundMusic.volumSound;
        GlobalFunctions.ShowLevelTypes(LevelType);
        RestaurantManager.instance._StateGame = true;
    }

    

    public void BackMap()
    {
        SoundManager.instance.SoundButtonClick();
        StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));
        // Restores normal game speed alongside the scene load.
        Time.timeScale = 1;
    }
    public void Replay()
    {
        SoundManager.instance.SoundButtonClick();
        var scene1 = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        StartCoroutine(GlobalFunctions.instance.LoadNewScene(scene1.name));
        Time.timeScale = 1;
    }



    void Start()
    {
        GameSetting._gameState = GameSetting.GameState.isGameover;
        showPopupInfo();
    }

    public void showPopupInfo()
    {
        txtCoins.text = GameSetting.Current_Coins.ToString();
        // A lost level always shows zero gems, whatever Current_Gems holds.
        txtGems.text = 0.ToString();
        txtXP.text = GameSetting.Current_XP.ToString();
        clientServed.text = GameSetting.customersServed.ToString();
        coinTips.text = GameSetting.Current_Bonus.ToString();
        coinsLevel.text = GameSetting.Current_Coins.ToString();
        coinsGlobal.text = GlobalFunctions.FormatAmount(GlobalFunctions.GetCoins()).ToString();
    }
}
