using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Sends the game's restaurant analytics to Firebase. It may sit in the restaurant scene; when
/// none does, the first use creates one that is kept across scenes.
/// </summary>
public class FireAnalyticsRestaurant : MonoBehaviour
{
    private static FireAnalyticsRestaurant _instance;
    public static FireAnalyticsRestaurant instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FireAnalyticsRestaurant>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("FireAnalyticsRestaurant");
                    _instance = go.AddComponent<FireAnalyticsRestaurant>();
                    DontDestroyOnLoad(go);
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Logs the start of the current level: event "Restaurant&lt;r&gt;_Level&lt;l&gt;" with the
    /// restaurant and level numbers as parameters.
    /// </summary>
    public void AnalyticsLevelRestaurantProgress()
    {
        int restaurant = LevelsSet.getCurrentRestaurant();
        int level = LevelsSet.getCurrentLevelRestaurant();
        FirebaseAnalytics.LogEvent("Restaurant" + restaurant + "_Level" + level,
            new Parameter("restaurant", restaurant),
            new Parameter("level", level));
    }
}
