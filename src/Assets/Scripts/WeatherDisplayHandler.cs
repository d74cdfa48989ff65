/*
 * Shows one weather layer: SetImage puts weatherImages[x] into the image, so x must index that
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeatherDisplayHandler : MonoBehaviour
{
    public Image image;

    [SerializeField]
    public List<Sprite> weatherImages = new List<Sprite>();

    public void SetImage(int x)
    {
        image.sprite = weatherImages[x];
    }
}
