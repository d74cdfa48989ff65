/*
 * Runs the round loop. Each round starts the input phase, and when InputHandler reports a full
 * sequence, PickPhaseEnded turns it into weather, lets every plant react, waits, shows the season
 * label and begins the next round. Rounds run from 0 to maxRound inclusive, which is nine rounds
 * with the default of 8. After the last round the plants are ranked onto the score cards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainSystem : MonoBehaviour
{
    public InputHandler input;
    public WeatherHandler weather;
    public GrowingHandler grower;
    public FinalScoreHandler scoreHandler;
    public CanvasHandler canvas;

    public Text seasonCounter;

    public int round;
    public int maxRound = 8;

    /// <summary>
    /// Unlike StartGame, this zeroes round and resets plant growth before the first phase.
    /// </summary>
    public void RestartGame()
    {
        round = 0;
        weather.SetBaseWeather();
        seasonCounter.gameObject.SetActive(false);
        grower.ResetPlants();
        canvas.HideScoreCard();
        input.DetermineFirstPlayerForRound(round);
        input.BeginRitualPhase();
    }

    public void StartGame()
    {
        canvas.HideScoreCard();
        weather.SetBaseWeather();
        seasonCounter.gameObject.SetActive(false);
        input.DetermineFirstPlayerForRound(round);
        input.BeginRitualPhase();
    }

    public void PickPhaseEnded(InputSequence inputSeq)
    {
        weather.SetCurrentWeather(inputSeq);
        grower.PopulateReactions(weather.currentWeather);
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        // The season label appears three seconds after the pick and stays for three more seconds
        // before the next round begins.
        yield return new WaitForSeconds(3.0f);
        DisplaySeasonCounter(true, round);
        yield return new WaitForSeconds(3.0f);
        DisplaySeasonCounter(false, round);
        BeginNewRound();
    }

    void DisplaySeasonCounter(bool b, int x)
    {
        string s = string.Empty;
        
        if (b)
        {
            seasonCounter.gameObject.SetActive(true);
            // x is the round just played: round 0 shows "Season 1" and round maxRound shows "Final
            // Season".
            if (x != maxRound)
                s = "Season " + (x + 1);
            else
                s = "Final Season";

            seasonCounter.text = s;
        }
        else
            seasonCounter.gameObject.SetActive(false);
    }

    private void BeginNewRound()
    {
        if (round != maxRound)
        {
            round++;
            input.DetermineFirstPlayerForRound(round);
            input.BeginRitualPhase();
        }
        else
        {
            canvas.AddScoreCard();
            PopulateScoreCards();
        }
    }

    void PopulateScoreCards()
    {
        List<Plant> plants = grower.myPlants;
        // Sorts grower's own list in place, lowest growth first. SetAScoreCard reverses positions,
        // so the highest grower lands on the first card.
        plants.Sort(SortByScore);

        for (int i = 0; i < plants.Count; i++)
        {
            scoreHandler.SetAScoreCard(i, plants[i].myIcon, plants[i].myName, plants[i].currentGrowth);
        }
    }

    static int SortByScore(Plant p1, Plant p2)
    {
        return p1.currentGrowth.CompareTo(p2.currentGrowth);
    }

}
