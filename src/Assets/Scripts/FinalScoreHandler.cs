/*
 * Writes one ranked entry into scoreCards in reverse order. Position 0 fills the last card, so
 * with 3 cards position 2 fills card 0, and position must be 0 to Count-1.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalScoreHandler : MonoBehaviour
{
    [SerializeField]
    public List<ScoreCardHandler> scoreCards;

    public void SetAScoreCard(int position, Sprite s, string name, float score)
    {
        int x = scoreCards.Count - 1;

        scoreCards[x - position].SetIcon(s);
        scoreCards[x - position].SetName(name);
        scoreCards[x - position].SetScore(score);
    }


}
