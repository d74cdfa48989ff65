/*
 * Turns a finished InputSequence into one Weather value and shows it. SetCurrentWeather counts
 * each button, DetermineWeather picks a weather from those counts, and SetWeatherDisplay sends its
 * number to both weather images and the indicator. SetBaseWeather shows image 0, the same number
 * that GetWeatherNumber gives None.
 */
using UnityEngine;

public class WeatherHandler : MonoBehaviour
{
    public WeatherDisplayHandler backgroundImage;
    public WeatherDisplayHandler foregroundImage;
    public WeatherIndicatorHandler indicator;

    public Weather currentWeather;

    #region Types

    /// <summary>
    /// Counts of each button in the current sequence. They are fields, so ResetTypes must run
    /// before each count or the counts would add up across rounds.
    /// </summary>
    int typeA;
    int typeB;
    int typeX;
    int typeY;

    void ResetTypes()
    {
        typeA = 0;
        typeB = 0;
        typeX = 0;
        typeY = 0;
    }

    #endregion

    #region Connect input data to the weather images

    public void SetBaseWeather()
    {
        backgroundImage.SetImage(0);
        foregroundImage.SetImage(0);
    }

    public void SetCurrentWeather(InputSequence seq)
    {
        ResetTypes(); // Set Type Counter back to 0 

        // Other is not counted, so an unfilled slot adds to no type.
        for (int i = 0; i < seq.input.Length; i++)
        {
            if (seq.input[i] == ButtonInput.A)
            {
                typeA++;
            }
            else if (seq.input[i] == ButtonInput.B)
            {
                typeB++;
            }
            else if (seq.input[i] == ButtonInput.X)
            {
                typeX++;
            }
            else if (seq.input[i] == ButtonInput.Y)
            {
                typeY++;
            }
        }

        currentWeather = DetermineWeather();
        SetWeatherDisplay();
    }

    void SetWeatherDisplay()
    {
        backgroundImage.SetImage(GetWeatherNumber(currentWeather));
        foregroundImage.SetImage(GetWeatherNumber(currentWeather));
        indicator.SetIcon(GetWeatherNumber(currentWeather));
    }

    /// <summary>
    /// Gives numbers 1 to 11 for the eleven weathers that DetermineWeather produces; anything else,
    /// including None, gives 0.
    /// </summary>
    int GetWeatherNumber(Weather w)
    {
        int x = 0;

        if (w.Equals(Weather.Earthquake))
            x = 1;

        else if (w.Equals(Weather.Volcano))
            x = 2;

        else if (w.Equals(Weather.Mudslide))
            x = 3;

        else if (w.Equals(Weather.Sandstorm))
            x = 4;

        else if (w.Equals(Weather.SevenSuns))
            x = 5;

        else if (w.Equals(Weather.SteamGeyser))
            x = 6;

        else if (w.Equals(Weather.Firenado))
            x = 7;

        else if (w.Equals(Weather.Tsunami))
            x = 8;

        else if (w.Equals(Weather.Hurricane))
            x = 9;

        else if (w.Equals(Weather.Tornado))
            x = 10;

        else if (w.Equals(Weather.Rainbow))
            x = 11;
        else
            x = 0;

        return x;
    }

    #endregion

    /// <summary>
    /// A count above 1 means at least two of the four slots. The checks run in order: a pair of
    /// types gives their combined weather, and one dominant type gives its own. A,A,A,Y gives
    /// Earthquake; A,A,B,B gives Volcano, because the Earthquake test fails on typeB; Y,Y,X,X gives
    /// Hurricane. A,B,X,Y has no count above 1 and falls to Rainbow, so None is never returned.
    /// </summary>
    Weather DetermineWeather()
    {
        Weather w = Weather.None;

        if (typeA > 1 && typeB < 2 && typeX < 2 && typeY < 2)
            w = Weather.Earthquake;
        else if (typeA > 1 && typeB > 1)
            w = Weather.Volcano;
        else if (typeA > 1 && typeX > 1)
            w = Weather.Mudslide;
        else if (typeA > 1 && typeY > 1)
            w = Weather.Sandstorm;

        else if (typeB > 1 && typeA < 2 && typeX < 2 && typeY < 2)
            w = Weather.SevenSuns;
        else if (typeB > 1 && typeX > 1)
            w = Weather.SteamGeyser;
        else if (typeB > 1 && typeY > 1)
            w = Weather.Firenado;

        else if (typeX > 1 && typeA < 2 && typeB < 2 && typeY < 2)
            w = Weather.Tsunami;
        else if (typeX > 1 && typeY > 1)
            w = Weather.Hurricane;

        else if (typeY > 1 && typeA < 2 && typeB < 2 && typeX < 2)
            w = Weather.Tornado;

        else
            w = Weather.Rainbow;

        return w;
    }
}
