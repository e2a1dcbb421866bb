/*
 * Index panel with two tabs: catch-tip text and a list of catchable items, each with four flag
 * markers. The first open sets the language texts, and later opens refresh them only if the
 * language has changed since then. The item list is built from catchMap the first time tab 2 is
 * shown and is reused afterwards. Update rotates the bottom tip between two localized strings with
 * a fade in and fade out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

///目录里展示的捉捕
public class IndexCatch : BaseIndex {

	public Transform grid ;
	public ScrollRect scroRect;
	public Text endTip;
	private string prefabObj = "Prefab/Home/IndexCatchItem";
	public LangTextCls[] langTexts;

	private List<IndexCatchItem> items = new List<IndexCatchItem>();
	/// <summary>
	/// Each item maps to four 0/1 flags. IndexCatchItem turns on its catchEnable marker at the same
	/// index for every non-zero flag.
	/// </summary>
	private Dictionary<Wuping,int[]> catchMap = new Dictionary<Wuping, int[]>(){
		{Wuping.FrogObject,new int[4]{1,1,1,1}},
		{Wuping.FishMeatFresh,new int[4]{0,1,0,1}},
		{Wuping.BirdObject,new int[4]{0,0,1,0}},
		{Wuping.TuziObj,new int[4]{0,1,1,0}},
		{Wuping.SijiaosheObj,new int[4]{1,0,0,0}},
		{Wuping.YezixieFresh,new int[4]{0,1,1,0}},
		{Wuping.SeaLuyuFresh,new int[4]{0,1,0,1}},
		{Wuping.PangxieFresh,new int[4]{1,1,1,1}},
		{Wuping.DalongxiaFresh,new int[4]{0,1,0,1}},
		{Wuping.NianyuFresh,new int[4]{0,1,0,1}},
		{Wuping.YeyaObj,new int[4]{0,0,1,0}}
	};

	private string[] endTipStrs;

	private int tipCount;
	/// <summary>
	/// Seconds left for the current bottom tip. Each tip lasts 8 seconds, but OpenIndex starts the
	/// first one at 5.
	/// </summary>
	private float tipPlayTime = 8;

	public Image menuObj1;
	public Image menuObj2;
	public GameObject contentObj1;
	public GameObject contentObj2;
	private bool hasOpen2;

	void Update () {
		if (tipPlayTime > 0) {
			tipPlayTime -= Time.deltaTime;
			// The tip fades in at 2 alpha per second and fades out during the last half second.
			// The fade-out starts from full alpha and takes about 0.5 seconds. With two strings,
			// tipCount alternates 0, 1, 0.
			if(tipPlayTime>0.5f){
				if(endTip.color.a <1f){
					endTip.color = new Color(1,1,1,endTip.color.a+Time.deltaTime*2);
				}
			}else{
				if(endTip.color.a > 0f){
					endTip.color = new Color(1,1,1,endTip.color.a-Time.deltaTime*2);
				}
			}
			if(tipPlayTime <=0){
				tipCount ++ ;
				if(tipCount>=endTipStrs.Length){
					tipCount = 0 ;
				}
				endTip.text = endTipStrs[tipCount];
				tipPlayTime = 8 ;
			}
		}
	}

	public override void OpenIndex () {
		endTip.color = new Color (1, 1, 1, 1);
		tipPlayTime = 5;
		// On reopening, texts and item names are refreshed only when GameData.lang differs from
		// the language used last time.
		if (hasOpen) {
			if(!GameData.lang.Equals(lastLang)){
				lastLang = GameData.lang;
				ResetLangContext ();
				if(items.Count > 0){
					foreach(IndexCatchItem item in items){
						item.ShowCatchText();
					}
				}
			}
			// Every open returns to tab 1, and because ShowContent1 plays the click sound, opening
			// also plays it.
			ShowContent1 () ;
			gameObject.SetActive (true);
		} else {
			ResetLangContext ();
			lastLang = GameData.lang;
			hasOpen = true;
			ShowContent1 () ;
			gameObject.SetActive (true);
		}
	}

	private IEnumerator LazySelectTop () {
		// Waits one frame so the scroll position is set after the newly added items have been laid
		// out; y = 1 is the top.
		yield return null;
		scroRect.normalizedPosition = new Vector2 (0, 1);
	}

	public override void CloseIndex () {
		gameObject.SetActive (false);
	}

	public void ShowContent1 () {
		// The selected tab gets the dark colour and the other one gets the grey.
		menuObj1.color = new Color (0.16f,0.24f,0f,0.87f);
		menuObj2.color = new Color (0.63f,0.63f,0.63f,0.87f);
		contentObj1.SetActive (true);
		contentObj2.SetActive (false);
		SelectManager.instance.PlayBtnClickSound ();
	}

	public void ShowContent2 () {
		menuObj2.color = new Color (0.16f,0.24f,0f,0.87f);
		menuObj1.color = new Color (0.63f,0.63f,0.63f,0.87f);
		SelectManager.instance.PlayBtnClickSound ();
		if (hasOpen2) {
			contentObj2.SetActive (true);
			contentObj1.SetActive (false);
		} else {
			// Builds one IndexCatchItem per catchMap entry under grid. The items are stored so
			// that OpenIndex can update their names after a language change.
			foreach(KeyValuePair<Wuping,int[]> pair in catchMap){
				GameObject obj = PrefabUtil.ProducePrefab (prefabObj);
				obj.transform.SetParent(grid);
				obj.transform.localScale = new Vector3 (1, 1, 1);
				obj.GetComponent<IndexCatchItem>().ShowCatch(pair.Key , pair.Value);
				items.Add(obj.GetComponent<IndexCatchItem>());
			}
			StartCoroutine (LazySelectTop ());

			contentObj2.SetActive (true);
			contentObj1.SetActive (false);
			hasOpen2 = true ;
		}
	}

	public override void ResetLangContext () {
		for (int i = 0; i < langTexts.Length; i++) {
			langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
		}

		endTipStrs = new string[] {LangUtil.GetValue(LangKey.HomeCatchTip1),LangUtil.GetValue(LangKey.HomeCatchTip2)};
		// Clamps tipCount in case the new string array is shorter than the old one.
		if (tipCount >= endTipStrs.Length) {
			tipCount = 0 ;
		}
		endTip.text = endTipStrs [tipCount];
	}
}
