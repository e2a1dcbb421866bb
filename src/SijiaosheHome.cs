/*
 * Respawns its paired creature. Awake names it after this home. OnTriggerEnter accepts it only
 * while it flees and is alive, calls SetGone and starts the SijiaosheTime countdown. FixedUpdate
 * re-enables it when the countdown ends.
 */
using UnityEngine;

public class SijiaosheHome : BaseHome
{
	public GameObject frog;
	private string matchFrogName;
		//死亡和远走，在此位置投主(小于0时在主时关闭)
	private float frogGoneTime = AnimalRetTime.SijiaosheTime;
	
	void Awake()
	{
		matchFrogName = this.gameObject.GetHashCode () + "_" + Animals.Sijiaoshe.ToString ();
		frog.GetComponent<BaseAI> ().animName = matchFrogName;
	}
	
	void FixedUpdate () {
		if (frogGone) {
			frogGoneTime -= Time.deltaTime;
			if (frogGoneTime <= 0) {
				frog.SetActive(true);
				frogGone=false;
			}
		}
	}
	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		// Both the Sijiaoshe tag and this home's animName must match, so creatures of other homes
		// are ignored.
		if (collider.tag.Equals (Tags.Sijiaoshe) && matchFrogName.Equals(collider.GetComponent<BaseAI> ().animName)) {
			if (collider.GetComponent<BaseAI>().isDie) {
				return;
			}
			if (!collider.GetComponent<BaseAI>().ifDanger) {
				return;
			}
			frogGone = true;
			frogGoneTime = AnimalRetTime.SijiaosheTime;
			collider.GetComponent<BaseAI>().SetGone();
		}
	}
}
