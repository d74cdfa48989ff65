/*
 * Holds one plant's growth score and applies weather to it. Awake pairs myWeatherReactions with
 * myReactionValues by index into a lookup. ReactToWeather adds the matching value to currentGrowth
 * and animates it through PlantGrowthController, and Reset sets growth back to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plant : MonoBehaviour
{
    public string myName;
    public Sprite myIcon;
    public float currentGrowth;

    public PlantGrowthController myController;

    [SerializeField]
    public List<Weather> myWeatherReactions;

    [SerializeField]
    public List<float> myReactionValues;

    public Dictionary<Weather, float> reactionDictionary = new Dictionary<Weather, float>();

    private void Awake()
    {
        myController = GetComponent<PlantGrowthController>();

        // myReactionValues needs at least as many entries as myWeatherReactions, and a weather
        // listed twice makes Dictionary.Add throw.
        for (int i = 0; i < myWeatherReactions.Count; i++)
            reactionDictionary.Add(myWeatherReactions[i], myReactionValues[i]);
    }

    public void ReactToWeather(Weather w)
    {
        //if this plant has a reaction to the current weather
        if (reactionDictionary.ContainsKey(w))
        {
            float x = reactionDictionary[w]; //get growth amount
            currentGrowth += x;
            myController.ChangeGrowth(x); //change plant
        }
    }

    public void Reset()
    {
        currentGrowth = 1f;
        myController.ResetGrowth();
    }

}

[System.Serializable]
public enum Weather
{
    SevenSuns,
    Tornado,
    Tsunami,
    Earthquake,
    SteamGeyser,
    Firenado,
    Volcano,
    Hurricane,
    Mudslide,
    Sandstorm,
    Rainbow,
    None
}
