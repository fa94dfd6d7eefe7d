/*
 * Button handlers for a popup: one spawns a copy under the Canvas, while the others activate, hide
 * or destroy the referenced object itself.
 */
using UnityEngine;

public class PopupShowHide : MonoBehaviour {

    public GameObject PopupToShow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void showPopup()
    {
        SoundManager.instance.SoundButtonClick();
        var itemInst = Instantiate(PopupToShow, new Vector3(0,0,0), Quaternion.identity);
        // Passing false keeps the prefab's local layout relative to the Canvas.
        itemInst.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
        itemInst.SetActive(true);
    }

    public void showWithoutInstance()
    {
        SoundManager.instance.SoundButtonClick();
        PopupToShow.SetActive(true);
    }

    public void hidePopup()
    {
        // This destroys the referenced object, not a spawned copy.
        Destroy(PopupToShow);
    }

    public void hideWithoutDestroy()
    { 
        PopupToShow.SetActive(false);
    }
}
