using UnityEngine;

public class LevelsController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void closeLevelPopup()
    {
        SoundManager.instance.SoundButtonClick();
        Destroy(this.gameObject);
    }
}
