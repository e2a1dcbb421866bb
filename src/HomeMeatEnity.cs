/*
 * Shows one item sprite: SetMeat picks the sprite for the given Wuping, scales it uniformly by its
 * first foodParam value (1 when absent) and activates the object, and Disable hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class HomeMeatEnity : MonoBehaviour
{
    public SpriteRenderer meatSprite;

    public void SetMeat(Wuping wp)
    {
        meatSprite.sprite = BuildUtil.GetWupingSprite(wp);
        var scale = 1f;
        if (Constants.foodParam.ContainsKey(wp))
        {
            scale = Constants.foodParam[wp][0];
        }

        meatSprite.transform.localScale = new Vector3(scale, scale, scale);

        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

}
