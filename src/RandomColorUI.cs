/*
 * Cycles an Image's colour through random picks from colorList. One 0.5 s tween runs at start,
 * then a new pick follows after each 0.8 s of accumulated frame time, without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RandomColorUI : MonoBehaviour
{
    public Image image;
    public List<Color> colorList ;
    float time = 0;

    void Start()
    {
        // Falls back to the Image on the same object when none is assigned.
        if(image == null)
        {
            image = GetComponent<Image>();
        }

        StartCoroutine(ColorAnim());
    }

    IEnumerator ColorAnim()
    {
        time = 0;
        image.DOColor(colorList[Random.Range(0, colorList.Count)], 0.5f);
        while (true)
        {
            // Time is summed from deltaTime, so while timeScale is 0 no new colour is picked.
            time += Time.deltaTime;
            if(time >= 0.8f)
            {
                image.DOColor(colorList[Random.Range(0, colorList.Count)], 0.5f);
                time = 0;
            }
            yield return null;

        }
    }

}
