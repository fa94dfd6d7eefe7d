using UnityEngine;
using NiobiumStudios;

public class DailyRewardWarning : MonoBehaviour {
	public GameObject warningSign;

	// Use this for initialization
	void Start () {
		if (DailyRewards.instance.availableReward >= 1) {
			warningSign.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void hideWarningSign(){
		warningSign.SetActive (false);
	}
}
