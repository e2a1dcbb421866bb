/*
 * One cell of a placement footprint. It counts, per tag, the solid colliders currently inside its
 * trigger and decides from those counts whether something can be put here. Its sprite alpha pulses
 * between about 0.4 and 0.6 every physics step. Check, driven by BoxInput, sets the color to green
 * or red while keeping the current alpha. In water mode the rule changes from "nothing inside" to
 * "only water inside", and fish are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChildBoxInput : MonoBehaviour
{
    private SpriteRenderer spriteRender;
    private bool inWater = false;
    /// <summary>
    /// Maps each tag to the number of overlapping colliders with it. Entries stay after their count
    /// drops to zero, so checks test Value &gt; 0 rather than whether the key is present.
    /// </summary>
    private Dictionary<string, int> includes = new Dictionary<string, int>();
    private bool isGreen = true;
    private bool alphaDown = true;

    void Awake()
    {
        spriteRender = GetComponent<SpriteRenderer>();
    }

    private void FixedUpdate()
    {
        if (alphaDown)
        {
            // At 0.5 per second, the swing from 0.6 down to 0.4 takes about 0.4 seconds.
            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, spriteRender.color.a - 0.5f * Time.deltaTime);
            if (spriteRender.color.a <= 0.4f)
            {
                alphaDown = false;
            }
        }
        else
        {
            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, spriteRender.color.a + 0.5f * Time.deltaTime);
            if (spriteRender.color.a >= 0.6f)
            {
                alphaDown = true;
            }
        }
    }

    public void Check()
    {
        if (IfCanPut())
        {
            isGreen = true;
            spriteRender.color = new Color(0, 1, 0, spriteRender.color.a);
        }
        else
        {
            isGreen = false;
            spriteRender.color = new Color(1, 0, 0, spriteRender.color.a);
        }
    }

    public bool IfCanPut()
    {
        // In water, placement needs at least one water overlap and no positive count for any other
        // tag. For example, {Water:1} passes, while {Water:1, X:1} and an empty map fail.
        if (inWater)
        {
            foreach ( KeyValuePair<string, int> kvp in includes )
            {
                if (kvp.Value > 0 && !Tags.Water.Equals(kvp.Key))
                {
                    return false;
                }
            }
            foreach (KeyValuePair<string, int> kvp in includes)
            {
                if (kvp.Value > 0 && Tags.Water.Equals(kvp.Key))
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            // On land, any tag with a positive count blocks placement.
            foreach (KeyValuePair<string, int> kvp in includes)
            {
                if (kvp.Value > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void CleanInclude()
    {
        includes.Clear();
    }

    void OnTriggerEnter(Collider collider)
    {
        // Other trigger colliders never count as occupants.
        if (collider.isTrigger)
        {
            return;
        }
        // Fish are skipped while in water so they do not block placement there.
        if (inWater && Tags.Fish.Equals(collider.tag))
        {
            return;
        }
        if (Tags.DropThing.Equals(collider.tag) || Tags.Floor.Equals(collider.tag))
        {
            return;//掉落物不算
        }
        if (includes.ContainsKey(collider.tag))
        {
            int count;
            includes.TryGetValue(collider.tag, out count);
            includes[collider.tag] = count + 1;
        } else
        {
            includes.Add(collider.tag, 1);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        if (inWater && Tags.Fish.Equals(collider.tag))
        {
            return;
        }
        if (Tags.Floor.Equals(collider.tag) || Tags.DropThing.Equals(collider.tag))
        {
            return;//掉落物不算
        }
        // Exits for tags that were never counted are ignored.
        if (includes.ContainsKey(collider.tag))
        {
            int count;
            includes.TryGetValue(collider.tag, out count);
            includes[collider.tag] = count - 1;
        }
    }

    public void SetInWater(bool wat)
    {
        inWater = wat;
    }
}
