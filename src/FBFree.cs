/*
 * Drives a popup that pays one-time coin and gem rewards for four Facebook actions: liking a page,
 * logging in, sharing a link and sending an app request. Start writes each reward amount from
 * GameConstant into its label and reflects the stored login and like state on the buttons. Each
 * action handler calls the Facebook SDK, and its result path credits the reward through
 * GlobalFunctions and then opens a reward modal through openRewardModal. Each action has its own
 * PlayerPrefs flag, which is checked before paying and set afterwards, so each reward is paid at
 * most once per saved preferences.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Purchasing;

public class FBFree : MonoBehaviour {
   public GameObject PopupToShow;
   public Text coinsLike;
   public Text coinsShare;
   public Text coinsLogin;
   public Text coinsInvite;
   public Text gemsLike;
   public Text gemsShare;
   public Text gemsLogin;
   public Text gemsInvite;

   public GameObject LikeBtn;
   public GameObject LoginBtn;

   // Start is called before the first frame update
   void Start() {
	  coinsLike.text = GameConstant.FB_LIKE_COINS + string.Empty;
	  coinsShare.text = GameConstant.FB_SHARE_COINS + string.Empty;
	  coinsLogin.text = GameConstant.FB_CONNECT_COINS + string.Empty;
	  coinsInvite.text = GameConstant.FB_INVITE_COINS + string.Empty;
	  gemsLike.text = GameConstant.FB_LIKE_GEMS + string.Empty;
	  gemsShare.text = GameConstant.FB_SHARE_GEMS + string.Empty;
	  gemsLogin.text = GameConstant.FB_CONNECT_GEMS + string.Empty;
	  gemsInvite.text = GameConstant.FB_INVITE_GEMS + string.Empty;

	  // The login control's label comes from a Text component on the LoginBtn object; it reads Log
	  // Out only if a session already exists when the popup starts.
	  if (FB.IsLoggedIn) {
		 LoginBtn.GetComponent<Text>().text = "Log Out";
	  }

	  // GetInt returns 0 for a missing key, so a player who has never liked keeps the default
	  // label.
	  if (PlayerPrefs.GetInt("FB_ALREADY_LIKED") == 1)
		 LikeBtn.GetComponent<Text>().text = "Liked";
   }

   // Update is called once per frame
   void Update() {

   }

   public void closeFbFree() {
	  SoundManager.instance.SoundButtonClick();
	  Destroy(gameObject);
   }

   public void openRewardModal(int coins = 0, int gems = 0) {
	  SoundManager.instance.SoundButtonClick();
	  // Spawns a fresh copy of the PopupToShow prefab for each reward. Passing false to SetParent
	  // keeps the prefab's local layout under the object tagged Canvas rather than its world
	  // position. The prefab needs children at Coins/CoinsValue and Gems/GemsValue, or Find
	  // returns null; both amounts default to 0.
	  GameObject obj = Instantiate(PopupToShow, new Vector3(0f, 0f, 0f), Quaternion.identity);
	  obj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
	  obj.transform.Find("Coins/CoinsValue").GetComponent<Text>().text = coins + string.Empty;
	  obj.transform.Find("Gems/GemsValue").GetComponent<Text>().text = gems + string.Empty;
	  obj.SetActive(true);
   }

   public void fbLike() {
	  SoundManager.instance.SoundButtonClick();
	  // Payment happens as soon as the page is opened; no SDK result is consulted.
	  if (PlayerPrefs.GetInt("FB_ALREADY_LIKED") != 1) {
		 Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
		 GlobalFunctions.AddCoins(GameConstant.FB_LIKE_COINS);
		 GlobalFunctions.AddGems(GameConstant.FB_LIKE_GEMS);
		 // Refreshes the top bar so the new totals show at once; this needs TopMenuMap.instance to
		 // be set in the current scene.
		 TopMenuMap.instance.updateCoinsGemsXp();
		 this.openRewardModal(GameConstant.FB_LIKE_COINS, GameConstant.FB_LIKE_GEMS);
	  }
	  // Written on every call, so once it is 1 a tap only plays the click sound.
	  PlayerPrefs.SetInt("FB_ALREADY_LIKED", 1);
   }

   public void fbLogin() {
	  SoundManager.instance.SoundButtonClick();
	  // Acts as a toggle. When logged out it starts a login asking for public_profile and email,
	  // and the result goes to AuthCallback. When logged in it logs out directly, with no
	  // callback.
	  if (!FB.IsLoggedIn) {
		 var permissions = new List<string>() { "public_profile", "email" };
		 FB.LogInWithReadPermissions(permissions, AuthCallback);
	  }
	  else
		 FB.LogOut();
   }

   //called when login
   void AuthCallback(ILoginResult result) {
	  // Checks the SDK's session state rather than the result object, so any outcome that leaves
	  // the user logged in counts as success.
	  if (FB.IsLoggedIn) {
		 // AccessToken class will have session details
		 var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
		 // Print current access token's User ID
		 Debug.Log(aToken.UserId);
		 // Print current access token's granted permissions
		 foreach (string perm in aToken.Permissions) {
			Debug.Log(perm);
		 }

		 // The connect reward is paid only on the first successful login recorded in PlayerPrefs;
		 // logging in again after a logout pays nothing.
		 if (PlayerPrefs.GetInt("FB_ALREADY_LOGGED_IN") != 1) {
			GlobalFunctions.AddCoins(GameConstant.FB_CONNECT_COINS);
			GlobalFunctions.AddGems(GameConstant.FB_CONNECT_GEMS);
			this.openRewardModal(GameConstant.FB_CONNECT_COINS, GameConstant.FB_CONNECT_GEMS);
		 }
		 PlayerPrefs.SetInt("FB_ALREADY_LOGGED_IN", 1);
	  }
	  else {
		 Debug.Log("User cancelled login");
	  }
   }

   public void fbShare() {
	  SoundManager.instance.SoundButtonClick();
	  // Only opens the share dialog; ShareCallback decides whether a reward is paid.
	  FB.ShareLink(
		  new System.Uri("https://www.facebook.com/ExampleGamePage/"),
		  "New Cooking Chef in town!", "Can you defeat me in the best Cooking Game of 2019? Download now for iOS, Android & Facebook Gameroom!",
		  callback: ShareCallback);
   }

   //called when share
   void ShareCallback(IShareResult result) {
	  // Cancellation and errors both end here without a reward and without setting the flag, so
	  // the player can try again.
	  if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {
		 Debug.Log("ShareLink Error: " + result.Error);
	  }
	  else {
		 // A successful share may lack a post id, so the id is logged only when present and the
		 // reward does not depend on it.
		 if (!string.IsNullOrEmpty(result.PostId)) {
			// Print post identifier of the shared content
			Debug.Log(result.PostId);
		 }
		 // Share succeeded, with or without a post id
		 if (PlayerPrefs.GetInt("FB_ALREADY_SHARED") != 1) {
			GlobalFunctions.AddCoins(GameConstant.FB_SHARE_COINS);
			GlobalFunctions.AddGems(GameConstant.FB_SHARE_GEMS);
			this.openRewardModal(GameConstant.FB_SHARE_COINS, GameConstant.FB_SHARE_GEMS);
		 }
		 PlayerPrefs.SetInt("FB_ALREADY_SHARED", 1);
		 Debug.Log("ShareLink success!");
	  }
   }

   public void FbAppRequest() {
	  SoundManager.instance.SoundButtonClick();
	  // Only the message is given; the six nulls leave the SDK's optional recipient and payload
	  // arguments at their defaults, and the lambda receives the result.
	  FB.AppRequest(
		"Ready to become a real Chef? Download our Cooking Game on iOS, Android & Facebook Gameroom!",
		null,
		null,
		null,
		null,
		null,
		null,
		 (IAppRequestResult result) => {
			 // Pays only when the flag is unset and the raw result is non-empty. The flag is set
			 // after every callback, so a first attempt that returns an empty result also uses up
			 // the reward.
			 if ((PlayerPrefs.GetInt("FB_ALREADY_APP_REQUESTED") != 1) && (result.RawResult != string.Empty)) {
				GlobalFunctions.AddCoins(GameConstant.FB_INVITE_COINS);
				GlobalFunctions.AddGems(GameConstant.FB_INVITE_GEMS);
				this.openRewardModal(GameConstant.FB_INVITE_COINS, GameConstant.FB_INVITE_GEMS);
				Debug.Log(result.RawResult);
			 }
			 PlayerPrefs.SetInt("FB_ALREADY_APP_REQUESTED", 1);
		 }
	  );
   }
}
