/*
 * Shows weatherIcons[x - 1], so x must be at least 1, and numbers up to 11 need eleven sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeatherIndicatorHandler : MonoBehaviour
{
    public Image icon;

    [SerializeField]
    public List<Sprite> weatherIcons = new List<Sprite>();

    public void SetIcon(int x)
    {
        icon.sprite = weatherIcons[x - 1];
    }
}
