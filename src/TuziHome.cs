/*
 * Acts as the home of one linked animal. When that animal arrives here while fleeing, the home
 * removes it through SetGone. After AnimalRetTime.TuziTime seconds the home reactivates it. The
 * link is a name built from this home's hash code and the animal kind, so only its own animal is
 * matched.
 */
using UnityEngine;

public class TuziHome : BaseHome
{
    public GameObject frog;
    private string matchFrogName;
    private float frogGoneTime = AnimalRetTime.TuziTime;

    private void Awake()
    {
        // Writing the same key into the animal's animName lets OnTriggerEnter ignore other animals
        // that carry the same tag.
        matchFrogName = gameObject.GetHashCode() + "_" + Animals.Tuzi.ToString();
        frog.GetComponent<BaseAI>().animName = matchFrogName;
    }

    private void FixedUpdate()
    {
        if (frogGone)
        {
            frogGoneTime -= Time.deltaTime;
            if (frogGoneTime <= 0)
            {
                frog.SetActive(true);
                frogGone = false;
            }
        }
    }

    /// <summary>
    /// 进入房子
    /// </summary>
    /// <param name="collider"></param>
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
