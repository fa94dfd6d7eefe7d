using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class KitchenPack : MonoBehaviour {
	public Text PriceCoins;
	public Text PriceGems;
	public Text PriceSous;
	public Text noBurnBoostTxt;
	public Text profitBoostTxt;
	public Text fastCookBoostTxt;



    // Use this for initialization
    void Start () {
		PriceCoins.text = (10000).ToString();
		PriceGems.text = (500).ToString();
		PriceSous.text = GameConstant.IAP_KITCHEN_PACK_PRICE;
		string storeCode = "X"+3;
		fastCookBoostTxt.text = storeCode;
		profitBoostTxt.text = storeCode;
		noBurnBoostTxt.text = storeCode;
	}


	// Update is called once per frame
	void Update () {

	}

	public void ClosePopup()
	{
		SoundManager.instance.SoundButtonClick();
		Destroy(gameObject);
	}
    


	public void Fulfill(Product product)
	{
		if (product != null) {
			SoundManager.instance.Sound_BuyIAP();
			if (!PlayerPrefs.HasKey("FirstIapPurchase"))
			{
				PlayerPrefs.SetInt("FirstIapPurchase", 1);

			}

			switch (product.definition.id)

			{
				case "com.cook.cookinggamespro.kitchenpack":
					GlobalFunctions.AddCoins(10000);
					GlobalFunctions.AddGems(500);
					PlayerPrefs.SetInt("noBurnBoost", PlayerPrefs.GetInt("noBurnBoost")+3 );
					PlayerPrefs.SetInt("profitBoost", PlayerPrefs.GetInt("profitBoost") + 3);
					PlayerPrefs.SetInt("fastCookBoost", PlayerPrefs.GetInt("fastCookBoost") + 3);
					Debug.Log("You Got "+3);
					Debug.Log("You Got " + 3);
					Debug.Log("You Got " + 3);
					PlayerPrefs.SetInt("KitchenPromoIap", 1);
					Destroy(gameObject);
					break;
			default:
				Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
				break;
			}
		}
	}
}
