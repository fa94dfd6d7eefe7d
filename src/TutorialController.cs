/*
 * Drives the tutorial overlays: Tutorial holds one GameObject per step, and ActiveTutorial shows
 * exactly one of them. It runs in one of three modes (map, interior upgrade or restaurant level).
 * Each mode picks its first step from PlayerPrefs keys and writes a key when hidden, so it is not
 * replayed. The static isTutorial, CurrentStep and TutorialClickedStep are shared with
 * TutorialClick and TappableDish, which call back through instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {

    public static TutorialController instance;

    public GameObject[] Tutorial;
    public static int CurrentStep = 0;

    /// <summary>
    /// Static, so its value carries across instances and scene loads until an init or hide method
    /// changes it.
    /// </summary>
    public static bool isTutorial = false;

    public bool initTutComplete = false;

    public static int TutorialClickedStep = 0;

    public bool MapTutorial = false;
    public bool InteriorTutorial = false;
    public bool forceTutorialShow = false;

    private void OnEnable()
    {
        // Set on each enable, so calls from other scripts reach the most recently enabled
        // controller.
        instance = this;
    }

    // Use this for initialization
    void Start () {

        if (MapTutorial == true) {
            initMapTutorial();
        }

        if (InteriorTutorial == true) {
            initInteriorTutorial();
        }
    }
	
	// Update is called once per frame
	void Update () {

        // The level tutorial starts once, on the first frame the game is not paused;
        // forceTutorialShow skips both the pause check and the mode check.
        if ((GameSetting._gameState != GameSetting.GameState.isPause && MapTutorial == false && InteriorTutorial == false) || forceTutorialShow==true) {
             if (initTutComplete == false) {
                initGameTutorial();
                initTutComplete = true;

            }
        }
        

        // Every frame the overlay is moved to be the last child of the Canvas-tagged object, so it
        // draws above any UI added later. This expects that object to have at least one child.
        Transform lastChild = GameObject.FindGameObjectWithTag("Canvas").transform.GetChild((GameObject.FindGameObjectWithTag("Canvas").transform.childCount - 1));

        if (transform != lastChild) {

            transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            transform.SetAsLastSibling();
        }

    }






    /*
     *  
     * ###############

        INit which tutorial is activited first, according to the passed actions that player did

        ##############
     * 
     */
    public void initGameTutorial() {


        // Runs only when the level's completion key is missing; otherwise nothing is shown and
        // isTutorial is left unchanged.
        if (PlayerPrefs.HasKey("TutRes" + GameSetting.currentRestaurant + "Level" + GameSetting.currentLevel) == false ) {


            // First step for each restaurant and level: for example, restaurant 2, level 2 starts
            // at step 7. A level with no entry turns tutorials off and hides this object.
            if (GameSetting.currentRestaurant == 1) {

                if (GameSetting.currentLevel == 1) {

                    ActiveTutorial(0, false);

                }
                else if (GameSetting.currentLevel == 2) {

                    ActiveTutorial(8, false);

                }
                else if (GameSetting.currentLevel == 3) {

                    ActiveTutorial(15, false);

                }
                else if (GameSetting.currentLevel == 4) {

                    ActiveTutorial(16, false);

                }
                else if (GameSetting.currentLevel == 5) {

                    ActiveTutorial(17, false);

                }
                else if (GameSetting.currentLevel == 6) {

                    ActiveTutorial(18, false);

                }
                else if (GameSetting.currentLevel == 7) {

                    ActiveTutorial(19, false);

                }
                else if (GameSetting.currentLevel == 8) {

                    ActiveTutorial(20, false);

                }
                else if (GameSetting.currentLevel == 9) {

                    ActiveTutorial(21, false);

                } else if (GameSetting.currentLevel == 10) {

                    ActiveTutorial(22, false);

                }  
               else {
                    isTutorial = false;
                    this.gameObject.SetActive(false);
                }

            }else if (GameSetting.currentRestaurant == 2) {

                if (GameSetting.currentLevel == 1) {

                    ActiveTutorial(0, false);

                }
                else if (GameSetting.currentLevel == 2) {

                    ActiveTutorial(7, false);

                }
                else if (GameSetting.currentLevel == 3) {

                    ActiveTutorial(15, false);

                }
                else if (GameSetting.currentLevel == 4) {

                    ActiveTutorial(16, false);

                }
                else {
                    isTutorial = false;
                    this.gameObject.SetActive(false);
                }

            }
            else if (GameSetting.currentRestaurant == 3) {

                if (GameSetting.currentLevel == 1) {

                    ActiveTutorial(0, false);

                } else if (GameSetting.currentLevel == 2) {

                    ActiveTutorial(7, false);

                } else if (GameSetting.currentLevel == 3) {

                    ActiveTutorial(15, false);

                } else if (GameSetting.currentLevel == 4) {

                    ActiveTutorial(20, false);

                }
                else if (GameSetting.currentLevel == 5) {

                    ActiveTutorial(21, false);

                }
                else {
                    isTutorial = false;
                    this.gameObject.SetActive(false);
                }


            }
            else if (GameSetting.currentRestaurant == 4) {

                if (GameSetting.currentLevel == 1) {

                    ActiveTutorial(0, false);

                } else if (GameSetting.currentLevel == 2) {

                    ActiveTutorial(7, false);

                } else if (GameSetting.currentLevel == 3) {

                    ActiveTutorial(13, false);

                } else if (GameSetting.currentLevel == 4) {

                    ActiveTutorial(14, false);

                }
                else if (GameSetting.currentLevel == 5) {

                    ActiveTutorial(15, false);

                }
                else if (GameSetting.currentLevel == 6) {

                    ActiveTutorial(16, false);

                }
                else {
                    isTutorial = false;
                    this.gameObject.SetActive(false);
                }

            }
            else {
                isTutorial = false;
                this.gameObject.SetActive(false);
            }
        }

        

    }
    





    public void initMapTutorial() {

        // Two map stages: without TutMap1, start at step 0. With TutMap1 but no TutMap2, start at
        // step 3, or at step 5 if TutorialClick stored TutMap_startFromNext5.
        if (PlayerPrefs.HasKey("TutMap1") == false ) {

                ActiveTutorial(0, false);
        }else if(PlayerPrefs.HasKey("TutMap2") == false) {

            if (PlayerPrefs.HasKey("TutMap_startFromNext5")) {
                ActiveTutorial(5, false);
            } else {

                ActiveTutorial(3, false);
            }
            
        }else {
            isTutorial = false;
            this.gameObject.SetActive(false);
        }

            

    }


    public void initInteriorTutorial() {

        if (PlayerPrefs.HasKey("TutInteriorUpgrade") == false) {

            // Resumes at step 2 when TutorialClick stored the start-from-next flag for that step.
            if (PlayerPrefs.HasKey("TutInteriorUpgrade_startFromNext2")) {
                ActiveTutorial(2, false);
            } else {
                ActiveTutorial(0, false);
            }
        }else {
            isTutorial = false;
            this.gameObject.SetActive(false);
        }

    }




    public void ActiveTutorial(int numberTut, bool newCustomerRelease) {

        // Every step is hidden first so only one shows. numberTut must be a valid index into
        // Tutorial, or the array access throws.
        for(int i = 0; i < Tutorial.Length; i++) {
            
                Tutorial[i].SetActive(false);

        }

        Tutorial[numberTut].SetActive(true);

        CurrentStep = numberTut;

        isTutorial = true;

        if (newCustomerRelease==true) {
            // Cleared here only on request, whereas hideTutorial always clears it.
            RestaurantManager.firstCusHasMoved = false;
        }

        // Map steps may also need a popup spawned, which processMapActiveTutorial handles.
        if (MapTutorial == true) {
            processMapActiveTutorial(CurrentStep);
        }
        

    }

    public void hideTutorial() {
        Debug.Log("hidden tutorial");
        isTutorial = false;
        RestaurantManager.firstCusHasMoved = false;
        // Writes the key that initGameTutorial checks, for example TutRes1Level3 for restaurant 1,
        // level 3, so that level's tutorial does not start again.
        PlayerPrefs.SetInt("TutRes" + GameSetting.currentRestaurant + "Level" + GameSetting.currentLevel, 1);

        this.gameObject.SetActive(false);

    }


    public void hideMapTutorial() {
        Debug.Log("hidden Map tutorial");
        isTutorial = false;


        // Each hide marks the first unfinished stage, so the first hide completes stage one and
        // the next completes stage two.
        if (PlayerPrefs.HasKey("TutMap1") == false) {
            PlayerPrefs.SetInt("TutMap1", 1);

        } else if(PlayerPrefs.HasKey("TutMap2") == false) {
            PlayerPrefs.SetInt("TutMap2", 1);
        }



        

        this.gameObject.SetActive(false);

    }


    public void hideInteriorTutorial() {
        Debug.Log("hidden Interior tutorial");
        isTutorial = false;

            // One key covers the whole interior tutorial, whichever step it ended on.
            PlayerPrefs.SetInt("TutInteriorUpgrade", 1);
        

        this.gameObject.SetActive(false);

    }






    public void processMapActiveTutorial(int CurrentStepNbr) {

        switch (CurrentStepNbr) {


            //livre du chef
            case 3:

            case 5:
                // Steps 3 and 5 load the KitchenUpgrades prefab from Resources unless one already
                // exists. It is parented to the Canvas while keeping its world position, because
                // worldPositionStays is not passed.
                if (KitchenUpgrades.instance == null) {

                    GameObject kitchenupgrade = Instantiate(Resources.Load("Game/KitchenUpgrades"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    kitchenupgrade.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);

                }

                break;


            //PLAY
            case 6:
                // Step 6 does the same with the PrePlay prefab; any other step number spawns
                // nothing.
                if (PrePlayPopup.instance == null) {

                    GameObject PlayPopup = Instantiate(Resources.Load("Game/PrePlay"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    PlayPopup.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);

                }

                break;





        }

    }












}
