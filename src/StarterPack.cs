/*
 * Drives the starter pack popup. Start shows the pack's coin and gem amounts and its price string.
 * Fulfill grants coins and gems for the matching product id, sets the MapPromoIap flag and closes
 * the popup. A null product does nothing, and an unknown id is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StarterPack : MonoBehaviour {
    public Text PriceCoins;
    public Text PriceGems;
    public Text PriceStarter;
    // Use this for initialization
    void Start () {
        PriceCoins.text = GameConstant.IAP_BEGINNER_PACK_COINS_VALUE.ToString();
        PriceGems.text = GameConstant.IAP_BEGINNER_PACK_GEMS_VALUE.ToString();
        // The price is a preformatted string constant and is shown as-is.
        PriceStarter.text = GameConstant.IAP_BEGINNER_PACK_PRICE;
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
        if (product != null)
        {
            SoundManager.instance.Sound_BuyIAP();
            // This flag is set for any non-null product, before the id is checked.
            if (!PlayerPrefs.HasKey("FirstIapPurchase"))
            {
                PlayerPrefs.SetInt("FirstIapPurchase", 1);
            }
            switch (product.definition.id)
            {
                // Consumable Purchase
                case GameConstant.IAP_BEGINNER_PACK:
                    GlobalFunctions.AddCoins(GameConstant.IAP_BEGINNER_PACK_COINS_VALUE);
                    GlobalFunctions.AddGems(GameConstant.IAP_BEGINNER_PACK_GEMS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_BEGINNER_PACK_COINS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_BEGINNER_PACK_GEMS_VALUE);
                    // Records the starter pack purchase, as a saved flag.
                    PlayerPrefs.SetInt("MapPromoIap", 1);
                    Destroy(gameObject);
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                    break;
            }
        }
    }
}
