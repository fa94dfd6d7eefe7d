/*
 * Offers a rewarded video ad, with a limit of three views. Start shows the reward amounts and,
 * once the limit is reached, turns the popup into a notice with a cooldown estimate.
 * ShowRewardedVideo plays the "rewardedVideo" placement only while under the limit.
 * HandleShowResult pays out and counts the view only when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class WatchVideo : MonoBehaviour
{

  

    public Text coins;
    public Text gems;
    public Text btnTxt;
    public Text topTxt;
    // Use this for initialization


    void Start()
    {
        coins.text = GameConstant.REWARDED_COINS + "";
        gems.text = GameConstant.REWARDED_GEMS + "";
        // hoursLeft is 2 minus the hours passed, rounded up to a whole 1 or 2; for example, 1.5
        // hours passed leaves 0.5 and shows "1 hours", while 0.5 passed leaves 1.5 and shows "2
        // hours".
        if (GlobalFunctions.GetRewardedVideo() >= 3)
        {

            int hours = 2;
            double hoursLeft = 2.00f - GlobalFunctions.checkRewardedVideoHoursPassed();
            if (hoursLeft <= 1.00f)
            {
                hours = 1;
            }
            else {
                hours = 2;
            }
            btnTxt.text = "Ok";
            topTxt.text = "You watched too many ads, try again in " + hours + " hours";
        }





    }

    // Update is called once per frame
    void Update()
    {

    }

    public void closePopup()
    {
        SoundManager.instance.SoundButtonClick();
        Destroy(gameObject);
    }
    public void ShowRewardedVideo()
    {
        SoundManager.instance.SoundButtonClick();
        // At three or more views, no ad plays and the tap only closes the popup.
        if (GlobalFunctions.GetRewardedVideo() < 3)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        // The popup is destroyed whether or not an ad starts. HandleShowResult uses only static
        // calls and none of this component's fields.
        Destroy(gameObject);
    }
    public void HandleShowResult(ShowResult result)
    {
        // Only a finished ad increments the view count and grants coins and gems; a skipped or
        // failed ad gives nothing and does not count toward the limit.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            GlobalFunctions.AddRewardedVideo(1);
            GlobalFunctions.AddCoins(GameConstant.REWARDED_COINS);
            GlobalFunctions.AddGems(GameConstant.REWARDED_GEMS);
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
