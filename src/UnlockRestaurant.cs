/*
 * Offers to unlock the current restaurant for coins and gems. Start reads the restaurant number
 * from LevelsSet and takes its price from the RestaurantUnlockPrice table. unlockRestaurants
 * checks the player's balances: if both suffice it pays, unlocks and shows the completion popup;
 * otherwise it opens a purchase popup for the missing currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockRestaurant : MonoBehaviour {
    public Sprite[] RestaurantImages;
    public Image RestaurantImage;
    public Text gemsCost;
    public Text coinsCost;

    public int currentRestaurant;
    public int gemsValue;
    public int coinsValue;

    // Use this for initialization
    void Start () {
        currentRestaurant = LevelsSet.getCurrentRestaurant();
        showRestaurantImage();
        // The price rows start at restaurant 2, with coins in column 0 and gems in column 1; for
        // example, restaurant 3 reads row 1. A current restaurant of 1 or below would index
        // outside the table.
        coinsCost.text = GameConstant.RestaurantUnlockPrice[currentRestaurant - 2, 0].ToString();
        gemsCost.text = GameConstant.RestaurantUnlockPrice[currentRestaurant - 2, 1].ToString();
        coinsValue = GameConstant.RestaurantUnlockPrice[currentRestaurant - 2, 0];
        gemsValue = GameConstant.RestaurantUnlockPrice[currentRestaurant - 2, 1];
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void unlockRestaurants()
    {
        int gems = GlobalFunctions.GetGems();
        int coins = GlobalFunctions.GetCoins();
        // Gems are checked first, so a player short of both currencies sees the gems popup.
        if (gemsValue <= gems)
        {
            if (coinsValue <= coins)
            {
                // Both balances are deducted only after both checks pass, and the restaurant is
                // unlocked afterwards.
                GlobalFunctions.SubtractCoins(coinsValue);
                GlobalFunctions.SubtractGems(gemsValue);
                GlobalFunctions.UnlockRestaurant(currentRestaurant);
                // UnlockRestaurantComplete reads this flag to show its Awesome button, then
                // deletes it.
                PlayerPrefs.SetInt("UnlockRestaurantFromPurchase", 1);
                // Parenting to the object tagged "Canvas" with worldPositionStays false keeps the
                // popup's canvas-local layout.
                GameObject complete = (GameObject)Instantiate(Resources.Load("Game/UnlockRestaurantComplete"), new Vector3(0, 0, 0), Quaternion.identity);
                complete.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                complete.SetActive(true);
                // This requires PrePlayPopup.instance to be set when the purchase succeeds.
                PrePlayPopup.instance.showButtons();
				SoundManager.instance.Sound_CollectGem ();
                Destroy(gameObject);
            }
            else {
                GameObject popup = (GameObject)Instantiate(Resources.Load("Game/CoinsIAP"), new Vector3(0, 0, 0), Quaternion.identity);
                popup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
                popup.SetActive(true);
            }
        }
        else {
            GameObject popup = (GameObject)Instantiate(Resources.Load("Game/GemsIAP"), new Vector3(0, 0, 0), Quaternion.identity);
            popup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            popup.SetActive(true);
        }
    }
    public void showRestaurantImage()
    {
        // This uses the same offset of 2 as the price table, so RestaurantImages[0] belongs to
        // restaurant 2.
        RestaurantImage.sprite = RestaurantImages[(currentRestaurant - 2)];
    }
}
