using UnityEngine;
using UnityEngine.UI;

public class TriggerClick : MonoBehaviour {




    public GameObject GameObjectToBeClicked;




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




    public void triggerTheClick() {

        GameObjectToBeClicked.GetComponent<Button>().onClick.Invoke();

    }
}
