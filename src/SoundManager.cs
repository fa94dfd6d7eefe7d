/*
 * Plays sound effects for the game from one persistent singleton. Most effect methods share one
 * AudioSource: each swaps in its clip, turns looping off, applies the static effect volume from
 * SettingSoundMusic and plays. As a result, starting a new effect cuts off the one already
 * playing. Start loads the saved effect and music volumes into SettingSoundMusic before anything
 * reads them. The two static helpers instead add a new AudioSource to a caller's object, so their
 * sounds can overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    /// <summary>
    /// Resolves the singleton lazily. It first searches the scene, then falls back to instantiating
    /// the Resources prefab "Game/SoundManager", and marks the result to survive scene loads.
    /// </summary>
    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
                if (_instance == null)
                {
                    GameObject go = Instantiate(Resources.Load("Game/SoundManager", typeof(GameObject)) as GameObject);
                    _instance = go.GetComponent<SoundManager>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first copy claims the slot and persists, and any later copy destroys its own GameObject,
    /// so one manager survives scene changes. When the getter instantiates the prefab, this Awake
    /// runs inside Instantiate and already sets _instance, so both paths agree on the same object.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// The single source that every effect method below reuses; changing its clip stops whatever it
    /// was playing.
    /// </summary>
    public AudioSource audio;
    public AudioClip sound_tap_food;
    public AudioClip sound_button_click;
    public AudioClip sound_cash;
    public AudioClip sound_doneDrink;
    public AudioClip sound_RecycleBin;
    public AudioClip sound_meat;
    public AudioClip sound_cheese;
    public AudioClip sound_salad;
    public AudioClip sound_tomato;
    public AudioClip sound_materialOther;
    public AudioClip sound_iap;
    public AudioClip sound_buyTime;
    public AudioClip sound_clickCoin;
    public AudioClip sound_dish;
    public AudioClip sound_circleTutorial;
    public AudioClip sound_button_play;
    public AudioClip soundCollectGem;


    /// <summary>
    /// With a default of 1, a fresh install starts both volumes at full until the player changes
    /// them.
    /// </summary>
    void Start()
    {
        SettingSoundMusic.volumSound = PlayerPrefs.GetFloat("VolumeSound", 1);
        SettingSoundMusic.volumMusic = PlayerPrefs.GetFloat("VolumeMusic", 1);
    }

    /// <summary>
    /// Playing an effect while another runs on the shared source restarts the source with this clip
    /// from the beginning.
    /// </summary>
    public void SoundFoodClick()
    {
        audio.clip = sound_tap_food;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void SoundButtonClick()
    {
        audio.clip = sound_button_click;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_cash()
    {
        audio.clip = sound_cash;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_dinkDone()
    {
        audio.clip = sound_doneDrink;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_Cheese()
    {
        audio.clip = sound_cheese;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_Meat()
    {
        audio.clip = sound_meat;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_Salad()
    {
        audio.clip = sound_salad;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    public void Sound_Tomato()
    {
        audio.clip = sound_tomato;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    /// <summary>
    /// Plays sound_materialOther; the sound_tap_food clip is played by SoundFoodClick.
    /// </summary>
    public void Sound_TapFood()
    {
        audio.clip = sound_materialOther;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_BuyIAP()
    {
        audio.clip = sound_iap;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_BuyTime()
    {
        audio.clip = sound_buyTime;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_ClickCoin()
    {
        audio.clip = sound_clickCoin;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_Dish()
    {
        audio.clip = sound_dish;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_CircleTutorial()
    {
        audio.clip = sound_circleTutorial;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_ButtonPlay()
    {
        audio.clip = sound_button_play;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    
    public void Sound_CollectGem()
    {
        audio.clip = soundCollectGem;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    

    /// <summary>
    /// Returns at once; the recycle-bin clip starts 0.8 seconds later through the coroutine.
    /// </summary>
    public void SoundRecycleBin()
    {
        StartCoroutine(PlaySoundRecycleBin());

    }
    IEnumerator PlaySoundRecycleBin()
    {
        // WaitForSeconds counts scaled time, so the delay does not run out while Time.timeScale is
        // 0. The coroutine also ends without playing if this object is disabled or destroyed
        // first.
        yield return new WaitForSeconds(0.8f);
        audio.clip = sound_RecycleBin;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    /// <summary>
    /// Adds a new AudioSource to g on every call, so these sounds can overlap. It loads the clip
    /// from Resources by the path s and applies the effect volume current at the call. Each call
    /// leaves one more AudioSource component on g.
    /// </summary>
    public static void PlaySound(GameObject g , string s)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        a.clip = Resources.Load<AudioClip>(s);
        a.loop = false;
        a.volume = SettingSoundMusic.volumSound;
        a.Play();
    }
    /// <summary>
    /// Looping variant: the sound repeats until its AudioSource is stopped or removed, or g is
    /// destroyed.
    /// </summary>
    public static void PlayLoopSound(GameObject g, string s)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        a.clip = Resources.Load<AudioClip>(s);
        a.loop = true;
        a.volume = SettingSoundMusic.volumSound;
        a.Play();
    }

}
