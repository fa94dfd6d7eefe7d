/*
 * Controls a cooking station's slots: it starts the station's Clock and smoke when slots are free,
 * and shows cooked items or whole slots when cooking ends. ItemsToShow holds slot objects whose
 * UnlockItem says whether they can be used, and an inactive slot counts as free. Update hides the
 * smoke while the game is paused or over and brings it back afterwards while the clock is running.
 */
using UnityEngine;
using UnityEngine.UI;


public class TappableItems : MonoBehaviour
{
    [Header("Clock")]
    public GameObject Clock;
    [Header("ItemsToShow")]
    public GameObject[] ItemsToShow;
    public GameObject smokeEffect;

    Animator animation;
    void Start()
    {
        if (this.GetComponent<Animation>() != null)
        {
            animation = this.GetComponent<Animator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            if (smokeEffect != null)
            {
                if (Clock.activeInHierarchy)
                {
                    smokeEffect.SetActive(false);
                }
            }
        }
        else
        {
            if (smokeEffect != null)
            {
                if (Clock.activeInHierarchy)
                {
                    if (!smokeEffect.activeInHierarchy)
                    {
                        smokeEffect.SetActive(true);
                    }
                }
            }
        }
     
    }

    /// <summary>
    /// Fills at most one cooked item. The first active, unlocked slot with WithChildrenToUnlock
    /// whose first child is inactive has its first inactive TappableCookedItem child shown, with
    /// its starting sprite and Clock. itemShown stops all further matches.
    /// </summary>
    public void showItems()
    {
        bool itemShown = false;
        for (int i = 0; i < ItemsToShow.Length; i++)
        {
            if (ItemsToShow[i].gameObject.activeInHierarchy && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().WithChildrenToUnlock && !ItemsToShow[i].gameObject.transform.GetChild(0).gameObject.activeInHierarchy && !itemShown)
            {
               
                foreach (Transform item in ItemsToShow[i].gameObject.transform)
                {
                    if (item.GetComponent<TappableCookedItem>() != null && !item.gameObject.activeInHierarchy && !itemShown)
                    {

                        GameObject currentItem = item.gameObject;
                        currentItem.GetComponent<Image>().sprite = currentItem.GetComponent<TappableCookedItem>().initialImage;
                        currentItem.SetActive(true);
                        if (currentItem.transform.Find("Clock") != null) {
                            currentItem.transform.Find("Clock").gameObject.SetActive(true);
                        }
                        // With the burn boost on, the slot's noBurn child is shown as well.
                        if (GameSetting.burnBoostActive)
                        {
                            currentItem.transform.parent.Find("noBurn").gameObject.SetActive(true);
                        }
                        itemShown = true;
                        
                    }
                }
            }
        }
    }



    /// <summary>
    /// Opens only the first inactive unlocked slot, turns on its Clock child if it has children,
    /// and replays this object's animation.
    /// </summary>
    public void showSingleItems() {
      
        for (int i = 0; i < ItemsToShow.Length; i++)
        {
            if (!ItemsToShow[i].gameObject.activeInHierarchy && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked)
            {
                ItemsToShow[i].gameObject.SetActive(true);
                if (ItemsToShow[i].gameObject.transform.childCount > 0)
                {
                    ItemsToShow[i].gameObject.transform.Find("Clock").gameObject.SetActive(true);
                }
                if (animation != null)
                {
                    animation.Play(string.Empty);
                    animation.Play(this.GetComponent<Animation>().clip.name);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Opens every inactive unlocked slot at once.
    /// </summary>
    public void showAllItems() {

        for (int i = 0; i < ItemsToShow.Length; i++)
        {
            if (!ItemsToShow[i].gameObject.activeInHierarchy && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked)
            {
                ItemsToShow[i].gameObject.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Starts cooking if at least one unlocked slot is free.
    /// </summary>
    public void processFriedItems() {
        bool process = false;
        for (int i = 0; i < ItemsToShow.Length; i++)
        {
            if (!ItemsToShow[i].gameObject.activeInHierarchy && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked)
            {
                process = true;
                break;
            }
        }
        if (process)
        {
            Clock.SetActive(true);
            if (smokeEffect != null)
            {
                smokeEffect.SetActive(true);
            }
        }
        
    }


    /// <summary>
    /// Starts cooking only when every unlocked slot is free. With 3 unlocked and 3 inactive it
    /// starts; with one still active (2 vs 3) it does nothing. With no unlocked slots both counts
    /// are 0, so it starts as well.
    /// </summary>
    public void processAllItems() {

        int itemDeactive = 0, itemUnlocked=0;
        for (int i = 0; i < ItemsToShow.Length; i++)
        {
            if (!ItemsToShow[i].gameObject.activeInHierarchy && ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked)
            {
              itemDeactive++;
            }
            if (ItemsToShow[i].gameObject.GetComponent<UnlockItem>().Unlocked)
            {
                itemUnlocked++;
            }
        }
        if (itemUnlocked == itemDeactive)
        {
            Clock.SetActive(true);
            if (smokeEffect != null)
            {
                smokeEffect.SetActive(true);
            }
        }
    }

    
}
