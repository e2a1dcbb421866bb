/*
 * Tracks which water trigger volumes each fish, frog, DaEyu, thrown object or the player is
 * inside. On enter it adds this transform's hash code to the object's lastSeaEnterHashCode list,
 * and on exit it removes it. EnterWater is called on every qualifying enter, while OutWater is
 * called only once the list is empty, so leaving one of two overlapping volumes keeps the object
 * in water. The branch taken depends on the tag and on whether the entering collider is itself a
 * trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeaEnter : MonoBehaviour {
	void OnTriggerEnter(Collider collider)  {
		if (Tags.Fish.Equals (collider.tag) || Tags.Frog.Equals (collider.tag) || Tags.DaEyu.Equals (collider.tag)) {
			// Animals count on enter through a non-trigger collider. A fish's trigger collider
			// also counts, but only while the fish is in no other water volume yet.
			if (!collider.isTrigger || (Tags.Fish.Equals (collider.tag) && collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Count < 1) )
			{
				// The Contains check keeps one entry per water volume, so repeated enters from the
				// same volume do not inflate the count that exit relies on.
				if (!collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Add (transform.GetHashCode ());
				}
				collider.GetComponent<BaseAI> ().EnterWater ();
			}
		}
		// Trigger colliders are checked against the thrown-object tags and non-trigger colliders
		// against the player tag. Animal tags match neither branch here.
		if (collider.isTrigger) {
			if (Tags.ThrowStone.Equals (collider.tag)) {
				if (!collider.GetComponent<ThrowStone> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowStone> ().lastSeaEnterHashCode.Add (transform.GetHashCode ());
				}
				collider.GetComponent<ThrowStone> ().EnterWater ();
			} else if (Tags.ThrowZuzi.Equals (collider.tag)) {
				if (!collider.GetComponent<ThrowZuzi> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowZuzi> ().lastSeaEnterHashCode.Add (transform.GetHashCode ());
				}
				collider.GetComponent<ThrowZuzi> ().EnterWater ();
			}  else if (Tags.ThrowArrow.Equals (collider.tag)) {
				if (!collider.GetComponent<ThrowArrow> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowArrow> ().lastSeaEnterHashCode.Add (transform.GetHashCode ());
				}
				collider.GetComponent<ThrowArrow> ().EnterWater ();
			}
		} else {
			if (Tags.Player.Equals (collider.tag)) {
				if (!PeoplePlayer.instance.lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					PeoplePlayer.instance.lastSeaEnterHashCode.Add (transform.GetHashCode ());
				}
				collider.GetComponent<PeoplePlayer> ().EnterWater (1);
			}
		}
	}

	void OnTriggerExit(Collider collider)  {
		// Exit mirrors enter, but animals are handled here only for non-trigger colliders.
		if (!collider.isTrigger) {
			if (Tags.Fish.Equals (collider.tag) || Tags.Frog.Equals (collider.tag) || Tags.DaEyu.Equals (collider.tag)) {
				if (collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Remove (transform.GetHashCode ());
				}
				if (collider.GetComponent<BaseAI> ().lastSeaEnterHashCode.Count < 1) {
					collider.GetComponent<BaseAI> ().OutWater ();
				}
			}
		}
		if (collider.isTrigger) {
			if (Tags.ThrowStone.Equals (collider.tag)) {
				if (collider.GetComponent<ThrowStone> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowStone> ().lastSeaEnterHashCode.Remove (transform.GetHashCode ());
				}
				if (collider.GetComponent<ThrowStone> ().lastSeaEnterHashCode.Count < 1) {
					collider.GetComponent<ThrowStone> ().OutWater ();
				}
			} else if (Tags.ThrowZuzi.Equals (collider.tag)) {
				if (collider.GetComponent<ThrowZuzi> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowZuzi> ().lastSeaEnterHashCode.Remove (transform.GetHashCode ());
				}
				if (collider.GetComponent<ThrowZuzi> ().lastSeaEnterHashCode.Count < 1) {
					collider.GetComponent<ThrowZuzi> ().OutWater ();
				}
			} else if (Tags.ThrowArrow.Equals (collider.tag)) {
				if (collider.GetComponent<ThrowArrow> ().lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					collider.GetComponent<ThrowArrow> ().lastSeaEnterHashCode.Remove (transform.GetHashCode ());
				}
				if (collider.GetComponent<ThrowArrow> ().lastSeaEnterHashCode.Count < 1) {
					collider.GetComponent<ThrowArrow> ().OutWater ();
				}
			}
		} else {
			if (Tags.Player.Equals (collider.tag)) {
				if (PeoplePlayer.instance.lastSeaEnterHashCode.Contains (transform.GetHashCode ())) {
					PeoplePlayer.instance.lastSeaEnterHashCode.Remove (transform.GetHashCode ());
				}
				// The player leaves water only when no volume's hash remains. For example,
				// entering two overlapping seas adds two entries, and the first exit leaves one,
				// so OutWater is not called yet.
				if (PeoplePlayer.instance.lastSeaEnterHashCode.Count < 1) {
					collider.GetComponent<PeoplePlayer> ().OutWater ();
				}
			}
		}
	}
}
