/*
 * Holds the inspector-built recipe tree (restaurants, dishes, levels, item stages) and applies
 * taps to it. updateDish runs when an ingredient or cooked item is tapped. It finds the current
 * restaurant by a name built from GameSetting.currentRestaurant, then the dish by the plate's
 * foodID, then the level whose number equals the length of the plate's combo history. It then
 * looks for a stage whose comboName is the tapped object's name alone, or that name joined with
 * the last history entry. On a match it appends to the history and copies the level and stage onto
 * the plate's TappableDish, Image and Animator, while updateSingleDish sets a plate straight to
 * the stage named by its foodID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class FoodStages : MonoBehaviour
{
    /// <summary>
    /// Filled in the inspector; only the entry whose RestaurantName is "Restaurant" plus
    /// GameSetting.currentRestaurant is searched.
    /// </summary>
    public Restaurant[] Restaurants;
    /// <summary>
    /// Set in OnEnable, so callers reach whichever instance was enabled last.
    /// </summary>
    public static FoodStages instance;
    // Use this for initialization
    void OnEnable()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Returns true when the tapped object moved the plate up one level. Returns false when no
    /// restaurant, dish, level or stage matched, or the item is already in the history. The history
    /// list belongs to the plate and is changed in place.
    /// </summary>
    public bool updateDish(GameObject dishObject, GameObject HoveredDish)
    {

        List<string> lastLevelComboName = HoveredDish.transform.GetComponent<TappableDish>().lastLevelComboName;
        string dishDraggableName = HoveredDish.transform.GetComponent<TappableDish>().foodID;
        string burnerDotName = dishObject.name;
        bool removeLastItem = false, itemIsUpdated = false;
        int updateCounter = 0;
        // Seeds an empty history with one entry so Count starts at 1, level 1 is the first
        // candidate, and ElementAt(Count - 1) always has an element.
        if (lastLevelComboName.Count == 0)
            lastLevelComboName.Add(string.Empty);

        foreach (Restaurant currRes in Restaurants)
        {
            if (currRes.RestaurantName == "Restaurant" + GameSetting.currentRestaurant)
            {
                foreach (Dish dish in currRes.dish)
                {
                    if (dishDraggableName == dish.DishName)
                    {
                        foreach (Levels levels in dish.LevelsNumber)
                        {
                            // Only the level numbered the same as the history length is a
                            // candidate: with history [seed, A], Count is 2, so only level 2 is
                            // tried.
                            if (levels.levelNumber != lastLevelComboName.Count)
                            {
                                continue;
                            }
                            else
                            if (levels.levelNumber == HoveredDish.transform.GetComponent<TappableDish>().levelNumber)
                            {
                                continue;
                            }
                            else
                            if (HoveredDish.transform.GetComponent<TappableDish>().levelNumber - levels.levelNumber <= -2)
                            {
                                continue;
                            }
                            else
                            if (removeLastItem || updateCounter == 0)
                            {

                                foreach (ItemStage itemStages in levels.FoodStages)
                                {
                                    // A stage matches on the tapped name alone, or on that name
                                    // followed by the last history entry; tapping B after A
                                    // matches a stage named BA.
                                    if (itemStages.comboName == burnerDotName || itemStages.comboName == burnerDotName + lastLevelComboName.ElementAt(lastLevelComboName.Count - 1))
                                    {
                                        // If any history entry equals the tapped name, or the last
                                        // entry already contains it, the item is treated as
                                        // already added and is not applied. The flag stays set for
                                        // the remaining stages.
                                        foreach (string comboName in lastLevelComboName)
                                        {
                                            if (burnerDotName == comboName || lastLevelComboName.ElementAt(lastLevelComboName.Count - 1).Contains(burnerDotName))
                                            {
                                                Debug.Log("Already Added");
                                                itemIsUpdated = true;
                                            }
                                        }

                                        if (itemStages.comboName == burnerDotName + lastLevelComboName.ElementAt(lastLevelComboName.Count - 1) && !itemIsUpdated)
                                        {
                                            // Stores the joined name so the next tap is matched
                                            // against it as the last history entry.
                                            burnerDotName += lastLevelComboName.ElementAt(lastLevelComboName.Count - 1);
                                        }
                                        if (!itemIsUpdated)
                                        {
                                            // The new entry raises Count, so the next tap is
                                            // checked against the following level.
                                            lastLevelComboName.Add(burnerDotName);
                                            HoveredDish.transform.GetComponent<TappableDish>().levelComplete = true;
                                            HoveredDish.transform.GetComponent<TappableDish>().levelNumber = levels.levelNumber;
                                            HoveredDish.transform.GetComponent<TappableDish>().levelCoins = levels.levelCoins;
                                            HoveredDish.transform.GetComponent<Image>().sprite = itemStages.stageImage;
                                            HoveredDish.transform.GetComponent<TappableDish>().dish = dish;
                                            HoveredDish.transform.GetComponent<TappableDish>().foodStage = itemStages;

                                            if (HoveredDish != null && HoveredDish.transform.GetComponent<Animator>() != null)
                                            {
                                                HoveredDish.transform.GetComponent<Animator>().Play(string.Empty);
                                                HoveredDish.transform.GetComponent<Animator>().Play("WobbleEffect");
                                            }

                                            return true;
                                        }
                                    }
                                }

                            }
                            removeLastItem = true;
                            updateCounter++;

                        }
                    }
                    else
                        continue;
                }
                // Only the first restaurant whose name matches is searched.
                break;
            }
            else
                continue;

        }
        return false;

    }

    /// <summary>
    /// Sets the plate to every stage whose comboName equals its foodID, walking all levels without
    /// stopping, so the last match in level order is what remains. Unlike updateDish, this leaves
    /// the combo history untouched.
    /// </summary>
    public void updateSingleDish(GameObject dishObject)
    {

        string dishDraggableName = dishObject.transform.GetComponent<TappableDish>().foodID;

        foreach (Restaurant currRes in Restaurants)
        {
            if (currRes.RestaurantName == "Restaurant" + GameSetting.currentRestaurant)
            {
                foreach (Dish dish in currRes.dish)
                {
                    if (dishDraggableName == dish.DishName)
                    {
                        foreach (Levels levels in dish.LevelsNumber)
                        {
                            foreach (ItemStage itemStages in levels.FoodStages)
                            {
                                if (itemStages.comboName == dishDraggableName)
                                {
                                    dishObject.transform.GetComponent<TappableDish>().levelComplete = true;
                                    dishObject.transform.GetComponent<TappableDish>().levelNumber = levels.levelNumber;
                                    dishObject.transform.GetComponent<TappableDish>().levelCoins = levels.levelCoins;
                                    // The Drink test reads the dish already on the component,
                                    // before it is replaced a few steps below.
                                    if (dishObject.transform.GetComponent<TappableDish>().dish.foodType.ToString() != "Drink") //for drinks wag baguhin ang sprite
                                    {
                                        dishObject.transform.GetComponent<Image>().sprite = itemStages.stageImage;
                                    }
                                    dishObject.transform.GetComponent<TappableDish>().dish = dish;
                                    dishObject.transform.GetComponent<TappableDish>().foodStage = itemStages;


                                }
                            }

                        }
                    }
                }

            }

        }
    }
}
/// <summary>
/// Serializable so the nested recipe data can be edited in the inspector on FoodStages.
/// </summary>
[System.Serializable]
public class Restaurant
{
    public string RestaurantName;
    public Dish[] dish;
}

[System.Serializable]
public class Dish
{
    public enum FoodType
    {
        Food,
        Drink,
        CompletedFood,
        CookieType
    }
    public string DishName;
    public FoodType foodType;
    /// <summary>
    /// updateDish picks the entry whose levelNumber equals the plate's history length.
    /// </summary>
    public Levels[] LevelsNumber;

}

[System.Serializable]
public class Levels
{

    public int levelNumber;
    public bool levelComplete;
    public int levelCoins;
    public ItemStage[] FoodStages;

}

[System.Serializable]
public class ItemStage
{
    /// <summary>
    /// Compared with a tapped object's name, that name plus the previous combo entry, or a plate's
    /// foodID.
    /// </summary>
    public string comboName;
    public Sprite stageImage;
    public bool stageCompleted;


}
