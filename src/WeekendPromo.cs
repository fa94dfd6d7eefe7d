/*
 * Drives the weekend pack popup. Start shows the pack's coin and gem amounts and its price string.
 * Fulfill grants both currencies for the matching product id, sets the MapPromoWeekendIap flag and
 * destroys the popup. This popup has no close handler of its own.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class WeekendPromo : MonoBehaviour {
    public Text PriceCoins;
    public Text PriceGems;
    public Text PriceSous;
    // Use this for initialization
    void Start () {
        PriceCoins.text = GameConstant.IAP_WEEKEND_PACK_COINS_VALUE.ToString();
        PriceGems.text = GameConstant.IAP_WEEKEND_PACK_GEMS_VALUE.ToString();
        PriceSous.text = GameConstant.IAP_WEEKEND_PACK_PRICE;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Fulfill(Product product)
    {
        // A null product leaves everything unchanged, and the popup stays open.
        if (product != null)
        {
            SoundManager.instance.Sound_BuyIAP();
            // This flag is set for any non-null product, even when the id below is not recognised.
            if (!PlayerPrefs.HasKey("FirstIapPurchase"))
            {
                PlayerPrefs.SetInt("FirstIapPurchase", 1);
            }
            switch (product.definition.id)
            {                
                case GameConstant.IAP_WEEKEND_PACK:
                    GlobalFunctions.AddCoins(GameConstant.IAP_WEEKEND_PACK_COINS_VALUE);
                    GlobalFunctions.AddGems(GameConstant.IAP_WEEKEND_PACK_GEMS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_WEEKEND_PACK_COINS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_WEEKEND_PACK_GEMS_VALUE);
                    // Records the weekend pack purchase, as a saved flag.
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
