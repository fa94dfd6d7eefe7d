using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class SousChefPack : MonoBehaviour {

    public Text PriceCoins;
    public Text PriceGems;
    public Text PriceSous;
    public Text noBurnBoostTxt;
    public Text profitBoostTxt;
    public Text fastCookBoostTxt;


    void Start () {
        PriceCoins.text = 4500.ToString();
        PriceGems.text = 450.ToString();
        PriceSous.text = GameConstant.IAP_SOUSCHEF_PACK_PRICE;
        int despice = 3;
        fastCookBoostTxt.text = "X" + despice;
        profitBoostTxt.text = "X" + despice;
        noBurnBoostTxt.text = "X" + despice;
        
    }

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
              
                case "com.cook.cookinggamespro.souschefpack":
                    GlobalFunctions.AddCoins(4500);
                    GlobalFunctions.AddGems(450);
                    PlayerPrefs.SetInt("noBurnBoost", PlayerPrefs.GetInt("noBurnBoost") + 3);
                    PlayerPrefs.SetInt("profitBoost", PlayerPrefs.GetInt("profitBoost") + 3);
                    PlayerPrefs.SetInt("fastCookBoost", PlayerPrefs.GetInt("fastCookBoost") + 3);
                    Debug.Log("You Got " + 4500);
                    Debug.Log("You Got " + 450);
                    Debug.Log("You Got " + 3);
                    PlayerPrefs.SetInt("WinPromoIap", 1);
                    Destroy(gameObject);
                    break;

                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                    break;
            }
        }
    }
}
