/*
 * Lets a clicked object advance or close the current tutorial step through TutorialController.
 * ShowHideTutorial decides whether the step may run now. processTutorial then optionally stores a
 * start-from-next flag in PlayerPrefs, and either hides the tutorial or activates
 * showTutorialNumber.
 */
using UnityEngine;

public class TutorialClick : MonoBehaviour {

    public int showTutorialNumber=0;
    public bool hideTutorial=false;
    public bool releaseNewCustomer=false;
    public bool DoubleTap = false;
    public bool DoubleTapActivated = false;
    public bool AutoHide = false;
    public bool StartFromNextTutNumber = false;

    public string currentSceneName;
    public bool WaitForCustomer=false;

	// Use this for initialization
	void Start () {

        if (AutoHide) {
            // Runs three seconds later, by which time Start has cached currentSceneName, which
            // processTutorial uses to build its PlayerPrefs key.
            Invoke("ShowHideTutorial",3.0f);
        }

        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        currentSceneName = scene.name;
	}
	
	// Update is called once per frame
	void Update () {
        
	}




    public void ShowHideTutorial() {


        

        if (TutorialController.isTutorial) {

            if (TutorialController.instance.MapTutorial == true || TutorialController.instance.InteriorTutorial == true) {

                processTutorial();

            } else {

                // Outside the Map and Interior tutorials, a step waits for a ready customer unless
                // it is forced or WaitForCustomer is false.
                if (RestaurantManager.instance.checkCustomerReadyForTutorial() || TutorialController.instance.forceTutorialShow==true || WaitForCustomer==false) {

                    TutorialController.TutorialClickedStep = showTutorialNumber;

                    if (this.gameObject.transform.Find("Clock") == null) {
                        processTutorial();
                    } else {
                        // With a Clock child, the step needs a finished CookingTimer, unless the
                        // object also has a TappableItems component.
                        if (this.gameObject.transform.Find("Clock").GetComponent<CookingTimer>().isDone == true  || this.gameObject.GetComponent<TappableItems>()!=null) {
                            processTutorial();
                        }
                    }


                }
                
            }
            
        }

        
        
    }



    public void processTutorial() {

        // A DoubleTap step passes only after TappableDish has raised DoubleTapActivated. The flag
        // is cleared right after, so every later pass needs a fresh double tap.
        if (DoubleTap == true && DoubleTapActivated==false) {
            return;
        }
        DoubleTapActivated = false;

        if (StartFromNextTutNumber == true) {


            if (currentSceneName == "InteriorUpgrade") {
                PlayerPrefs.SetInt("TutInteriorUpgrade_startFromNext"+showTutorialNumber, 1);
            } else if (currentSceneName == "Map") {
                PlayerPrefs.SetInt("TutMap_startFromNext" + showTutorialNumber, 1);
            } else {
                // For example, restaurant 1, level 2, step 9 writes TutRes1Level2startFromNext9.
                // On the Map, step 5 writes TutMap_startFromNext5, which initMapTutorial reads.
                PlayerPrefs.SetInt("TutRes"+GameSetting.currentRestaurant+"Level"+GameSetting.currentLevel+ "startFromNext" + showTutorialNumber, 1);
            }
        }
        



        if (hideTutorial == true) {
            Debug.Log("hide tuts");

            if (TutorialController.instance.MapTutorial == true) {

                TutorialController.instance.hideMapTutorial();

            } else if (TutorialController.instance.InteriorTutorial == true) {

                TutorialController.instance.hideInteriorTutorial();

            } else { 

            TutorialController.instance.hideTutorial();
            }


        } else {
            if (releaseNewCustomer == true) {
                TutorialController.instance.ActiveTutorial(showTutorialNumber, true);
            } else   {
                TutorialController.instance.ActiveTutorial(showTutorialNumber, false);
            }
        }
    }
}
