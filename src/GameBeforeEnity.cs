/*
 * Fades out a start overlay. It shows for two seconds, then lowers the alpha of every child image
 * and text over the last second, and deactivates the object when the 3 second timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBeforeEnity : MonoBehaviour
{
    private Image[] childImages;
    private Text[] childTexts;
    private float totalTime = 3f;
    /// <summary>
    /// Child counts are cached in Awake, so children added later are not faded.
    /// </summary>
    private int m = 0;
    private int n = 0;

    private void Awake()
    {
        childImages = GetComponentsInChildren<Image>();
        childTexts = GetComponentsInChildren<Text>();
        m = childImages.Length;
        n = childTexts.Length;
    }

    void Update()
    {
        if (totalTime > 0)
        {
            totalTime -= Time.deltaTime;
            if (totalTime < 1)
            {
                for (int i = 0; i < m; i++)
                {
                    // Alpha drops only while it is above the remaining time, so each alpha follows
                    // the countdown toward zero. A child that is already fainter than the
                    // remaining time is left alone until the time falls below it.
                    if (childImages[i].color.a > totalTime)
                    {
                        childImages[i].color = new Color(childImages[i].color.r, childImages[i].color.g, childImages[i].color.b, childImages[i].color.a - Time.deltaTime);
                    }
                }
                for (int i = 0; i < n; i++)
                {
                    if (childTexts[i].color.a > totalTime)
                    {
                        childTexts[i].color = new Color(childTexts[i].color.r, childTexts[i].color.g, childTexts[i].color.b, childTexts[i].color.a - Time.deltaTime);
                    }
                }
            }
            if (totalTime <= 0)
            {
                EndMengban();
            }
        }
    }

    private void EndMengban()
    {
        gameObject.SetActive(false);
    }
}
