using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every fire that was built or reloaded, so that a fast forward can burn them all.
/// </summary>
public class FireManager : MonoBehaviour {

	public static FireManager instance;

	private List<FireWupi> fires = new List<FireWupi>();

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void AddNewFire(FireWupi fire){
		if (!fires.Contains (fire)) {
			fires.Add (fire);
		}
	}

	/**
	 * 快进时所有火堆一起燃烧，收回的火堆已被销毁，先去掉
	 **/
	public void FastPlayFire(float time){
		fires.RemoveAll (IsGone);
		for (int i = 0; i < fires.Count; i++) {
			fires[i].FastPlayFire (time);
		}
	}

	private static bool IsGone(FireWupi fire){
		return fire == null;
	}
}
