/*
 * Turns a served customer's coin pile into a payout, either when tapped or through a timer started
 * each time the object is enabled. Collecting spawns coin and XP fly effects aimed at top bar
 * icons, hides the pile, frees the order place indexed by id, plays the cash sound, and credits
 * coins, bonus and XP. The manager lookup is cached on first use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CoinsEffect : MonoBehaviour, IPointerDownHandler {
    public int id;
    public int coinValue;
    public int bonusValue;
    
    
    public GameObject StarEffect;
    public GameObject GameTopbar;

    protected RestaurantManager _manage;
    Vector3 _newpos;


    /// <summary>
    /// Finds the manager on the object tagged Canvas once, then reuses the cached reference; both
    /// fly effects are parented to it.
    /// </summary>
    protected RestaurantManager Manage
    {
        get
        {
            if(_manage == null){
                _manage = GameObject.FindGameObjectWithTag("Canvas").GetComponent<RestaurantManager>();
            }
            return _manage;
        }
    }

    void OnEnable(){
        _newpos = this.transform.localPosition;
        // Auto-collects after three seconds, and each enable restarts this timer.
        Invoke("DestroyCoins", 3f);
    }

    public void OnPointerDown(PointerEventData eventData)  {
       DestroyCoins();
    }

    public void DestroyCoins(){
        GameObject starObject = Instantiate(Resources.Load("Game/CoinEffect"), new Vector3(this.transform.position.x, this.transform.position.y, -100f), Quaternion.identity) as GameObject;
        starObject.transform.SetParent(Manage.transform);
        starObject.transform.position = this.transform.position;
        starObject.transform.localScale = Vector3.one ;
        starObject.transform.GetChild(0).GetComponent<StarEffect>()._target = GameTopbar.transform.Find("CoinsContainer/CoinsImg").gameObject;

        GameObject xpObject = Instantiate(Resources.Load("Game/XpEffect"), new Vector3(this.transform.position.x, this.transform.position.y, -100f), Quaternion.identity) as GameObject;
        xpObject.transform.SetParent(Manage.transform);
        xpObject.transform.position = this.transform.position;
        xpObject.transform.localScale = Vector3.one;
        xpObject.transform.GetChild(0).GetComponent<StarEffect>()._target = GameTopbar.transform.Find("XPContainer/XpImg").gameObject;
        this.gameObject.SetActive(false);
        
		// id must be a valid index into OrderPlace; clearing the flag lets that spot take a new
		// customer.
		Manage.OrderPlace[id].GetComponent<OrderPlace>().customerInPlace = false;
        
        SoundManager.instance.Sound_cash();
        // Cancels the pending three-second call started in OnEnable.
        CancelInvoke();

        AddCoinGameTopbar();
        
    }

    private void AddCoinGameTopbar(){
        GameSetting.Current_Coins += coinValue;
        GameSetting.Current_Bonus += bonusValue;
        bonusValue = 0;
        GameTopBar.instance.updateProgressCoin();
        // XP is half the coin value by integer division, so 15 coins give 7 XP.
        GameTopBar.instance.updateCurrentXP(coinValue/2);
    }
}
