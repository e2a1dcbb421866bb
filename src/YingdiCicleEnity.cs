/*
 * When the player touches this trigger, the parent's hash code and its BaseYingdiWupi are recorded
 * on PeoplePlayer, and the build icons are recounted. EnterYingdiCircle is public and can also be
 * called without a collision.
 */
using UnityEngine;

public class YingdiCicleEnity : MonoBehaviour
{

    void OnTriggerEnter(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            EnterYingdiCircle();
        }
    }

    /// <summary>
    /// 进入影笛的圈圈
    /// </summary>
    public void EnterYingdiCircle()
    {
        PeoplePlayer.instance.lastMyYingdiHashCode = transform.parent.GetHashCode();
        PeoplePlayer.instance.lastMyYingdi = transform.parent.GetComponent<BaseYingdiWupi>();
        BuildManager.instance.ReCountCailiaoIcons();
    }

    void OnTriggerExit(Collider collider)
    {
        // Clears only if the stored hash still belongs to this parent. Entering a second circle
        // and then leaving the first keeps the second one recorded.
        if (Tags.Player.Equals(collider.tag) && PeoplePlayer.instance.lastMyYingdiHashCode == transform.parent.GetHashCode())
        {
            PeoplePlayer.instance.lastMyYingdiHashCode = 0;
            PeoplePlayer.instance.lastMyYingdi = null;
            BuildManager.instance.ReCountCailiaoIcons();
        }
    }

}
