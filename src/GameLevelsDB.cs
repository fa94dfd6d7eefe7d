using System;
using UnityEngine;

/// <summary>
/// The levels of every restaurant, read once from Resources/GameLevelsDB.json into the classes of
/// LevelFileStructure.cs. restaurantDB[restaurant - 1].levelDB[level - 1] is one level.
/// </summary>
public class GameLevelsDB
{
    private const string FILE = "GameLevelsDB";

    private static GameLevelsDB _instance;
    public static GameLevelsDB instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameLevelsDB();
            }
            return _instance;
        }
    }

    public RestaurantDB[] restaurantDB;

    /// <summary>
    /// The file's root object: { "restaurantDB": [ ... ] }.
    /// </summary>
    [Serializable]
    private class LevelsFile
    {
        public RestaurantDB[] restaurantDB;
    }

    private GameLevelsDB()
    {
        restaurantDB = JsonUtility.FromJson<LevelsFile>(Resources.Load<TextAsset>(FILE).text).restaurantDB;
    }
}
