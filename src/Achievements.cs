/*
 * Shows achievement rewards and lets the player claim them, using the PlayerPrefs state written by
 * AchievementWarning. On Start, ProcessAchievements fills each entry with its coin, gem and XP
 * reward from row i of GameConstant.AchievementList. It then shows one of three buttons according
 * to the stored state. A claim button calls processClaim, which marks the entry claimed, pays the
 * reward, plays the flying-reward effects and swaps the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Achievements : MonoBehaviour {
	public static Achievements instance;
	/// <summary>
	/// Entries must be ordered to match the AchievementList rows and the Achievement_N keys, since
	/// position i indexes both.
	/// </summary>
	public GameObject[] AchievementsArray;
	public int currentRestaurant;
	public int currentRestaurantLevel;

	void OnEnable(){
		instance = this;
		currentRestaurant = LevelsSet.getCurrentRestaurant ();
		currentRestaurantLevel = LevelsSet.getCurrentLevelRestaurant ();
	}
	// Use this for initialization
	void Start () {
		ProcessAchievements ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ProcessAchievements ()
	{
		int i = 0;
		foreach (GameObject point in AchievementsArray) {
			point.transform.Find("badgeXp/Value").GetComponent<Text> ().text = GameConstant.AchievementList[i,2] + "";
			point.transform.Find("Gems/GemsTxt").GetComponent<Text> ().text = GameConstant.AchievementList[i,1] + "";
			point.transform.Find("Coins/CoinsTxt").GetComponent<Text> ().text = GameConstant.AchievementList[i,0] + "";

			// An absent key means not earned, so only the disabled claim button shows. A value of
			// 1 means earned, so the claim button shows. Any other value, such as the 2 written on
			// claim, shows the done button.
			if (!PlayerPrefs.HasKey("Achievement_"+i)) {
				point.transform.Find("btn-claim").gameObject.SetActive (false);
				point.transform.Find ("btn-ok").gameObject.SetActive (false);
				point.transform.Find ("btn-claim-off").gameObject.SetActive (true);
			}
			else if (PlayerPrefs.GetInt("Achievement_"+i) == 1) {
				point.transform.Find("btn-claim").gameObject.SetActive (true);
				point.transform.Find ("btn-ok").gameObject.SetActive (false);
				point.transform.Find ("btn-claim-off").gameObject.SetActive (false);
			}
			else {
				point.transform.Find("btn-claim-off").gameObject.SetActive (false);
				point.transform.Find("btn-claim").gameObject.SetActive (false);
				point.transform.Find ("btn-ok").gameObject.SetActive (true);
			}

			i++;
		}

	}

	public void processClaim (GameObject CurrentButton)
	{

		// The index is the first run of digits in the parent's name, so the parent must be named
		// like Achievement_7. The same name is used as the PlayerPrefs key below, so it must match
		// the key format read in ProcessAchievements.
		int currentIndex = int.Parse (Regex.Match(CurrentButton.transform.parent.name, @"\d+").Value);

		// Writing 2 here means the less-than-2 test in AchievementWarning never makes this entry
		// claimable again.
		PlayerPrefs.SetInt(CurrentButton.transform.parent.name, 2);

		print (GameConstant.AchievementList[currentIndex, 0]);
		print (GameConstant.AchievementList[currentIndex, 1]);
		print (GameConstant.AchievementList[currentIndex, 2]);

		//process rewards
		GlobalFunctions.AddCoins(GameConstant.AchievementList[currentIndex, 0]);
		GlobalFunctions.AddGems(GameConstant.AchievementList[currentIndex, 1]);
		GlobalFunctions.AddGameXP(GameConstant.AchievementList[currentIndex, 2]);
		// The effect runs after the payout, so it plays once the balances have been added.
		coinsGemsEffect (CurrentButton);
	}

	public void coinsGemsEffect(GameObject CurrentButton){

		// Effects are parented to the object tagged Canvas, so one must exist whenever TopMenuMap
		// is present.
		GameObject parent = GameObject.FindGameObjectWithTag("Canvas");

		// Without the top menu there are no targets, so the effects and the sound are skipped; the
		// button swap below still happens.
		if (TopMenuMap.instance != null) {

			//Coins Effect
			GameObject goCoins = Instantiate(Resources.Load("Game/CoinEffect"), new Vector3(CurrentButton.transform.position.x, CurrentButton.transform.position.y, -100), Quaternion.identity) as GameObject;
			goCoins.transform.SetParent(parent.transform);
			// Position is set again and scale reset to one after parenting, so each effect starts
			// on the pressed button at the canvas's scale. StarEffect is then given a top-menu
			// icon as its target.
			goCoins.transform.position = CurrentButton.transform.position;
			goCoins.transform.localScale = Vector3.one;
			goCoins.transform.GetChild(0).GetComponent<StarEffect>()._target = TopMenuMap.instance.transform.Find("CoinsContainer/CoinsImg").gameObject;

			//XP Effect
			GameObject goXp = Instantiate(Resources.Load("Game/XpEffect"), new Vector3(CurrentButton.transform.position.x, CurrentButton.transform.position.y, -100), Quaternion.identity) as GameObject;
			goXp.transform.SetParent(parent.transform);
			goXp.transform.position = CurrentButton.transform.position;
			goXp.transform.localScale = Vector3.one;
			goXp.transform.GetChild(0).GetComponent<StarEffect>()._target = TopMenuMap.instance.transform.Find("XPContainer/XPimg").gameObject;

			//Gems Effect
			GameObject goGems = Instantiate(Resources.Load("Game/GemsEffect"), new Vector3(CurrentButton.transform.position.x, CurrentButton.transform.position.y, -100), Quaternion.identity) as GameObject;
			goGems.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
			goGems.transform.position = CurrentButton.transform.position;
			goGems.transform.localScale = Vector3.one;
			goGems.transform.GetChild(0).GetComponent<StarEffect>()._target =  TopMenuMap.instance.transform.Find("GemsContainer/GemsImg").gameObject;
			SoundManager.instance.Sound_cash ();
		}

		// Hides the pressed claim button and shows its sibling btn-ok, matching what
		// ProcessAchievements shows for a claimed entry.
		CurrentButton.SetActive (false);
		CurrentButton.transform.parent.Find ("btn-ok").gameObject.SetActive (true);
	}


}
