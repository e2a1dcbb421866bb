/*
 * Same home behaviour as TuziHome, keyed to Animals.Yezixie. A matching, alive, fleeing animal
 * that enters the trigger is removed through SetGone and reactivated after AnimalRetTime.TuziTime
 * seconds.
 */
using UnityEngine;

public class YezixieHome : BaseHome
{
    public GameObject frog;
    private string matchFrogName;
    private float frogGoneTime = AnimalRetTime.TuziTime;

    private void Awake()
    {
        // The hash-code prefix ties the key to this home object, so animals linked to other homes
        // are ignored.
        matchFrogName = gameObject.GetHashCode() + "_" + Animals.Yezixie.ToString();
        frog.GetComponent<BaseAI>().animName = matchFrogName;
    }

    private void FixedUpdate()
    {
        if (frogGone)
        {
            // Counts down only after a removal; reaching zero reactivates the linked object and
            // clears frogGone.
            frogGoneTime -= Time.deltaTime;
            if (frogGoneTime <= 0)
            {
                frog.SetActive(true);
                frogGone = false;
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        if (collider.tag.Equals(Tags.Tuzi) && matchFrogName.Equals(collider.GetComponent<BaseAI>().animName))
        {
            if (collider.GetComponent<BaseAI>().isDie)
            {
                return;
            }
            if (!collider.GetComponent<BaseAI>().ifDanger)
            {
                return;
            }
            frogGone = true;
            frogGoneTime = AnimalRetTime.TuziTime;
            collider.GetComponent<BaseAI>().SetGone();
        }
    }
}
