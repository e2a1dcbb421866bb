/*
 * Tells objects when they enter or leave this water trigger, by tag. A fish gets the call on any
 * collider. Thrown stones, zuzis and arrows count only through their trigger colliders, and the
 * player and frogs only through solid ones.
 */
using UnityEngine;

public class WaterEnter : MonoBehaviour {

    void OnTriggerEnter(Collider collider)
    {
        // This fish check comes before the trigger split, so a fish with both collider kinds is
        // told once per collider.
        if (Tags.Fish.Equals(collider.tag))
        {
            //水中的动物用chengji实现
            collider.GetComponent<FishAI>().EnterWater();
        }
        // A thrown object's trigger collider sets its inWater flag, which blocks catches, breaking
        // and the zuzi landing sound.
        if (collider.isTrigger)
        {
            //水中的动物用chengji实现
            if (Tags.ThrowStone.Equals(collider.tag))
            {
                collider.GetComponent<ThrowStone>().EnterWater();

            }
            else if (Tags.ThrowZuzi.Equals(collider.tag))
            {
                collider.GetComponent<ThrowZuzi>().EnterWater();
            }
            else if (Tags.ThrowArrow.Equals(collider.tag))
            {
                collider.GetComponent<ThrowArrow>().EnterWater();
            }
        }
        else
        {
            if (Tags.Player.Equals(collider.tag))
            {
                // The player's entry always passes 0.
                collider.GetComponent<PeoplePlayer>().EnterWater(0);
            }
            else if (Tags.Frog.Equals(collider.tag))
            {
                collider.GetComponent<BaseAI>().EnterWater();
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // This mirrors entry exactly, so every object told to enter water is also told when it
        // leaves.
        if (Tags.Fish.Equals(collider.tag))
        {
            //水中的动物用chengji实现
            collider.GetComponent<FishAI>().OutWater();
        }
        if (collider.isTrigger)
        {

            if (Tags.ThrowStone.Equals(collider.tag))
            {
                collider.GetComponent<ThrowStone>().OutWater();
            }
            else if (Tags.ThrowZuzi.Equals(collider.tag))
            {
                collider.GetComponent<ThrowZuzi>().OutWater();
            }
            else if (Tags.ThrowArrow.Equals(collider.tag))
            {
                collider.GetComponent<ThrowArrow>().OutWater();
            }
        }
        else
        {
            if (Tags.Player.Equals(collider.tag))
            {
                collider.GetComponent<PeoplePlayer>().OutWater();
            }
            else if (Tags.Frog.Equals(collider.tag))
            {
                collider.GetComponent<BaseAI>().OutWater();
            }
        }


    }
}
