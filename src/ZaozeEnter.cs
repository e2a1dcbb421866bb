/*
 * Trigger volume that tells creatures, thrown objects and the player when they enter or leave this
 * water. Each such object keeps a lastSeaEnterHashCode collection of the water volumes it is in,
 * keyed by this transform's hash code. Entering adds the code once and calls EnterWater. Leaving
 * removes the code and calls OutWater only when the collection is empty, so overlapping volumes do
 * not end the in-water state early.
 */
using UnityEngine;

public class ZaozeEnter : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        if (Tags.Fish.Equals(collider.tag) || Tags.Frog.Equals(collider.tag) || Tags.DaEyu.Equals(collider.tag))
        {
			// A fish's trigger collider can also start its water state, but only while the fish is
			// in no water volume yet. Frogs and DaEyu need a non-trigger collider.
			if (!collider.isTrigger || (Tags.Fish.Equals(collider.tag) && collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Count < 1))
			{
				if(!collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Add(transform.GetHashCode());
				}
				collider.GetComponent<BaseAI>().EnterWater();
			}
        }
		// Any trigger collider returns after this block, whether or not it matched a thrown-object
		// tag. The player branch below therefore only sees non-trigger colliders.
		if (collider.isTrigger) 
		{
            if (Tags.ThrowStone.Equals(collider.tag))
            {
            	if(!collider.GetComponent<ThrowStone>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowStone>().lastSeaEnterHashCode.Add(transform.GetHashCode());
				}
                collider.GetComponent<ThrowStone>().EnterWater();
            }else if (Tags.ThrowZuzi.Equals(collider.tag))
            {
            	if(!collider.GetComponent<ThrowZuzi>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowZuzi>().lastSeaEnterHashCode.Add(transform.GetHashCode());
				}
                collider.GetComponent<ThrowZuzi>().EnterWater();
            }else if (Tags.ThrowArrow.Equals(collider.tag))
            {
            	if(!collider.GetComponent<ThrowArrow>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowArrow>().lastSeaEnterHashCode.Add(transform.GetHashCode());
				}
                collider.GetComponent<ThrowArrow>().EnterWater();
            }
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            if(!PeoplePlayer.instance.lastSeaEnterHashCode.Contains(transform.GetHashCode()))
			{
				PeoplePlayer.instance.lastSeaEnterHashCode.Add(transform.GetHashCode());
			}
			collider.GetComponent<PeoplePlayer>().EnterWater(2);
        }
    }

    void OnTriggerExit(Collider collider)
    {
		// Creature exits are counted only for non-trigger colliders, and thrown-object exits only
		// for trigger colliders, matching how each is added on entry.
		if (!collider.isTrigger) 
		{
	        if (Tags.Fish.Equals(collider.tag) || Tags.Frog.Equals(collider.tag) || Tags.DaEyu.Equals(collider.tag))
	        {
	            if(collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Remove(transform.GetHashCode());
				}
				// A fish in two overlapping volumes holds two codes. Leaving the first leaves one
				// code, so OutWater waits until the fish leaves the second as well.
				if(collider.GetComponent<BaseAI>().lastSeaEnterHashCode.Count < 1)
				{
					collider.GetComponent<BaseAI>().OutWater();
				}
	        }
		}
		if (collider.isTrigger) 
		{
	        if (Tags.ThrowStone.Equals(collider.tag))
	        {
	            if(collider.GetComponent<ThrowStone>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowStone>().lastSeaEnterHashCode.Remove(transform.GetHashCode());
				}
				if(collider.GetComponent<ThrowStone>().lastSeaEnterHashCode.Count < 1)
				{
					collider.GetComponent<ThrowStone>().OutWater();
				}
	        }else if (Tags.ThrowZuzi.Equals(collider.tag))
	        {
	            if(collider.GetComponent<ThrowZuzi>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowZuzi>().lastSeaEnterHashCode.Remove(transform.GetHashCode());
				}
				if(collider.GetComponent<ThrowZuzi>().lastSeaEnterHashCode.Count < 1)
				{
					collider.GetComponent<ThrowZuzi>().OutWater();
				}
	        }else if (Tags.ThrowArrow.Equals(collider.tag))
            {
            	if(collider.GetComponent<ThrowArrow>().lastSeaEnterHashCode.Contains(transform.GetHashCode()))
				{
					collider.GetComponent<ThrowArrow>().lastSeaEnterHashCode.Remove(transform.GetHashCode());
				}
				if(collider.GetComponent<ThrowArrow>().lastSeaEnterHashCode.Count < 1)
				{
					collider.GetComponent<ThrowArrow>().OutWater();
				}
            }
			return;
		}

        if (Tags.Player.Equals(collider.tag))
        {
            if(PeoplePlayer.instance.lastSeaEnterHashCode.Contains(transform.GetHashCode()))
			{
				PeoplePlayer.instance.lastSeaEnterHashCode.Remove(transform.GetHashCode());
			}
			if(PeoplePlayer.instance.lastSeaEnterHashCode.Count < 1)
			{
				collider.GetComponent<PeoplePlayer>().OutWater();
			}
        }
    }
}
