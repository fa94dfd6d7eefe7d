/*
 * Loads the menu music from Resources, sets it to the stored music volume before playing, and
 * publishes the component through the static instance.
 */
using UnityEngine;

public class SoundMap : MonoBehaviour
{
    public static SoundMap instance;
    public AudioSource MapMusic;

    private void Start()
    {
        instance = this;
        MapMusic.clip = Resources.Load<AudioClip>("Sound/menu_music");
        MapMusic.volume = SettingSoundMusic.getMusicVolume();
        MapMusic.Play();
    }
    private void Update()
    {
       
    }
}
