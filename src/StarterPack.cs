using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StarterPack : MonoBehaviour {
    public Text PriceCoins;
    public Text PriceGems;
    public Text PriceStarter;
    // Use this for initialization
    void Start () {
        PriceCoins.text = 4000.ToString();
        PriceGems.text = 200.ToString();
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
            if (!PlayerPrefs.HasKey("FirstIapPurchase"))
            {
                PlayerPrefs.SetInt("FirstIapPurchase", 1);
            }
            switch (product.definition.id)
            {
                // Consumable Purchase
                case "com.cook.cookinggamespro.beginnerpack":
                    GlobalFunctions.AddCoins(4000);
                    GlobalFunctions.AddGems(200);
                    Debug.Log("You Got " + 4000);
                    Debug.Log("You Got " + 200);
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
