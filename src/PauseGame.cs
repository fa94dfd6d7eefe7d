/*
 * Controls the pause panel: enabling it scales the panel in and pauses the background music, and
 * its buttons resume play, go to the map or reload the current scene. Each route resets
 * Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour
{
    private void OnEnable()
    {
        // setUseEstimatedTime lets this tween advance independently of Time.timeScale.
        LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        BackgroundMusic.Instance.PauseMusic();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ContinueGame()
    {
        
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1;
        // UnPause resumes the track from where PauseMusic stopped it.
        BackgroundMusic.Instance.audioSource.UnPause();
        
        SoundManager.instance.SoundButtonClick();

        // The panel is deactivated rather than destroyed, so enabling it again replays OnEnable.
        gameObject.SetActive(false);
    }
    public void goToMap()
    {
        SoundManager.instance.SoundButtonClick();

        

        StartCoroutine(GlobalFunctions.instance.LoadNewScene("Map"));
        Time.timeScale = 1;

    }
    public void replayLevel()
    {
        
        SoundManager.instance.SoundButtonClick();
        Scene scene = SceneManager.GetActiveScene();

        // Reloads the active scene by its own name to restart the level.
        StartCoroutine(GlobalFunctions.instance.LoadNewScene(scene.name));
        Time.timeScale = 1;
       
    }
}
