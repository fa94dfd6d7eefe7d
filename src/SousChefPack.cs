/*
 * Drives the sous-chef pack popup. Start fills the price and reward labels from GameConstant
 * values. Fulfill receives the purchased Unity Purchasing Product; when its id matches the pack it
 * grants coins and gems, adds boosters to three saved counters, sets a promo flag and closes the
 * popup. An unknown id is logged and leaves the popup open.
 */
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
        PriceCoins.text = GameConstant.IAP_SOUSCHEF_PACK_COINS_VALUE.ToString();
        PriceGems.text = GameConstant.IAP_SOUSCHEF_PACK_GEMS_VALUE.ToString();
        PriceSous.text = GameConstant.IAP_SOUSCHEF_PACK_PRICE;
        // All three boosters get the same count, shown with an "X" prefix; for example, a value of
        // 3 displays "X3".
        fastCookBoostTxt.text = "X" + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE;
        profitBoostTxt.text = "X" + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE;
        noBurnBoostTxt.text = "X" + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE;
        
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
        // A null product does nothing, and the popup stays open.
        if (product != null)
        {
            SoundManager.instance.Sound_BuyIAP();
            // This flag is set before the id is checked, so it is recorded even for an
            // unrecognised product.
            if (!PlayerPrefs.HasKey("FirstIapPurchase"))
            {
                PlayerPrefs.SetInt("FirstIapPurchase", 1);
            }
            switch (product.definition.id)
            {
              
                case GameConstant.IAP_SOUSCHEF_PACK:
                    GlobalFunctions.AddCoins(GameConstant.IAP_SOUSCHEF_PACK_COINS_VALUE);
                    GlobalFunctions.AddGems(GameConstant.IAP_SOUSCHEF_PACK_GEMS_VALUE);
                    // GetInt returns 0 for a missing key. A first purchase therefore stores just
                    // the pack value, and otherwise it adds to the old count; for example, 2 + 3 =
                    // 5.
                    PlayerPrefs.SetInt("noBurnBoost", PlayerPrefs.GetInt("noBurnBoost") + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE);
                    PlayerPrefs.SetInt("profitBoost", PlayerPrefs.GetInt("profitBoost") + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE);
                    PlayerPrefs.SetInt("fastCookBoost", PlayerPrefs.GetInt("fastCookBoost") + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_SOUSCHEF_PACK_COINS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_SOUSCHEF_PACK_GEMS_VALUE);
                    Debug.Log("You Got " + GameConstant.IAP_SOUSCHEF_PACK_BOOSTERS_VALUE);
                    // Records that this pack was bought, as a saved flag.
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
