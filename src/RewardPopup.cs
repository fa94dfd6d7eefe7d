using UnityEngine;
using UnityEngine.UI;

public class RewardPopup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void closePopup()
    {
        SoundManager.instance.SoundButtonClick();
        Destroy(this.gameObject);
    }
    
}
