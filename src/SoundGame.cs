/*
 * Loads the gameplay music from Resources, starts it at the stored music volume and publishes the
 * component through the static instance. After that, each frame it pauses or resumes the track to
 * follow the global pause state.
 */
using UnityEngine;

public class SoundGame : MonoBehaviour
{
    public static SoundGame instance;
    public AudioSource MapMusic;
    private void Start()
    {
        instance = this;
        MapMusic.clip = Resources.Load<AudioClip>("Sound/gameplay_music_1");
        MapMusic.Play();
        MapMusic.volume = SettingSoundMusic.getMusicVolume();
    }
    private void Update()
    {
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            MapMusic.Pause();
        }
        else
        {
            MapMusic.UnPause();
        }
    }
}
