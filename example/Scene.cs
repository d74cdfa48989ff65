// The Unity player's part: builds the game's scene in code, as the editor's scene would hold it,
// runs frames, feeds typed words and prints the screen as text. Sprites are blank placeholders named after what they show.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Public fields let the host and the tests reach each handler directly.
/// </summary>
public class Scene
{
    public CanvasHandler canvas;
    public MainSystem main;
    public InputHandler input;
    public WeatherHandler weather;
    public GrowingHandler grower;
    public FinalScoreHandler scores;

    /// <summary>
    /// These names are also the sprite names, which the tests compare with Weather.ToString(); the
    /// indicator list uses them as they stand, while Display puts Base first, so each weather sits
    /// one index higher there.
    /// </summary>
    static readonly string[] weatherNames = { "Earthquake", "Volcano", "Mudslide", "Sandstorm", "SevenSuns", "SteamGeyser", "Firenado", "Tsunami", "Hurricane", "Tornado", "Rainbow" };

    public Scene()
    {
        // The player loop's lists are static, so without this every earlier Scene's behaviours,
        // such as a previous test's, would still get Update and coroutine steps.
        PlayerLoop.Clear();

        canvas = Add<CanvasHandler>("Canvas");
        canvas.mainMenu = new GameObject("Main Menu");
        canvas.gameScene = new GameObject("Game");
        canvas.scoreScreen = new GameObject("Score Screen");

        input = Add<InputHandler>("Input");
        input.inputs = new RuneController[4];
        for (int i = 0; i < input.inputs.Length; i++)
        {
            input.inputs[i] = Add<RuneController>("Rune " + (i + 1));
            input.inputs[i].rune = Add<Image>("Rune Image");
            // SetRune's number picks from this order: 0 Player1, 1 Player2, 2 Y, 3 A, 4 B, 5 X, 6
            // Blank.
            input.inputs[i].runeSprites = Sprites("Player1", "Player2", "Y", "A", "B", "X", "Blank");
        }

        weather = Add<WeatherHandler>("Weather");
        weather.backgroundImage = Display("Background");
        weather.foregroundImage = Display("Foreground");
        weather.indicator = Add<WeatherIndicatorHandler>("Indicator");
        weather.indicator.icon = Add<Image>("Indicator Icon");
        weather.indicator.weatherIcons = Sprites(weatherNames);

        grower = Add<GrowingHandler>("Grower");
        // Each reaction pairs with the value at its index: a Mudslide gives Fern 1 and Cactus
        // -0.5, and the tests expect Lily, which lists no Mudslide, to stay at 1.
        grower.myPlants = new List<Plant>
        {
            AddPlant("Fern", new[] { Weather.Mudslide, Weather.Tsunami, Weather.SevenSuns }, new[] { 1f, 2f, -1f }),
            AddPlant("Cactus", new[] { Weather.Mudslide, Weather.SevenSuns, Weather.Sandstorm }, new[] { -0.5f, 2f, 1f }),
            AddPlant("Lily", new[] { Weather.Rainbow, Weather.Hurricane, Weather.Earthquake }, new[] { 1.5f, 0.5f, -1f })
        };

        scores = Add<FinalScoreHandler>("Final Scores");
        scores.scoreCards = new List<ScoreCardHandler>();
        foreach (Plant plant in grower.myPlants)
        {
            ScoreCardHandler card = Add<ScoreCardHandler>("Score Card");
            card.icon = Add<Image>("Icon");
            card.plantName = Add<Text>("Name");
            card.plantScore = Add<Text>("Score");
            scores.scoreCards.Add(card);
        }

        main = Add<MainSystem>("Main");
        main.input = input;
        main.weather = weather;
        main.grower = grower;
        main.scoreHandler = scores;
        main.canvas = canvas;
        main.seasonCounter = Add<Text>("Season Counter");
        // Starts hidden; Screen prints the counter only while it is active.
        main.seasonCounter.gameObject.SetActive(false);
        input.main = main;

        // AddComponent only queued the behaviours, so this frame runs every Awake and then every
        // Start before the first Screen or Type.
        PlayerLoop.Run(1);
    }

    static T Add<T>(string name) where T : MonoBehaviour, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static List<Sprite> Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToList();
    }

    static WeatherDisplayHandler Display(string name)
    {
        WeatherDisplayHandler display = Add<WeatherDisplayHandler>(name);
        display.image = Add<Image>(name + " Image");
        display.weatherImages = Sprites(new[] { "Base" }.Concat(weatherNames).ToArray());
        return display;
    }

    static Plant AddPlant(string name, Weather[] reactions, float[] values)
    {
        GameObject g = new GameObject(name);
        Plant plant = g.AddComponent<Plant>();
        // Plant, its PlantGrowthController and this Image share one GameObject, so GetComponent
        // from any of them finds the others; Screen reads the scale through
        // p.myController.myPlant.
        g.AddComponent<PlantGrowthController>().myPlant = g.AddComponent<Image>();
        plant.myName = name;
        plant.myIcon = new Sprite { name = name };
        plant.currentGrowth = 1f;
        plant.myWeatherReactions = reactions.ToList();
        plant.myReactionValues = values.ToList();
        return plant;
    }

    // Takes a line's words in order; returns a line for each word that is not understood.
    public string Type(string line)
    {
        StringBuilder unknown = new StringBuilder();
        // A null separator splits on any whitespace and empty entries are dropped, so a blank line
        // gives no words and an empty result.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            if (word.Equals("play", StringComparison.OrdinalIgnoreCase))
            {
                canvas.ChangeFromMainToGame();
                main.StartGame();
            }
            else if (word.Equals("restart", StringComparison.OrdinalIgnoreCase))
                main.RestartGame();
            else if (word.Equals("menu", StringComparison.OrdinalIgnoreCase))
                canvas.ChangeFromGameToMain();
            else if (word.Equals("wait", StringComparison.OrdinalIgnoreCase) && i + 1 < words.Length && float.TryParse(words[i + 1], out float seconds))
            {
                // Seconds become frames at 64 a second: wait 6 gives round(6 / (1/64)) = 384
                // frames, wait 0.01 gives 0.64, rounded to 1, and a negative count runs no frame.
                PlayerLoop.Run((int)Math.Round(seconds / Time.deltaTime));
                // Skips the number so it is not read as a key.
                i++;
            }
            else if (word.Split('+').All(key => Enum.GetNames<KeyCode>().Contains(key, StringComparer.OrdinalIgnoreCase) || Regex.IsMatch(key, "^player[12][abxy]$", RegexOptions.IgnoreCase)))
            {
                foreach (string key in word.Split('+'))
                    Input.Press(key);
                // Keys count only in the first frame, because Release clears them at its end; the
                // second frame gives a coroutine started during that Update its next step, since
                // each frame lists its routines before Update runs.
                PlayerLoop.Run(2);
            }
            else
                unknown.AppendLine("unknown: " + word);
        }
        return unknown.ToString();
    }

    public string ActiveScreens()
    {
        // Screens are listed in a fixed order (menu, game, scores), so two active screens read as
        // Game, Score Screen, and none gives an empty string.
        return string.Join(", ", new[] { canvas.mainMenu, canvas.gameScene, canvas.scoreScreen }.Where(s => s.activeInHierarchy).Select(s => s.name));
    }

    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("screens: " + ActiveScreens());
        s.AppendLine("runes: " + string.Join(" ", input.inputs.Select(r => Shown(r.rune))));
        s.AppendLine("weather: background " + Shown(weather.backgroundImage.image) + ", foreground " + Shown(weather.foregroundImage.image) + ", indicator " + Shown(weather.indicator.icon));
        if (main.seasonCounter.gameObject.activeInHierarchy)
            s.AppendLine("season counter: " + main.seasonCounter.text);
        foreach (Plant p in grower.myPlants)
            s.AppendLine("plant " + p.myName + ": growth " + p.currentGrowth + ", scale " + p.myController.myPlant.rectTransform.localScale.x);
        if (canvas.scoreScreen.activeInHierarchy)
            foreach (ScoreCardHandler card in scores.scoreCards)
                s.AppendLine("score card: " + card.plantName.text + " " + card.plantScore.text + " " + Shown(card.icon));
        return s.ToString();
    }

    static string Shown(Image image)
    {
        // A slot with no sprite prints none instead of throwing.
        return image.sprite == null ? "none" : image.sprite.name;
    }
}
