/*
 * Shows the just-unlocked restaurant. Start saves it as the current restaurant and clears the
 * NewRestaurantUnlockedPopup key. It then chooses a button: after a purchase it shows Awesome,
 * otherwise it shows the Open Restaurant button. OpenRestaurant replaces this popup with
 * PopupToShow under the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockRestaurantComplete : MonoBehaviour {
    public int RestaurantToOpen;
    public Sprite[] RestaurantImages;
    public Image RestaurantImage;
    public GameObject PopupToShow;
    public GameObject btnOpenRestaurant;
    public GameObject btnAwesome;

    // Use this for initialization
    void Start () {
        RestaurantToOpen = GlobalFunctions.getUnlockedRestaurant();
        PlayerPrefs.SetInt("currentRestaurant", RestaurantToOpen);
        PlayerPrefs.DeleteKey("NewRestaurantUnlockedPopup");
        // The flag is deleted here after being read, so a later unlock that was not bought shows
        // the open button again.
        if (PlayerPrefs.HasKey("UnlockRestaurantFromPurchase")) {
            btnOpenRestaurant.SetActive(false);
            btnAwesome.SetActive(true);
            PlayerPrefs.DeleteKey("UnlockRestaurantFromPurchase");
        }
        else
        {
            btnOpenRestaurant.SetActive(true);
            btnAwesome.SetActive(false);
        }
        showRestaurantImage();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OpenRestaurant()
    {
        SoundManager.instance.SoundButtonClick();       
        GameObject popup = Instantiate(PopupToShow, new Vector3(0, 0, 0), Quaternion.identity);
        popup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        popup.SetActive(true);
        Destroy(gameObject);
    }
    public void showRestaurantImage()
    {
        // The image array starts at restaurant 2, matching the table offset in UnlockRestaurant.
        RestaurantImage.sprite = RestaurantImages[(RestaurantToOpen-2)];
    }
}
