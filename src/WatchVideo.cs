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
        coins.text = 200 + "";
        gems.text = 2 + "";
        if (GlobalFunctions.GetRewardedVideo() >= 3)
        {

            int hours = 2;
            double Deference = 2.00f - GlobalFunctions.checkRewardedVideoHoursPassed();
            if (Deference <= 1.00f)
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
        if (GlobalFunctions.GetRewardedVideo() < 3)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        Destroy(gameObject);
    }
    public void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            GlobalFunctions.AddRewardedVideo(1);
            GlobalFunctions.AddCoins(200);
            GlobalFunctions.AddGems(2);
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
