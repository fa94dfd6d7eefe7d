/*
 * Runs the cook-then-burn timer for one food item while its GameObject is active. OnEnable resets
 * progress, lengthens the duration once by the Tables interior upgrade and shortens it once for the
 * fast-cook boost; Update then advances a radial clock only while GameSetting's state is
 * isPlaying. The first full period marks the food done, swaps to the burn clock and, depending on
 * FoodOption, hides drinks or reveals child items. A second full period, unless the burn boost is
 * active or the parent is a TappableDish, marks the food burned, counts it in
 * GameSetting.foodBurned and disables the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookingTimer : MonoBehaviour {

	[SerializeField] private GameObject _cookEffect;
	
	public bool isDone;
	private float _timeCook;
	public float _timeNum;
	public Image imgClock;
	public Image imgClockEmpty;
	public Image imgClockFull;
	public Image imgFood;
	public Image imgBurned;
	
	public AudioSource audio;
	public AudioClip sound_done;
	public AudioClip sound_cooking;
	
	private bool isSound_done;
	public bool isBeingDragged;
	public bool isBurned;
	public Sprite imgToReplaceWhenCooked;
	public GameObject foodToReplaceWhenCooked;
	public GameObject burnSmoke;
	public bool fastCookEnabled;
	private bool tablesTimeAdded;
	
	// Enable this if you don't use animations to change the image when food is cooked.
	public bool withCustomFadeEffect;
	public Sprite PanInitialImg;
	public Sprite PanNewImg;

	public enum FoodOption {
		CookedFood,      // Raw food is cooked (e.g. sausage, salmon)
		Drinks,          // This is a coke or soda - when cooking finishes, it will disappear.
		FoodWithChildren,// Some food has a container (e.g. french fries) and should get a complete replacement when finishing.
		ShowAllChildren  // First replace image of this food, then also show all direct child GameObjects of that food (e.g. cake, add strawberry).
	}
	public FoodOption _foodOption;

	private int TablesLvl;
	private InteriorUpgradeInfo tablesTimeInfo;
	
	protected RestaurantManager _manage;

	/// <summary>
	/// Looks up the RestaurantManager on the object tagged Canvas the first time it is read, then
	/// returns the cached one.
	/// </summary>
	protected RestaurantManager Manage{
		get{
			if( _manage == null) {
				_manage = GameObject.FindGameObjectWithTag("Canvas").GetComponent<RestaurantManager>();
			}
			return _manage; 
		}		
	}

	// Use this for initialization
	void OnEnable () {
		isDone = false;
		_timeCook = 0;
		imgClockFull.fillAmount = 0f;
		getCurrentInteriorLevels();
		// Needs tablesTimeInfo from the call above; _timeNum keeps its value between enables, so
		// the extra time is added once per object, like the fast-cook cut below.
		if(tablesTimeAdded == false){
			_timeNum += tablesTimeInfo.extratime;
			tablesTimeAdded = true;
		}

		// fastCookBoostActive:
		if(GameSetting.fastCookBoostActive){
			imgClock.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock3");
			imgClockEmpty.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock3-empty");
			imgClockFull.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock3-full");
			// This class never clears fastCookEnabled, not even in ResetTimer, so the one-second
			// cut applies once per object: a 5-second item cooks in 4 even when re-enabled.
			if(fastCookEnabled == false){
				_timeNum -= 1;
				fastCookEnabled = true;
			}
		}

		audio.clip = sound_cooking;
		// Coke doesn't loop its sound.
		if(transform.parent.name == "Coke"){
			audio.loop = false;
		}else{
			audio.loop = true;
		}
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play();
		
		// Only plain cooked food without its own effect gets burn smoke, spawned under the same
		// parent at its origin and at full scale.
		if(_foodOption == FoodOption.CookedFood && _cookEffect == null){
			burnSmoke = Instantiate(Resources.Load("Game/burnSmoke") as GameObject);
			burnSmoke.name = "burnSmoke";
			burnSmoke.transform.SetParent(transform.parent);
			burnSmoke.transform.localPosition = Vector3.zero;
			burnSmoke.transform.localScale = Vector3.one;
		}
		
		if(_cookEffect){
			_cookEffect.SetActive(true);
		}
		
		// For food with custom fade effect, such as pancakes.
		if(withCustomFadeEffect && PanInitialImg != null && PanNewImg != null){
			imgFood.GetComponent<Image>().color = new Color32(255,255,255,0);
			imgFood.transform.parent.GetComponent<Image>().sprite = PanNewImg;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameSetting._gameState != GameSetting.GameState.isPlaying){
			audio.Pause();
		}else{
			audio.UnPause();
		}
		
		// Smoke is hidden while paused or over and shown again in any other state.
		if(_foodOption == FoodOption.CookedFood){
			if(GameSetting._gameState == GameSetting.GameState.isPause
			|| GameSetting._gameState == GameSetting.GameState.isGameover){
				if(burnSmoke != null){
					burnSmoke.SetActive(false);
				}
			}else if(burnSmoke != null && burnSmoke.activeInHierarchy == false){
				burnSmoke.SetActive(true);
			}
		}		
		
		if (GameSetting._gameState==GameSetting.GameState.isPlaying) {			
			
			_timeCook += Time.deltaTime;
			// The fill grows by 1/_timeNum per second, so with _timeNum 4 it gains 0.25 each
			// second and is full after 4 seconds.
			float fillBefore = imgClockFull.fillAmount;
			imgClockFull.fillAmount += ((1f/_timeNum) * Time.deltaTime);
			
			// Done Cooking! Played once, on the frame the clock fills up.
			if (imgClockFull.fillAmount == 1f && fillBefore < 1f){
				audio.clip = sound_done;
				audio.loop = false;
				audio.volume = SettingSoundMusic.volumSound;
				audio.Play();
			}
			
			// Resetting _timeCook starts a second period of the same length for burning: with
			// _timeNum 4, food is done at 4 seconds and burns at 8.
			if (_timeCook>=_timeNum && !isDone) {
				_timeCook = 0;
				imgClock.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock2");
				imgClockEmpty.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock2_empty");
				imgClockFull.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock2_full");
				imgClockFull.fillAmount = 0f;
				isDone = true;
				
				if(_foodOption == FoodOption.Drinks){		
					// Normalize timer for next use, since soda and coke are individual objects:
					imgClock.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1");
					imgClockEmpty.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1_empty");
					imgClockFull.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1_full");
					gameObject.SetActive(false);
				}			
				// Both options reset the timer and hand off to the parent's TappableItems, which
				// shows either a single item or all children.
				if(_foodOption == FoodOption.FoodWithChildren){
					ResetTimer();		
					gameObject.transform.parent.GetComponent<TappableItems>().showSingleItems();
					gameObject.SetActive(false);
				}				
				if(_foodOption == FoodOption.ShowAllChildren){
					ResetTimer();		
					gameObject.transform.parent.GetComponent<TappableItems>().showAllItems();
					gameObject.SetActive(false);
				}							
				if(foodToReplaceWhenCooked != null){
					foodToReplaceWhenCooked.GetComponent<Image>().sprite = imgToReplaceWhenCooked;
				}
				if(_cookEffect != null){
					_cookEffect.SetActive(false);
				}
				if(withCustomFadeEffect && PanInitialImg != null && PanNewImg != null){
					imgFood.GetComponent<Image>().color = new Color32(255,255,255,255);
					imgFood.transform.parent.GetComponent<Image>().sprite = PanInitialImg;
				}				
				
				// If burnBoostActive is TRUE, please DISABLE cooking timer for cooked food AFTER Timer ENDS:
				if(GameSetting.burnBoostActive){
					if(gameObject.transform.parent.GetComponent<TappableDish>() == null){
						if(burnSmoke != null){
							burnSmoke.SetActive(false);
						}
						gameObject.SetActive(false);
						return;
					}
				}				
				
			} else if(_timeCook>=_timeNum && !isBurned && gameObject.transform.parent.GetComponent<TappableDish>() == null){
				if(TutorialController.isTutorial == false){
					SoundManager.PlaySound(gameObject, "Sound/meat_burn");
					// Without a burned sprite assigned, the food is darkened to RGB 30 instead.
					if(!imgBurned){
						imgFood.GetComponent<Image>().color = new Color32(30,30,30,255);
					}
					isBurned = true;
					imgFood.GetComponent<TappableCookedItem>().isBurned = true;
					GameSetting.foodBurned += 1;
					// Level type 3 re-checks win or lose on every burn.
					if(GameSetting.levelType == 3){
						RestaurantManager.instance.checkGameWinGameLose();
					}
					gameObject.SetActive(false);
					if(_foodOption == FoodOption.CookedFood){
						if(_cookEffect != null){
							_cookEffect.SetActive(false);
						}
					}
				}else{
					gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns to the first clock and clears done and burned, but leaves _timeNum and
	/// fastCookEnabled as they are.
	/// </summary>
	public void ResetTimer(){
		isDone = false;
		isBurned = false;
		_timeCook = 0;
		imgClockFull.fillAmount = 0f;
		imgFood.GetComponent<Image>().color = new Color32(255,255,255,255);
		imgClock.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1");
		imgClockEmpty.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1_empty");
		imgClockFull.sprite = Resources.Load<Sprite>("Graphics/INGAME Top GUI/clock1_full");
	}		
	
	/// <summary>
	/// Reads the Tables level saved for the current restaurant; PlayerPrefs.GetInt returns 0 when
	/// the key is missing, so an unsaved restaurant uses level 0.
	/// </summary>
	public void getCurrentInteriorLevels(){
		TablesLvl = PlayerPrefs.GetInt("Tables_" + GameSetting.currentRestaurant);
		tablesTimeInfo = InteriorUpgradeDB.instance.getInteriorUpgrade("Tables", TablesLvl);
	}
}
