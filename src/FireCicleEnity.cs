/*
 * A trigger around a fire. When the player enters while the parent fire can cook, the player
 * records that fire as the current one and material icons are recounted. Leaving clears the record
 * only if it still names this fire.
 */
using UnityEngine;

public class FireCicleEnity : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        if (!transform.parent.GetComponent<FireWupi>().CanCook())
        {
            return;
        }
        // Entries during the two Fenjie actions are ignored.
        if (PeoplePlayer.instance.willDoneAction == PeopleAction.FenjieStart ||
            PeoplePlayer.instance.willDoneAction == PeopleAction.FenjieIng)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            EnterFireCircle();
        }
    }

    public void EnterFireCircle()
    {
        PeoplePlayer.instance.lastMyFireHashCode = transform.parent.GetHashCode();
        PeoplePlayer.instance.lastMyFire = transform.parent.GetComponent<FireWupi>();
        BuildManager.instance.ReCountCailiaoIconsByKnife();
    }

    void OnTriggerExit(Collider collider)
    {
        if (PeoplePlayer.instance.willDoneAction == PeopleAction.FenjieStart)
        {
            return;
        }
        // Comparing hash codes keeps a player leaving one fire from clearing a different fire they
        // entered since.
        if (Tags.Player.Equals(collider.tag) && PeoplePlayer.instance.lastMyFireHashCode == transform.parent.GetHashCode())
        {
            PeoplePlayer.instance.lastMyFireHashCode = 0;
            PeoplePlayer.instance.lastMyFire = null;
            BuildManager.instance.ReCountCailiaoIconsByKnife();
        }
    }

}
