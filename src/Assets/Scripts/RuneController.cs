/*
 * Shows one rune slot: SetRune puts runeSprites[x] into the rune image, so x must index that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RuneController : MonoBehaviour
{
    public Image rune;

    [SerializeField]
    public List<Sprite> runeSprites = new List<Sprite>();

    public void SetRune(int x)
    {
        rune.sprite = runeSprites[x];
    }
}
