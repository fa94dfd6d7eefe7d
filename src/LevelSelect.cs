/*
 * A level button on the map reads its level number from the first run of digits in its own
 * GameObject name, builds the save keys for that level and the one before it, and shows earned
 * stars or a lock to match; tapping loads the current restaurant's scene only while unlocked.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class LevelSelect : MonoBehaviour {

	private string currentLevel;
	private string previousLevel;

	// Use this for initialization
	void Start () 
	{
		// A name such as "Level3" yields 3; a name with no digits makes Int32.Parse throw.
		int levelCount = Int32.Parse(Regex.Match (gameObject.name , @"\d+").Value);
		currentLevel = "Restaurant"+LevelsSet.getCurrentRestaurant()+"_level_"+levelCount;
		previousLevel = "Restaurant" + LevelsSet.getCurrentRestaurant() + "_level_" + (levelCount - 1);

		showLevelStats ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void startLevel()
	{
		// An active levelLocker child, switched on by showLevelStats, is what blocks starting.
		if(!gameObject.transform.Find("levelLocker").gameObject.activeInHierarchy)
		{
			int sceneNumber = Int32.Parse(Regex.Match (gameObject.name , @"\d+").Value);
			LevelsSet.SetCurrentRestaurantLevel(sceneNumber);
			StartCoroutine(GlobalFunctions.instance.LoadNewScene("Restaurant"+LevelsSet.getCurrentRestaurant()));
		}
	}

	private void showLevelStats()
	{
		if(PlayerPrefs.HasKey(currentLevel))
		{
			int[] levelAttempt  = PlayerPrefsX.GetIntArray(currentLevel);

			// Index 1 of the saved array is read as the star count, lighting children star1 up to
			// starN; a count of 2 lights star1 and star2.
			for(int i =1; i <= levelAttempt[1]; i++)
			{
				gameObject.transform.Find ("stars/star" + i.ToString()).gameObject.SetActive(true);
			}
		}else
		{
			// Level 1 is never locked; any other level locks only when neither it nor the level
			// before it has a saved entry.
			if(currentLevel != "Restaurant"+LevelsSet.getCurrentRestaurant()+"_level_1")
			{
				if(!PlayerPrefs.HasKey(previousLevel))
				{
					gameObject.transform.Find ("levelLocker").gameObject.SetActive(true);
					gameObject.transform.Find ("leveltext").gameObject.SetActive(false);
				}
			}

		}
	}

}
