/*
 * Sends one weather result, or a reset, to every plant in myPlants in list order; an empty list
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrowingHandler : MonoBehaviour
{
    public List<Plant> myPlants;

    public void PopulateReactions(Weather w)
    {
        for (int i = 0; i < myPlants.Count; i++)
            myPlants[i].ReactToWeather(w);
    }

    public void ResetPlants()
    {
        for (int i = 0; i < myPlants.Count; i++)
            myPlants[i].Reset();
    }
}
