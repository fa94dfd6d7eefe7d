/*
 * Handles the rating prompt buttons. Rating and declining both store a Rating flag of 1, and
 * rating also opens the store listing. Closing only destroys the popup and stores nothing.
 */
using UnityEngine;

public class RatingPopup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}

	// Update is called once per frame
	void Update ()
    {
		
	}
    public void rateApp()
    {
        SoundManager.instance.SoundButtonClick();
        PlayerPrefs.SetInt("Rating", 1);  
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        Destroy(gameObject);
    }

    public void hateApp()
    {
        SoundManager.instance.SoundButtonClick();
        PlayerPrefs.SetInt("Rating", 1);
        Destroy(gameObject);
    }

    public void closePopup()
    {
        SoundManager.instance.SoundButtonClick();
        Destroy(this.gameObject);
    }
}
