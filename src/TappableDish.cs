/*
 * Serves this station's dish to waiting customers and lets a quick second tap throw it away.
 * FeedCustomers and FeedSmallOrderCustomer scan objects tagged Player, most urgent first, and pass
 * this object to the first customer whose order matches. FeedCustomers also sets DishTapped, which
 * Update turns into a double tap when another tap comes within half a second. A double tap on a
 * Food dish calls ResetDish, which restores the snapshot OnEnable took, and then hides the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TappableDish : MonoBehaviour {


    /// <summary>
    /// Last customer looked at during a feed scan, not necessarily the one that was fed; ResetDish
    /// clears it.
    /// </summary>
    public GameObject HoveredCustomer;
    
    public static TappableDish instance;
    
    [Header ("References")]
    public string foodID;
    // this script is a tappable in the tapping station -------------------
    public Image itemImage;



    // properties of the object------------------------
    public int levelNumber = 0;
    public bool levelComplete = false;
    public int levelCoins = 0;
    public Dish dish;
    public ItemStage foodStage;


    // saved data for resetting the dish sprite------------
    public Sprite initialImage;
    public Dish initialDish;
    public ItemStage initialfoodStage;
    public int initialLevelNumber = 0;



    // for the double tap ---------------------------------------------
    public List<string> lastLevelComboName = new List<string>();
    /// <summary>
    /// Time.time of the latest Update pass that saw DishTapped set; the next tap is measured
    /// against it.
    /// </summary>
    float  _doubleTapTimeD;
    public bool DishTapped=false;
    // ----------------------------------------------------------------

        


    public GameObject ProfitBioImage;

    /// <summary>
    /// Cleared at the top of every Update, so it stays true for at most the rest of one frame.
    /// </summary>
    public bool doubleTapD = false;

    /// <summary>
    /// When true, FeedCustomers stops its scan early; within this file it is only ever cleared, in
    /// ResetDish.
    /// </summary>
    public bool customerFound=false;

    

    // Use this for initialization
    void Awake()
    {

        instance = this;
    }

    void OnEnable() {

        // The snapshot is retaken on every enable, so ResetDish restores whatever the dish held
        // when it was last shown. An Image component is required on this object.
        initialImage = gameObject.GetComponent<Image>().sprite;
        initialDish = dish;
        initialfoodStage = foodStage;
        initialLevelNumber = levelNumber;
    }


    void Start() {

       

        

    }




    void Update() {


        // tapping twice on item will send that item to recycle bin------------
        doubleTapD = false;
        // Example: after a tap at 10.0, this pass compares against an older stamp, clears
        // DishTapped and stamps 10.0. A tap at 10.3 sets the flag again, and since 10.3 < 10.5 it
        // counts as a double tap. A tap at 10.7 instead starts over as a first tap. At exactly 0.5
        // s neither branch runs, and DishTapped stays set.
        if (DishTapped) {

                if (Time.time < _doubleTapTimeD + 0.5f) {
                    doubleTapD = true;
                } else {

                    if (Time.time > _doubleTapTimeD + 0.5f) {
                        DishTapped = false;
                    }
                }
                _doubleTapTimeD = Time.time;
        }
        //----------------------------------------------------------------






        if (doubleTapD == true && initialDish.foodType.ToString() == "Food") {

            // Only dishes whose starting Dish has foodType Food are recycled this way.
            ResetDish();
            SoundManager.instance.SoundRecycleBin();
            doubleTapD = false;
            DishTapped = false;

            if (TutorialController.isTutorial&&GetComponent<TutorialClick>()!=null) {
                if (GetComponent<TutorialClick>().DoubleTap == true) {

                    // This flag must be set before ShowHideTutorial runs, because processTutorial
                    // ignores a DoubleTap step until it is raised.
                    GetComponent<TutorialClick>().DoubleTapActivated = true;
                    GetComponent<TutorialClick>().ShowHideTutorial();
                }

            }
            gameObject.SetActive(false);
            Debug.Log("DoubleTapD");
            
        }



    }




    // Feed a customer if it has a correct Dish order for it
    public void FeedCustomers() {
        // This is set before the guards, so a tap that feeds nobody, or that the clock or tutorial
        // check rejects, still counts toward a double tap.
        DishTapped = true;

        // A Clock child with an unfinished CookingTimer blocks serving; with no Clock child the
        // dish is served at once.
        if (gameObject.transform.Find("Clock") != null && gameObject.transform.Find("Clock").GetComponent<CookingTimer>().isDone == false) {
            return;
        }

        if (!RestaurantManager.instance.checkCustomerReadyForTutorial()) {
            return;
        }
        

       


        // find customers in scene and feed them if the dish is correct
        GameObject[] gameObjects;
        gameObjects = GameObject.FindGameObjectsWithTag("Player");

        List<GameObject> orderObjects = new List<GameObject>();
        List<GameObject> orderObjectsSorted = new List<GameObject>();
        foreach (GameObject ss in gameObjects) {
            orderObjectsSorted.Add(ss);
        }

        if (orderObjectsSorted.Count > 0) {

            // Customers are sorted by ascending _timeLeft, and objects without a PlayerController
            // sort last as float.MaxValue. For example, times 8, 3 and none give the order 3, 8,
            // none.
            orderObjectsSorted = orderObjectsSorted.OrderBy(a => a.GetComponent<PlayerController>() != null ? a.GetComponent<PlayerController>()._timeLeft : float.MaxValue).ToList();
        }


        for (int c = 0; c < orderObjectsSorted.Count; c++) {

            orderObjects.Add(orderObjectsSorted[c]);
        }




        // After a customer is fed the scan goes on to the next one; only customerFound ends it
        // early.
        for (int r = 0; r < orderObjects.Count; r++) {

            if (customerFound==true) {
                break;
            }

            HoveredCustomer = orderObjects[r];

            if (HoveredCustomer != null && HoveredCustomer.GetComponent<PlayerController>() != null) {

                if (HoveredCustomer.GetComponent<PlayerController>()._OrderBanner.activeInHierarchy == false) {
                    continue;
                }

                List<Dish> availableDishes = new List<Dish>();
                    List<ItemStage> availableFoodStages = new List<ItemStage>();

                    availableDishes = HoveredCustomer.GetComponent<PlayerController>().randomDish;
                    availableFoodStages = HoveredCustomer.GetComponent<PlayerController>().randomFoodStage;

                    for (int i = 0; i < availableDishes.Count; i++) {

                        // The Dish must be equal (==), its stageImage must match the order's, and
                        // the sprite now shown must be that same image.
                        if (dish == availableDishes[i]) {

                            for (int z = 0; z < availableFoodStages.Count; z++) {

                                if (foodStage.stageImage == availableFoodStages[z].stageImage && availableFoodStages[z].stageImage == gameObject.GetComponent<Image>().sprite) {

                                    HoveredCustomer.GetComponent<PlayerController>().getDishPoints(foodStage, dish, gameObject);
                                    break;

                                }
                            }
                            
                            // Stops reading this customer's dishes after the first equal Dish,
                            // whether or not a stage matched.
                            break;

                        }

                    }

                
            }

        }

    }
    // end of Feed a customer if it has a correct Dish order for it




    // special function for smallorder customers: feed a customer if it has a correct Dish order for it
    public void FeedSmallOrderCustomer() {
        // Uses the same guards as FeedCustomers but never sets DishTapped, so serving a small
        // order cannot start a double tap.
        if (gameObject.transform.Find("Clock") != null && gameObject.transform.Find("Clock").GetComponent<CookingTimer>().isDone == false) {
            return;
        }

        if (!RestaurantManager.instance.checkCustomerReadyForTutorial()) {
            return;
        }





        // find customers in scene and feed them if the dish is correct
        GameObject[] gameObjects;
        gameObjects = GameObject.FindGameObjectsWithTag("Player");

        List<GameObject> orderObjects = new List<GameObject>();
        List<GameObject> orderObjectsSorted = new List<GameObject>();

        // ordering the gameObjects according to time remaining
        foreach (GameObject ss in gameObjects) {
            orderObjectsSorted.Add(ss);
        }

        if (orderObjectsSorted.Count > 0) {

            orderObjectsSorted = orderObjectsSorted.OrderBy(a => a.GetComponent<PlayerController>() != null ? a.GetComponent<PlayerController>()._timeLeft : float.MaxValue).ToList();
        }

        for (int c = 0; c < orderObjectsSorted.Count; c++) {

            orderObjects.Add(orderObjectsSorted[c]);
        }


        bool found = false;
        for (int r = 0; r < orderObjects.Count; r++) {

            if (found) {
                break;
            }

            HoveredCustomer = orderObjects[r];

            if (HoveredCustomer != null && HoveredCustomer.GetComponent<PlayerController>() != null) {

                if (HoveredCustomer.GetComponent<PlayerController>().smallOrderBanner.activeInHierarchy == false) {
                    continue;
                }

                Dish availableDish = new Dish();
                ItemStage availableFoodStage = new ItemStage();

                availableDish = HoveredCustomer.GetComponent<PlayerController>().smallDish;
                availableFoodStage = HoveredCustomer.GetComponent<PlayerController>().smallFoodStage;

                   

                   // Dish and stage are both compared with == against the customer's single small
                   // order, and the scan ends at the first customer fed.
                   if (dish == availableDish && foodStage == availableFoodStage ) {

                    HoveredCustomer.GetComponent<PlayerController>().getSmallDishPoints(foodStage, dish, gameObject);
                    found = true;
                   }
                    
                

            }

        }

    }
    // end of special function for smallorder customers: feed a customer if it has a correct Dish order for it



    //Reset the dish of this container to undo the double tap feature --------
    public void ResetDish() {

        // Clearing customerFound as well keeps the next FeedCustomers scan from stopping at once.
        HoveredCustomer = null;
        levelNumber = initialLevelNumber;
        gameObject.GetComponent<Image>().sprite = initialImage;
        dish = initialDish;
        foodStage = initialfoodStage;
        lastLevelComboName.Clear();
        customerFound = false;

    }
    //---------------------------------------------------------


    // Resetting the dish container only --------
    public void ResetDrink() {


        // Restores only the sprite; dish, stage and level number keep their current values.
        gameObject.GetComponent<Image>().sprite = initialImage;

    }
    //---------------------------------------------------------







}
