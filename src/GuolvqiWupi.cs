/*
 * Runs a buildable water filter that counts its uses and switches to a broken look once the count
 * passes its limit. SetFire(true) adds one use and SetFire(false) rechecks the look. The player's
 * trigger either registers this filter on PeoplePlayer as the current one or, when it is broken,
 * shows the buttons that lead to HuishouGuolvqi. The count is saved in PlaceSave.saveData as text,
 * and RebuildSaveData restores position, colliders and look from it.
 */
using UnityEngine;
using System;

public class GuolvqiWupi : BaseYingdiWupi {

	public GameObject fireObj;
	public int guolvNum;
	public GameObject normalObj;
	public GameObject brokenObj;

	/// <summary>
	/// Uses allowed before the filter counts as broken. The tests use &gt;, so the filter breaks
	/// once the count reaches 21.
	/// </summary>
	private int guolvMaxNum = 20;

	void Awake(){
		colliders = GetComponents<Collider>();
		nameTag = "Guolvqi_"+gameObject.GetHashCode();
	}

	// Use this for initialization
	void Start () {
		PlaceManager.instance.mySaveData.Add(this);
	}

	void FixedUpdate () {
		BaseUpdate ();
	}

	public override void FinishToBuild()
	{
		// 完成建造
		for (var i = 0; i < allSprites.Length; i++) {
			allSprites [i].color = new Color (1, 1, 1, 1);
		}

		if (treeHidden != null) {
			treeHidden.buildOk = true;
		}

		PlaceManager.instance.awayFromHereVe3.Add (transform.position);
		PlaceManager.instance.awayFromTrapVe3.Add (transform.position);
	}

	void OnTriggerEnter(Collider collider)
	{
		if (!buildFinished) {
			return;
		}
		if (Tags.Player.Equals(collider.tag))
		{
			// A broken filter offers its buttons instead of becoming the player's current filter.
			if (guolvNum > guolvMaxNum) {
				buttons.SetActive (true);
			} else {
				PeoplePlayer.instance.lastGuolvqiHashCode = transform.GetHashCode ();
				PeoplePlayer.instance.lastGuolvqi = this;
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (!buildFinished) {
			return;
		}
		if (Tags.Player.Equals(collider.tag))
		{
			// Clears the player's reference only if it still points here, so leaving this filter
			// doesn't drop another filter entered since.
			if (PeoplePlayer.instance.lastGuolvqiHashCode == transform.GetHashCode ()) {
				PeoplePlayer.instance.lastGuolvqiHashCode = 0;
				PeoplePlayer.instance.lastGuolvqi = null;
			}
			buttons.SetActive (false);
		}
	}

	public bool CanGuolvWater()
	{
		return true;
	}

	public void SetFire(bool show)
	{
		fireObj.SetActive (show);
		// Lighting counts as one use. The broken check and its message run only when the fire goes
		// out.
		if (show) {
			guolvNum++;
		} else {
			CheckGuolvqiStatus (false);
			if (guolvNum > guolvMaxNum) {
				LookTextManager.instance.ShowLookText (LangUtil.GetValue (LangKey.IsBroken));
				buttons.SetActive (true);
			}
		}
	}

	public override PlaceSave GetPlaceSave()
	{
		var data = new PlaceSave ();

		data.wpName = buildThing.ToString ();
		data.x = transform.position.x;
		data.y = transform.position.y;
		data.z = transform.position.z;
		// The use count is stored as text and parsed back by RebuildSaveData. A null or empty
		// string there leaves guolvNum at its serialized value.
		data.saveData = guolvNum + "";
		data.lastPutDay = 0;
		data.checkPutDay = 0;
		data.isEnd = 0;

		return data;
	}

	public override void RebuildSaveData(PlaceSave data)
	{
		Vector3 ve3 = new Vector3 (data.x, data.y, data.z);
		transform.position = ve3;
		PlaceManager.instance.awayFromHereVe3.Add (ve3);
		PlaceManager.instance.awayFromTrapVe3.Add (ve3);
		doBuild = true;
		for (var i = 0; i < colliders.Length; i++) {
			colliders [i].enabled = true;
		}
		for (var i = 0; i < allSprites.Length; i++) {
			allSprites [i].color = new Color (1, 1, 1, 1);
		}
		if (boxInput != null) {
			boxInput.gameObject.SetActive (false);
		}

		if (data.saveData != null && !string.Empty.Equals (data.saveData)) {
			guolvNum = Convert.ToInt16 (data.saveData);
		}

		CheckGuolvqiStatus (true);
	}

	public void HuishouGuolvqi()
	{
		if (guolvNum > guolvMaxNum) {
			// Room for two items is checked before anything changes, so a full pack leaves the
			// filter standing.
			if (HandWupingManager.instance.CheckPagIsFull (2)) {
				LookImageManager.instance.ShowLookImage (ImageMsg.PackageFull);
				return;
			}

			HandWupingManager.instance.AddHandThing (Wuping.ZhuziTree, 2);
			LookDetailNewManager.instance.GetSomeWuping (new System.Collections.Generic.Dictionary<Wuping, int>
				{
					{ Wuping.ZhuziTree, 2 }
				});
			PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop ();
			Destroy (gameObject);
			for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++) {
				if (PlaceManager.instance.mySaveData [i].GetHashCode () == GetHashCode ()) {
					PlaceManager.instance.mySaveData.Remove (this);
				}
			}
		}
	}

	/// <summary>
	/// With ifInit false, only the switch to broken can happen. The normal look is set only when
	/// loading.
	/// </summary>
	private void CheckGuolvqiStatus(bool ifInit)
	{
		// 检查当前滤水器是坏的还是好的
		if (guolvNum > guolvMaxNum) {
			normalObj.SetActive (false);
			brokenObj.SetActive (true);
		} else {
			if (ifInit) {
				normalObj.SetActive (true);
				brokenObj.SetActive (false);
			}
		}
	}
}
