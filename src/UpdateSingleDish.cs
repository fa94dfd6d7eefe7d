using UnityEngine;

public class UpdateSingleDish : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    void OnEnable() {

        FoodStages.instance.updateSingleDish(gameObject);
    }

}
