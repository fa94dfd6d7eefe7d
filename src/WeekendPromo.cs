using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class WeekendPromo : MonoBehaviour {
    public Text PriceCoins;
    public Text PriceGems;
    public Text PriceSous;
    // Use this for initialization
    void Start () {
        PriceCoins.text = 1500.ToString();
        PriceGems.text = 150.ToString();
        PriceSous.text = GameConstant.IAP_WEEKEND_PACK_PRICE;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Fulfill(Product product)
    {
        if (product != null)
        {
            SoundManager.instance.Sound_BuyIAP();
            if (!PlayerPrefs.HasKey("FirstIapPurchase"))
            {
                PlayerPrefs.SetInt("FirstIapPurchase", 1);
            }
            switch (product.definition.id)
            {                
                case "com.cook.cookinggamespro.weekendpromo":
                    GlobalFunctions.AddCoins(1500);
                    GlobalFunctions.AddGems(150);
                    Debug.Log("You Got " + 1500);
                    Debug.Log("You Got " + 150);
                    PlayerPrefs.SetInt("MapPromoWeekendIap", 1);
                    Destroy(gameObject);
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                    break;
            }
        }
    }
}
