/*
 * Plays a fresh Scene through Type, using the same words the console host reads, then checks the
 * sprites, texts and screen flags the game leaves. Each test instance builds a new Scene, whose
 * constructor clears the static player loop, so earlier scenes stop running. Simulated time passes
 * only through wait words, at 64 frames a second. The helpers type whole rituals so that each
 * player enters two runes in the expected turn order.
 */
using System;
using System.Linq;
using Xunit;

// Each test plays the scene that example/ builds, as a player types; the scene is static in the stand-in, so the tests share one class and run in turn.
public class GameTests
{
    readonly Scene scene = new Scene();

    /// <summary>
    /// Whose turn each rune slot shows in round 0, before any rune is entered.
    /// </summary>
    static readonly string[] turnsPlayer1First = { "Player1", "Player2", "Player2", "Player1" };

    /// <summary>
    /// Throws if a slot has no sprite, because it reads each sprite's name.
    /// </summary>
    string[] Runes() => scene.input.inputs.Select(r => r.rune.sprite.name).ToArray();

    // A ritual of A A X X (Mudslide) in turn order: player 1 first in even rounds, player 2 first in odd ones.
    static string Ritual(int round) => round % 2 == 0 ? "W UpArrow DownArrow S" : "UpArrow W S DownArrow";

    void PlayNineRituals()
    {
        scene.Type("play");
        for (int round = 0; round < 9; round++)
            scene.Type(Ritual(round) + " wait 6");
    }

    [Fact]
    public void RunesDecideTheWeatherOnBackgroundForegroundAndIndicator()
    {
        (string runes, Weather weather)[] cases =
        {
            ("AABX", Weather.Earthquake), ("AABB", Weather.Volcano), ("AXAX", Weather.Mudslide), ("AYAY", Weather.Sandstorm),
            ("BABX", Weather.SevenSuns), ("BXBX", Weather.SteamGeyser), ("BYBY", Weather.Firenado), ("XAXB", Weather.Tsunami),
            ("XYXY", Weather.Hurricane), ("YAYB", Weather.Tornado), ("ABXY", Weather.Rainbow)
        };
        foreach ((string runes, Weather weather) in cases)
        {
            // Builds the sequence directly, without typed keys; each letter parses to the
            // ButtonInput of that name.
            scene.weather.SetCurrentWeather(new InputSequence { input = runes.Select(r => Enum.Parse<ButtonInput>(r.ToString())).ToArray() });
            Assert.Equal(weather, scene.weather.currentWeather);
            Assert.Equal(weather.ToString(), scene.weather.backgroundImage.image.sprite.name);
            Assert.Equal(weather.ToString(), scene.weather.foregroundImage.image.sprite.name);
            Assert.Equal(weather.ToString(), scene.weather.indicator.icon.sprite.name);
        }
    }

    [Fact]
    public void ScreensGoFromMenuToGameToScoresAndBack()
    {
        Assert.Equal("Main Menu", scene.ActiveScreens());
        scene.Type("play");
        Assert.Equal("Game", scene.ActiveScreens());
        scene.Type("menu");
        Assert.Equal("Main Menu", scene.ActiveScreens());
        // PlayNineRituals types play again from the menu, and afterwards both Game and Score
        // Screen are expected to be active.
        PlayNineRituals();
        Assert.Equal("Game, Score Screen", scene.ActiveScreens());
        scene.Type("restart");
        Assert.Equal("Game", scene.ActiveScreens());
    }

    [Fact]
    public void KeysAndGamepadButtonsSetTheRunesInTurn()
    {
        scene.Type("play");
        Assert.Equal(turnsPlayer1First, Runes());
        // Keys map by position, not by letter: D gives Y and key A gives B, in the turn order
        // player 1, 2, 2, 1.
        scene.Type("D LeftArrow UpArrow A");
        Assert.Equal(new[] { "Y", "B", "A", "B" }, Runes());
        // After the pause, round 1 starts with player 2; here the runes are entered with gamepad
        // button names.
        scene.Type("wait 6 Player2X Player1Y Player1B Player2A");
        Assert.Equal(new[] { "X", "Y", "B", "A" }, Runes());
        // W and A are both player 1's keys in one frame, and only one rune, W's A, is expected to
        // be taken.
        scene.Type("wait 6 W+A UpArrow");
        Assert.Equal(new[] { "A", "A", "Player2", "Player1" }, Runes());
    }

    [Fact]
    public void RitualRulesRefuseCopiesAndTheKeysOfThePlayerOutOfTurn()
    {
        // UpArrow is player 2's key while player 1 is due, so nothing is expected to change.
        scene.Type("play UpArrow");
        Assert.Equal(turnsPlayer1First, Runes());
        // The second UpArrow repeats player 2's own A and is expected to be refused.
        scene.Type("W UpArrow UpArrow");
        Assert.Equal(new[] { "A", "A", "Player2", "Player1" }, Runes());
        // DownArrow fills slot three; W would repeat player 1's own A and is expected to be
        // refused, so slot four still shows Player1.
        scene.Type("DownArrow W");
        Assert.Equal(new[] { "A", "A", "X", "Player1" }, Runes());
        // S's X is taken even though player 2 already gave X, so only a player's own copies are
        // refused.
        scene.Type("S");
        Assert.Equal(new[] { "A", "A", "X", "X" }, Runes());
    }

    [Fact]
    public void WeatherOfARitualGrowsEachPlantByItsReaction()
    {
        scene.Type("play " + Ritual(0));
        Assert.Equal(Weather.Mudslide, scene.weather.currentWeather);
        Assert.Equal("Mudslide", scene.weather.backgroundImage.image.sprite.name);
        Assert.Equal("Mudslide", scene.weather.indicator.icon.sprite.name);
        scene.Type("wait 2");
        float[] change = { 1f, -0.5f, 0f };
        for (int i = 0; i < change.Length; i++)
        {
            Assert.Equal(1f + change[i], scene.grower.myPlants[i].currentGrowth);
            // Scale is expected at 1 + 0.2 × change: 1.2 for Fern, 0.9 for Cactus and 1 for Lily,
            // to four places.
            Assert.Equal(1f + 0.2f * change[i], scene.grower.myPlants[i].myController.myPlant.rectTransform.localScale.x, 4);
        }
    }

    [Fact]
    public void SeasonCounterShowsBetweenRitualsAndTheNextBeginsWithTheOtherPlayer()
    {
        scene.Type("play " + Ritual(0) + " wait 3");
        Assert.True(scene.main.seasonCounter.gameObject.activeInHierarchy);
        Assert.Equal("Season 1", scene.main.seasonCounter.text);
        scene.Type("wait 3");
        Assert.False(scene.main.seasonCounter.gameObject.activeInHierarchy);
        // Round 1 begins with player 2, so the turn order flips.
        Assert.Equal(new[] { "Player2", "Player1", "Player1", "Player2" }, Runes());
        for (int round = 1; round < 8; round++)
            scene.Type(Ritual(round) + " wait 6");
        scene.Type(Ritual(8) + " wait 3");
        Assert.Equal("Final Season", scene.main.seasonCounter.text);
    }

    [Fact]
    public void FinalScoresRankThePlantsByGrowthHighestFirst()
    {
        PlayNineRituals();
        Assert.Equal(new[] { "Fern", "Lily", "Cactus" }, scene.scores.scoreCards.Select(c => c.plantName.text));
        // After nine Mudslides, Fern is at 1 + 9 × 1 = 10, Cactus at 1 + 9 × -0.5 = -3.5 and Lily
        // unchanged at 1, ranked highest first.
        Assert.Equal(new[] { 10f, 1f, -3.5f }.Select(f => f.ToString()), scene.scores.scoreCards.Select(c => c.plantScore.text));
        Assert.Equal(new[] { "Fern", "Lily", "Cactus" }, scene.scores.scoreCards.Select(c => c.icon.sprite.name));
    }

    [Fact]
    public void RestartBringsBackTheFirstSeason()
    {
        PlayNineRituals();
        scene.Type("restart wait 2");
        Assert.All(scene.grower.myPlants, p => Assert.Equal(1f, p.currentGrowth));
        Assert.All(scene.grower.myPlants, p => Assert.Equal(1f, p.myController.myPlant.rectTransform.localScale.x, 4));
        Assert.Equal("Base", scene.weather.backgroundImage.image.sprite.name);
        Assert.Equal("Base", scene.weather.foregroundImage.image.sprite.name);
        // Restart is expected to bring the round back to 0, with player 1 first again.
        Assert.Equal(0, scene.main.round);
        Assert.Equal(turnsPlayer1First, Runes());
    }
}
