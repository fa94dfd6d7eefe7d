/*
 * Binds the sound and music sliders to saved volumes. Changes go into static fields and
 * PlayerPrefs and are applied to any live BackgroundMusic or SoundMap sources.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSoundMusic : MonoBehaviour {

    public static float volumSound;
    public static float volumMusic;
    public Slider sliderSound;
    public Slider sliderMusic;
    // Use this for initialization
    void Start () {
        sliderSound.value = getSoundVolume();
        // The sliders are set before the listeners are added, so loading the saved values does not
        // trigger a save or apply.
        sliderMusic.value = getMusicVolume();
        sliderSound.onValueChanged.AddListener((float a) => { SliderSound(); });
        sliderMusic.onValueChanged.AddListener((float a) => { SliderMusic(); });
    }
	public void SliderSound()
    {
        volumSound = sliderSound.value;
        PlayerPrefs.SetFloat("VolumeSound", volumSound);

        if (BackgroundMusic.Instance != null)
        {
            // Applies the sound volume to each clip source in the audios array, not to the music
            // source.
            for (int i = 0; i < BackgroundMusic.Instance.audios.Length; i++)
            {
                BackgroundMusic.Instance.audios[i].volume = volumSound;
            }
        }
    }

    public void SliderMusic()
    {
        volumMusic = sliderMusic.value;
        PlayerPrefs.SetFloat("VolumeMusic", volumMusic);
        if (SoundMap.instance != null )
        {
            // The map music and the gameplay music both follow the same music slider.
            SoundMap.instance.MapMusic.volume =sliderMusic.value;
        }
        if(BackgroundMusic.Instance != null)
        {
            BackgroundMusic.Instance.audioSource.volume = sliderMusic.value;
        }

    }

    public static float getMusicVolume()
    {
        // Defaults to full volume, 1, when nothing has been saved.
        return PlayerPrefs.GetFloat("VolumeMusic", 1);
    }
    public static float getSoundVolume()
    {
        return PlayerPrefs.GetFloat("VolumeSound", 1);
    }
}
