/*
 * Writes one plant's icon, name and score into a score card's UI elements; the score uses float's
 * default text form.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCardHandler : MonoBehaviour
{
    public Image icon;
    public Text plantName;
    public Text plantScore;

    public void SetIcon(Sprite s)
    {
        icon.sprite = s;
    }

    public void SetName(string s)
    {
        plantName.text = s;
    }

    public void SetScore(float s)
    {
        plantScore.text = s.ToString();
    }
}
