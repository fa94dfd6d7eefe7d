/*
 * Drains a customer's order bar from full to empty over _TimeWait seconds, switching to the half
 * sprite below 0.5 and the danger sprite below 0.25; setting ResetTime refills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountTimeOrder : MonoBehaviour {

	public float _TimeWait ;
	public bool ResetTime;
	public float _fillmount =  1;
	public float imageFillAmount;

	public Image img;

	public bool state50;
	public bool state25;

	void OnEnable(){
		state50 = false;
		state25 = false;
		img.fillAmount = 1f;	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(ResetTime){
			img.sprite = Resources.Load<Sprite>("Images/requests-full-noborder-elapse");
			img.fillAmount = 1f;
			ResetTime = false;
			state50 = false;
			state25 = false;
		}
		if(img.fillAmount < 0.5f && !state50){
			img.sprite = Resources.Load<Sprite>("Images/requests-half-noborder-elapse");
			state50 = true;
		}
		if(img.fillAmount < 0.25f && !state25){
			img.sprite  = Resources.Load<Sprite>("Images/requests-danger-noborder-elapse");
			state25 = true;
		}

		if(TutorialController.isTutorial == false){
			if(GameSetting._gameState != GameSetting.GameState.isPause && GameSetting._gameState != GameSetting.GameState.isGameover ) {			
				// With _fillmount 1 and _TimeWait 20, the bar loses 0.05 per second, turning half
				// after 10 seconds and danger after 15; it keeps draining in any state other than
				// pause or game over.
				img.fillAmount -= _fillmount/_TimeWait * Time.deltaTime;
				imageFillAmount = img.fillAmount;				
			}
		}
	}
}
