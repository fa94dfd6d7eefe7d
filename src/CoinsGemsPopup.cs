using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class CoinsGemsPopup : MonoBehaviour {

    [Header("CoinsCount")]
    public Text coins1Text;
    public Text coins2Text;
    public Text coins3Text;

    [Header("GemsCount")]
    public Text gems1Text;
    public Text gems2Text;
    public Text gems3Text;

    [Header("PackCount")]
    public Text kitchenCoinsText;
    public Text restaurantCoinsText;
    public Text megachefCoinsText;
    public Text kitchenGemsText;
    public Text restaurantGemsText;
    public Text megachefGemsText;

    [Header("CoinsGemsPrice")]
    public Text coins1Price;
    public Text coins2Price;
    public Text coins3Price;

    [Header("GemsGemsPrice")]
    public Text gems1Price;
    public Text gems2Price;
    public Text gems3Price;

    [Header("PackPrice")]
    public Text kitchenPrice;
    public Text restaurantPrice;
    public Text megachefPrice;

    private static Dictionary<string, int> dv;

    // Use this for initialization
    void Start () {
        if (coins1Text) {
            coins1Text.text = GlobalFunctions.FormatAmount(1000);
            coins1Price.text = GameConstant.IAP_COINS1_PRICE;
        }

        if (coins2Text) {
            coins2Text.text = GlobalFunctions.FormatAmount(2000);
            coins2Price.text = GameConstant.IAP_COINS2_PRICE;
        }

        if (coins3Text) {
            coins3Text.text = GlobalFunctions.FormatAmount(3000);
            coins3Price.text = GameConstant.IAP_COINS3_PRICE;
        }

        if (gems1Text) {
            gems1Text.text = GlobalFunctions.FormatAmount(50);
            gems1Price.text = GameConstant.IAP_GEMS1_PRICE;
        }

        if (gems2Text) {
            gems2Text.text = GlobalFunctions.FormatAmount(100);
            gems2Price.text = GameConstant.IAP_GEMS2_PRICE;
        }

        if (gems3Text) {
            gems3Text.text = GlobalFunctions.FormatAmount(200);
            gems3Price.text = GameConstant.IAP_GEMS3_PRICE;
        }

        kitchenCoinsText.text = GlobalFunctions.FormatAmount(10000);
        kitchenGemsText.text = GlobalFunctions.FormatAmount(500);
        restaurantCoinsText.text = GlobalFunctions.FormatAmount(20000);
        restaurantGemsText.text = GlobalFunctions.FormatAmount(1000);
        megachefCoinsText.text = GlobalFunctions.FormatAmount(40000);
        megachefGemsText.text = GlobalFunctions.FormatAmount(2500);
        kitchenPrice.text = GameConstant.IAP_KITCHEN_PACK_PRICE;
        restaurantPrice.text = GameConstant.IAP_RESTAURANT_PACK_PRICE;
        megachefPrice.text = GameConstant.IAP_MEGACHEF_PACK_PRICE;
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ClosePopup(){
		SoundManager.instance.SoundButtonClick ();
        Destroy(gameObject);
    }

    public void Fulfill(Product product)
    {
		if (product != null) {

			SoundManager.instance.Sound_BuyIAP ();

			if (!PlayerPrefs.HasKey ("FirstIapPurchase")) {
				PlayerPrefs.SetInt ("FirstIapPurchase", 1);
			}

			switch (product.definition.id)
			{
				case "com.cook.cookinggamespro.gems1":
					GlobalFunctions.AddGems(50);
					Debug.Log("You Got " + 50);
					break;
				case "com.cook.cookinggamespro.gems2":
					GlobalFunctions.AddGems(100);
					Debug.Log("You Got " + 100);
					break;
				case "com.cook.cookinggamespro.gems3":
					GlobalFunctions.AddGems(200);
					Debug.Log("You Got " + 200);
					break;
				case "com.cook.cookinggamespro.coins1":
					GlobalFunctions.AddCoins(1000);
					Debug.Log("You Got " + 1000);
					break;
				case "com.cook.cookinggamespro.coins2":
					GlobalFunctions.AddCoins(2000);
					Debug.Log("You Got " + 2000);
					break;
				case "com.cook.cookinggamespro.coins3":
					GlobalFunctions.AddCoins(3000);
					Debug.Log("You Got " + 3000);
					break;
				case "com.cook.cookinggamespro.beginnerpack":
					GlobalFunctions.AddCoins(4000);
					GlobalFunctions.AddGems(200);
					Debug.Log("You Got " + 4000);
					Debug.Log("You Got " + 200);
					break;
				case "com.cook.cookinggamespro.kitchenpack":
					GlobalFunctions.AddCoins(10000);
					GlobalFunctions.AddGems(500);
					Debug.Log("You Got " + 10000);
					Debug.Log("You Got " + 500);
					break;
				case "com.cook.cookinggamespro.restaurantpack":
					GlobalFunctions.AddCoins(20000);
					GlobalFunctions.AddGems(1000);
					Debug.Log("You Got " + 20000);
					Debug.Log("You Got " + 1000);
					break;
				case "com.cook.cookinggamespro.megachefpack":
					GlobalFunctions.AddCoins(40000);
					GlobalFunctions.AddGems(2500);
					Debug.Log("You Got " + 40000);
					Debug.Log("You Got " + 2500);
					break;
				

				default:
					Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
					break;
			}
		}
    }
}
