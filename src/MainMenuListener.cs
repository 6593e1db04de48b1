/*
 * Drives the main menu's per-level star bars from the saved star counts in UserPrefs.LevelsStars,
 * read once in Awake. A count of 0 empties a bar at once, while 1, 2 or 3 starts a coroutine that
 * eases that bar's fillAmount toward a third, two thirds or all of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuListener : MonoBehaviour 
{
    /// <summary>
    /// Indexed in step with UserPrefs.LevelsStars, so that list needs at least as many entries as
    /// this array.
    /// </summary>
    public Image [] BrightStarsForAllLevels;

    float OneStarValue=0.33f, TwoStarValue=0.66f, ThreeStarValue = 1f;
    void Awake()
    {
        ApplyStarValues();
    }

    void ApplyStarValues()
    {
        if (BrightStarsForAllLevels != null)
        {
            for (int i = 0; i < BrightStarsForAllLevels.Length; i++)
            {
                // A count outside 0 to 3 matches no branch and leaves the bar as it is.
                if (UserPrefs.LevelsStars[i] == 0)
                {
                    BrightStarsForAllLevels[i].fillAmount = 0;
                }
                else if (UserPrefs.LevelsStars[i] == 1)
                {
                    StartCoroutine(FillStarBars(OneStarValue,i));
                }
                else if (UserPrefs.LevelsStars[i] == 2)
                {
                    StartCoroutine(FillStarBars(TwoStarValue,i));
                }
                else if (UserPrefs.LevelsStars[i] == 3)
                {
                    StartCoroutine(FillStarBars(ThreeStarValue,i));
                  
                }
            }
        }
    }

    IEnumerator FillStarBars(float limit, int index)
    {
        // Each step moves the bar a fraction Time.deltaTime*2 of the gap. With fill 0, limit 1 and
        // deltaTime 0.02, fill becomes 0.04. The loop stops within 0.01 of the limit.
        while (Mathf.Abs(BrightStarsForAllLevels[index].fillAmount - limit) > 0.01f)
        {
            BrightStarsForAllLevels[index].fillAmount = Mathf.Lerp(BrightStarsForAllLevels[index].fillAmount, limit, Time.deltaTime * 2.0f);
            yield return new WaitForSeconds(0.01f);
        }
        // Snaps to the exact limit, since easing only gets close.
        BrightStarsForAllLevels[index].fillAmount = limit;

    }
}
