/*
 * Runs the continue-or-lose panel shown when a level is lost. Start shows the coin progress and
 * offers a rewarded video only while the video count kept by GlobalFunctions is below 1. It also
 * shows the gem cost. Continuing by video or by gems goes through continueGame, which undoes the
 * cause recorded in GameSetting.gameLoseType, resumes play and hides the panel. LoseAndHide
 * instead hands the outcome back to RestaurantManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CustomerBuyTime : MonoBehaviour {
	public Text Goal;
	public Text CustomerCostGems;
	public GameObject LoseGame;
	public GameObject WatchVideo;
	public GameObject BuyTime;
	public GameObject LevelTypeContainer;

	// Use this for initialization
	void Start () {

		showGoalText ();

		// Once one video has been counted, the video button is replaced by the lose button.
		if (GlobalFunctions.GetCustomerBuyTimeVideo () >= 1) {
			WatchVideo.SetActive (false);
			LoseGame.SetActive (true);
		} else {
			WatchVideo.SetActive (true);
			LoseGame.SetActive (false);
		}

		BuyTime.transform.Find("CustomerCostGems").GetComponent<Text> ().text = GameConstant.customerBuyTimeGems + "";

		GlobalFunctions.ShowLevelTypes (LevelTypeContainer);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showGoalText(){
		// Picks the star threshold shown next to the coins. Below STAR2, including below STAR1, it
		// stays STAR1; from STAR2 it is STAR2, and from STAR3 it is STAR3. With thresholds 100,
		// 200 and 300 and 250 coins, the text reads 250/200.
		int goal = GameSetting.STAR1;
		if (GameSetting.Current_Coins >= GameSetting.STAR1 && GameSetting.Current_Coins < GameSetting.STAR2) {
		} else if (GameSetting.Current_Coins >= GameSetting.STAR2 && GameSetting.Current_Coins < GameSetting.STAR3) {
			goal = GameSetting.STAR2;
		} else if (GameSetting.Current_Coins >= GameSetting.STAR3) {
			goal = GameSetting.STAR3;
		}

		// Negative coins are clamped to 0 in the shared GameSetting value itself, not only in the
		// text.
		if (GameSetting.Current_Coins <= 0) {
			GameSetting.Current_Coins = 0;
		}

		Goal.text = GameSetting.Current_Coins.ToString () + "/" + goal.ToString ();
	}

	public void ShowRewardedVideo (  ) {
		SoundManager.instance.SoundButtonClick ();
		// Repeats the Start test, so a second video is not shown even if this button is pressed.
		if (GlobalFunctions.GetCustomerBuyTimeVideo () < 1) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	public void BuyGemAndContinue(){
		SoundManager.instance.SoundButtonClick ();
		// Gems are deducted only when enough are held, and only after continueGame has run.
		if (GlobalFunctions.checkEnoughGems (GameConstant.customerBuyTimeGems)) {
			continueGame ();
			GlobalFunctions.SubtractGems (GameConstant.customerBuyTimeGems);
		}
	}

	public void LoseAndHide(){
		SoundManager.instance.SoundButtonClick ();
		// Marks the buy-time offer as used before RestaurantManager evaluates the result.
		GameSetting.customerBuyTimeActivated = true;

		RestaurantManager.instance.checkGameWinGameLose ();
		gameObject.SetActive (false);
	}

	public void continueGame () {

		// Set on every continue path, whichever lose type applies.
		GameSetting.customerBuyTimeActivated = true;

		switch (GameSetting.gameLoseType) {

		// Lose types 1 to 4 each have a case; any other value only resumes play and hides the
		// panel.
		case 1 : //Run out of customers
			{
				GameSetting.CUS_NUM = GameSetting.CUS_NUM + GameConstant.customerBuyTimeCustomers;
				GameTopBar.instance.countCustomer = GameTopBar.instance.countCustomer + GameConstant.customerBuyTimeCustomers;
				GameTopBar.instance.imgTimeProccess.fillAmount = 1f;
				RestaurantManager.instance.InitChar ();
			}
			break;
		case 2 : //Run out of time // Coins goal
			{
				GameSetting.currentTimeLevel += GameConstant.customerBuyTimeRecieve;
				GameTopBar.instance.imgTimeProccess.fillAmount = 1f;
				// Restarts the countdown, since this case only extends the time.
				GameTopBar.instance.InvokeCountTime ();
				RestaurantManager.instance.InitChar ();
			}
			break;

		case 3 : //Food burned
			{
				GameSetting.foodBurned = 0;

				// After the burned count is zeroed, every active cooked item has its CookingTimer
				// marked done and its clock hidden.
				GameObject[] _listCookedItem = GameObject.FindGameObjectsWithTag("CookedItem");
				for (var i = 0; i < _listCookedItem.Length; i++) {
					if(_listCookedItem[i].activeInHierarchy == true){
						_listCookedItem[i].transform.Find("Clock").GetComponent<CookingTimer>().isDone = true;
						_listCookedItem[i].transform.Find("Clock").gameObject.SetActive(false);
					}
				}

				// A level with no time limit counts customers, so one more customer is allowed.
				// The bar becomes countCustomer over CUS_NUM, and the float cast avoids integer
				// division: 4 of 10 gives 0.4.
				if (GameSetting.TIME_LEVEL <= 0) { // Customer Goal
					GameSetting.CUS_NUM = GameSetting.CUS_NUM + 1;
					GameTopBar.instance.countCustomer = GameTopBar.instance.countCustomer + 1;
					GameTopBar.instance.imgTimeProccess.fillAmount = (float)GameTopBar.instance.countCustomer/GameSetting.CUS_NUM;
					RestaurantManager.instance.InitChar ();

				} else { // Coins goal
					// Otherwise time is added and the bar shows current time over total time.
					GameSetting.currentTimeLevel = GameSetting.currentTimeLevel + GameConstant.customerBuyTimeRecieve;
					GameTopBar.instance.imgTimeProccess.fillAmount = (float)GameSetting.currentTimeLevel/GameSetting.TIME_LEVEL;
					RestaurantManager.instance.InitChar ();
				}
			}
			break;

		case 4 : //Customer left unserved
			{
				if (GameSetting.TIME_LEVEL <= 0) { // Customer Goal
					GameSetting.CUS_NUM = GameSetting.CUS_NUM + 1;
					GameTopBar.instance.countCustomer = GameTopBar.instance.countCustomer + 1;
					GameTopBar.instance.imgTimeProccess.fillAmount = (float)GameTopBar.instance.countCustomer/GameSetting.CUS_NUM;
					RestaurantManager.instance.InitChar ();

				} else { // Coins Goal
					GameSetting.currentTimeLevel = GameSetting.currentTimeLevel + GameConstant.customerBuyTimeRecieve;
					GameTopBar.instance.imgTimeProccess.fillAmount = (float)GameSetting.currentTimeLevel/GameSetting.TIME_LEVEL;
					RestaurantManager.instance.InitChar ();
				}

				// Each character whose order banner is active gets its order timer reset and its
				// time left set to 0, and then the unserved count is cleared.
				GameObject[] _chars = GameObject.FindGameObjectsWithTag("Player");
				for (var i = 0; i < _chars.Length; i++) {
					if(_chars[i].GetComponent<PlayerController>()._OrderBanner.activeInHierarchy == true){
						_chars[i].GetComponent<PlayerController>()._OrderBanner.GetComponent<CountTimeOrder>().ResetTime = true;
						_chars[i].GetComponent<PlayerController>()._timeLeft = 0;
					}	
				}
				GameSetting.customersLeftUnserved = 0;

			}

			break;

		}

		// Play resumes only after the cause above is undone, and then the panel hides.
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		gameObject.SetActive (false);
	}

	public void HandleShowResult (ShowResult result) {
		// Only a finished video is counted and continues the game. A skipped or failed video just
		// logs and leaves the panel open.
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			GlobalFunctions.AddCustomerBuyTimeVideo (1);
			continueGame ();
		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
		}
	}

}
