/*
 * Plays the gameplay music track through one AudioSource and publishes the instance whose Start
 * ran last through a static accessor, so popups and settings can pause, resume or set its volume.
 * Sound on/off is a float that Start reads from PlayerPrefs and ClickSound toggles between 0 and
 * 1, saving each change.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

    public static float isEnabledSound;
    public AudioSource audioSource;
    public AudioSource[] audios;

    public static BackgroundMusic Instance {
        get { return _instance; }
    }

    private static BackgroundMusic _instance;

    // Use this for initialization
    void Start () {
        _instance = this;
        audioSource.clip = Resources.Load<AudioClip>("Sound/gameplay_music_1");
        isEnabledSound = PlayerPrefs.GetFloat("enabledSound");
        if (isEnabledSound > 0)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Pause();
        }
        // Volume comes from the static that SettingSoundMusic sets when its music slider moves.
        audioSource.volume = SettingSoundMusic.volumMusic;
    }

    public void ClickSound()
    {
        // Any positive value, such as 0.5, becomes 0; otherwise it becomes 1, so the check below
        // only ever sees 0 or 1.
        isEnabledSound = isEnabledSound > 0 ? 0 : 1;
        PlayerPrefs.SetFloat("enabledSound",isEnabledSound);
        if (BackgroundMusic.isEnabledSound == 1)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Pause();
        }
    }

    public void PauseMusic()
    {
        audioSource.Pause();
    }
    public void PlayMusic()
    {
        audioSource.Play();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
