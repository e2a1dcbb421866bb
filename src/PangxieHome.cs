/*
 * Respawns its paired crab. Awake names the crab after this home. OnTriggerEnter accepts that crab
 * only while it flees and is alive, calls SetGone and starts the PangxieTime countdown.
 * FixedUpdate re-enables the crab when the countdown ends.
 */
using UnityEngine;

public class PangxieHome : BaseHome
{
	public GameObject pangxie;
	private string matchPangxieName;
		//死亡和远走，在此位置投主(小于0时在主时关闭)
	private float frogGoneTime = AnimalRetTime.PangxieTime;
	
	void Awake()
	{
		matchPangxieName = this.gameObject.GetHashCode () + "_" + Animals.Pangxie.ToString ();
		pangxie.GetComponent<BaseAI> ().animName = matchPangxieName;
	}
	
	void FixedUpdate () {
		if (frogGone) {
			frogGoneTime -= Time.deltaTime;
			if (frogGoneTime <= 0) {
				pangxie.SetActive(true);
				frogGone=false;
			}
		}
	}
	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		// The animName match ignores creatures belonging to other homes, even when they pass
		// through this one.
		if (collider.tag.Equals (Tags.Frog) && matchPangxieName.Equals(collider.GetComponent<BaseAI> ().animName)) {
			if (collider.GetComponent<BaseAI>().isDie) {
				return;
			}
			if (!collider.GetComponent<BaseAI>().ifDanger) {
				return;
			}
			frogGone = true;
			frogGoneTime = AnimalRetTime.PangxieTime;
			collider.GetComponent<BaseAI>().SetGone();
		}
	}
}
