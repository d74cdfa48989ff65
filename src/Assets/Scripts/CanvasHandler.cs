/*
 * Switches the UI among the menu, game and score panels. Start shows only the menu, and each
 * method acts only if its source panel is active in the hierarchy, so a call made from the wrong
 * screen does nothing.
 */
using UnityEngine;

public class CanvasHandler : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject gameScene;
    public GameObject scoreScreen;

    // Start is called before the first frame update
    private void Start()
    {
        mainMenu.SetActive(true);
        gameScene.SetActive(false);
        scoreScreen.SetActive(false);
    }

    public void ChangeFromMainToGame()
    {
        if(mainMenu.activeInHierarchy)
        {
            mainMenu.SetActive(false);
            gameScene.SetActive(true);
            scoreScreen.SetActive(false);
        }
    }

    public void ChangeFromGameToMain()
    {
        if(gameScene.activeInHierarchy)
        {
            gameScene.SetActive(false);
            mainMenu.SetActive(true);
            scoreScreen.SetActive(false);
        }
    }

    public void AddScoreCard()
    {
        // The score screen opens over the game scene, which stays active underneath.
        if(gameScene.activeInHierarchy)
        {
            scoreScreen.SetActive(true);
        }
    }

    public void HideScoreCard()
    {
        if(scoreScreen.activeInHierarchy)
        {
            scoreScreen.SetActive(false);
        }
    }
}
