/*
 * Animates a UI image's scale over two seconds as growth changes. Each growth unit adds 0.2 to
 * every axis, so ChangeGrowth(2) from scale 1 targets 1.4. myScale holds the target rather than
 * the displayed scale, and it is updated as soon as the animation starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlantGrowthController : MonoBehaviour
{
    public Image myPlant;
    private Vector3 myScale = new Vector3(1f, 1f, 1f);

    public void ChangeGrowth(float f)
    {
        Vector3 end = myScale + new Vector3(.2f, .2f, .2f) * f;

        StartCoroutine(GrowPlant(myScale, end, 2.0f));

        myScale = myScale + new Vector3(.2f, .2f, .2f) * f;
    }

    public void ResetGrowth()
    {
        Vector3 end = new Vector3(1f, 1f, 1f);

        StartCoroutine(GrowPlant(myScale, end, 2.0f));

        myScale = end;
    }


    IEnumerator GrowPlant(Vector3 start, Vector3 end, float time)
    {
        float t = 0.0f;

        do
        {
            myPlant.rectTransform.localScale = Vector3.Lerp(start, end, t / time);
            yield return null;
            t += Time.deltaTime;
        } while (t < time);

        myPlant.rectTransform.localScale = end;
    }
}
