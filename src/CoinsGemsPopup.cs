/*
 * Fills a shop popup with the amounts and prices of coin, gem and pack products, and grants the
 * rewards of a fulfilled purchase. Start writes formatted amounts and price strings from
 * GameConstant into the labels. Fulfill receives a Unity Purchasing Product and records the first
 * purchase in PlayerPrefs. It then adds coins and gems by matching the product id against
 * GameConstant ids. ClosePopup plays a click and destroys the popup object.
 */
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
        // Each coin and gem row is filled only when its amount label is assigned, so a popup may
        // leave rows out. When the amount label is assigned, the matching price label must be too.
        // The pack labels below have no such test and must always be assigned.
        if (coins1Text) {
            coins1Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_COINS1_VALUE);
            coins1Price.text = GameConstant.IAP_COINS1_PRICE;
        }

        if (coins2Text) {
            coins2Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_COINS2_VALUE);
            coins2Price.text = GameConstant.IAP_COINS2_PRICE;
        }

        if (coins3Text) {
            coins3Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_COINS3_VALUE);
            coins3Price.text = GameConstant.IAP_COINS3_PRICE;
        }

        if (gems1Text) {
            gems1Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_GEMS1_VALUE);
            gems1Price.text = GameConstant.IAP_GEMS1_PRICE;
        }

        if (gems2Text) {
            gems2Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_GEMS2_VALUE);
            gems2Price.text = GameConstant.IAP_GEMS2_PRICE;
        }

        if (gems3Text) {
            gems3Text.text = GlobalFunctions.FormatAmount(GameConstant.IAP_GEMS3_VALUE);
            gems3Price.text = GameConstant.IAP_GEMS3_PRICE;
        }

        kitchenCoinsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_KITCHEN_PACK_COINS_VALUE);
        kitchenGemsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_KITCHEN_PACK_GEMS_VALUE);
        restaurantCoinsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_RESTAURANT_PACK_COINS_VALUE);
        restaurantGemsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_RESTAURANT_PACK_GEMS_VALUE);
        megachefCoinsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_MEGACHEF_PACK_COINS_VALUE);
        megachefGemsText.text = GlobalFunctions.FormatAmount(GameConstant.IAP_MEGACHEF_PACK_GEMS_VALUE);
        kitchenPrice.text = GameConstant.IAP_KITCHEN_PACK_PRICE;
        restaurantPrice.text = GameConstant.IAP_RESTAURANT_PACK_PRICE;
        megachefPrice.text = GameConstant.IAP_MEGACHEF_PACK_PRICE;
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ClosePopup(){
		SoundManager.instance.SoundButtonClick ();
        // Destroys the whole object rather than hiding it, so this component and its labels are
        // gone after closing.
        Destroy(gameObject);
    }

    public void Fulfill(Product product)
    {
		// A null product gets no sound, no flag and no reward.
		if (product != null) {

			SoundManager.instance.Sound_BuyIAP ();

			// The flag is set only when absent, so it records the first fulfilled purchase;
			// AchievementWarning reads it for Achievement_23. It is set before the id is checked,
			// so an unrecognised product sets it too.
			if (!PlayerPrefs.HasKey ("FirstIapPurchase")) {
				PlayerPrefs.SetInt ("FirstIapPurchase", 1);
			}

			// Case labels must be compile-time constants, so the GameConstant ids are constant
			// strings, and each must equal the product's definition id exactly. Packs grant both
			// coins and gems. The beginner pack is granted here even though Start shows no labels
			// for it.
			switch (product.definition.id)
			{
				case GameConstant.IAP_GEMS1:
					GlobalFunctions.AddGems(GameConstant.IAP_GEMS1_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_GEMS1_VALUE);
					break;
				case GameConstant.IAP_GEMS2:
					GlobalFunctions.AddGems(GameConstant.IAP_GEMS2_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_GEMS2_VALUE);
					break;
				case GameConstant.IAP_GEMS3:
					GlobalFunctions.AddGems(GameConstant.IAP_GEMS3_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_GEMS3_VALUE);
					break;
				case GameConstant.IAP_COINS1:
					GlobalFunctions.AddCoins(GameConstant.IAP_COINS1_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_COINS1_VALUE);
					break;
				case GameConstant.IAP_COINS2:
					GlobalFunctions.AddCoins(GameConstant.IAP_COINS2_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_COINS2_VALUE);
					break;
				case GameConstant.IAP_COINS3:
					GlobalFunctions.AddCoins(GameConstant.IAP_COINS3_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_COINS3_VALUE);
					break;
				case GameConstant.IAP_BEGINNER_PACK:
					GlobalFunctions.AddCoins(GameConstant.IAP_BEGINNER_PACK_COINS_VALUE);
					GlobalFunctions.AddGems(GameConstant.IAP_BEGINNER_PACK_GEMS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_BEGINNER_PACK_COINS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_BEGINNER_PACK_GEMS_VALUE);
					break;
				case GameConstant.IAP_KITCHEN_PACK:
					GlobalFunctions.AddCoins(GameConstant.IAP_KITCHEN_PACK_COINS_VALUE);
					GlobalFunctions.AddGems(GameConstant.IAP_KITCHEN_PACK_GEMS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_KITCHEN_PACK_COINS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_KITCHEN_PACK_GEMS_VALUE);
					break;
				case GameConstant.IAP_RESTAURANT_PACK:
					GlobalFunctions.AddCoins(GameConstant.IAP_RESTAURANT_PACK_COINS_VALUE);
					GlobalFunctions.AddGems(GameConstant.IAP_RESTAURANT_PACK_GEMS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_RESTAURANT_PACK_COINS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_RESTAURANT_PACK_GEMS_VALUE);
					break;
				case GameConstant.IAP_MEGACHEF_PACK:
					GlobalFunctions.AddCoins(GameConstant.IAP_MEGACHEF_PACK_COINS_VALUE);
					GlobalFunctions.AddGems(GameConstant.IAP_MEGACHEF_PACK_GEMS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_MEGACHEF_PACK_COINS_VALUE);
					Debug.Log("You Got " + GameConstant.IAP_MEGACHEF_PACK_GEMS_VALUE);
					break;
				

				// Unknown ids only log. The purchase sound has already played, and no currency is
				// added.
				default:
					Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
					break;
			}
		}
    }
}
