/*
 * Pairs this home with one frog and brings it back after it flees home. Awake gives the frog a
 * name built from this home's hash code. OnTriggerEnter accepts only that frog, and only while it
 * is alive and in danger; it hides the frog through SetGone and starts the frogGone countdown.
 * FixedUpdate re-enables the frog when the countdown ends.
 */
using UnityEngine;

public class FrogHome : BaseHome
{
	public GameObject frog;
	private string matchFrogName;
	//死亡和远走，在此位置投主(小于0时在主时关闭)
	private float frogGoneTime = AnimalRetTime.FrogTime;


	void Awake()
	{
		matchFrogName = this.gameObject.GetHashCode () + "_" + Animals.Frog.ToString ();
		frog.GetComponent<BaseAI> ().animName = matchFrogName;
		// Level 0 uses a 3 second respawn; OnTriggerEnter repeats this override each time it
		// resets the timer.
		if (GameData.gameLevel == 0) {
			frogGoneTime = 3;
		}

	}

	void FixedUpdate () {
		if (frogGone) {
			frogGoneTime -= Time.deltaTime;
			if (frogGoneTime <= 0) {
				frog.SetActive(true);
				frogGone=false;
				// On level 0, with trainStart at 8, the frog that reappears also runs TrainOnCome.
				if(GameData.gameLevel==0 && TrainManager.instance.trainStart==8)
				{
					frog.GetComponent<FrogAI>().TrainOnCome();
				}

			}
		}

	}
	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		if (collider.tag.Equals (Tags.Frog) && matchFrogName.Equals(collider.GetComponent<BaseAI> ().animName)) {
			if (collider.GetComponent<BaseAI>().isDie) {
				return;
			}
			if (!collider.GetComponent<BaseAI>().ifDanger) {
				return;
			}
			frogGone = true;
			frogGoneTime = AnimalRetTime.FrogTime;
			if(GameData.gameLevel==0)
			{
				frogGoneTime = 3;
			}
			collider.GetComponent<BaseAI>().SetGone();
		}
	}
}
