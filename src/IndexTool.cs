/*
 * Builds a scrolling list on the first OpenIndex, with one IndexToolItem for each BuildThing in
 * btList, and keeps the items in items. Reopening only reactivates the panel. If GameData.lang has
 * changed since lastLang, it also refreshes the header texts and each item's text. CloseIndex just
 * deactivates the panel, so the built items survive between opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexTool : BaseIndex {
	public Transform grid;
    public ScrollRect scroRect;
    private string prefabObj = "Prefab/Home/IndexToolItem";
	private List<IndexToolItem> items = new List<IndexToolItem>();
    public LangTextCls[] langTexts;

    /// <summary>
    /// This is a fixed list of 25 entries, and their order here is the order of rows in the grid,
    /// since SetParent appends each new child last.
    /// </summary>
    private BuildThing[] btList = new BuildThing[]{
		BuildThing.Fire,BuildThing.HandFire,BuildThing.GreenHouse,BuildThing.StoneHouse,
		BuildThing.YunshanLeafHouse, BuildThing.Guolvqi,BuildThing.Lubiao
		,BuildThing.StoneKnife, BuildThing.StoneAx,BuildThing.Wadiqi, BuildThing.HighTool,BuildThing.BambooFork, BuildThing.Gong, BuildThing.Arrow
		,BuildThing.SmallWaterTrap, BuildThing.SmallBirdTrap, BuildThing.XiaTrap, BuildThing.BigWaterTrap, BuildThing.BigBirdTrap
		, BuildThing.StoneTrap, BuildThing.BigAnimalTrap, BuildThing.YeziTrap
		,BuildThing.ShuLine, BuildThing.BambooBox, BuildThing.ShupiBox
	};	

	public override void OpenIndex(){
        if (!hasOpen)
        {
            for (int i = 0; i < btList.Length; i++)
            {
                GameObject toolObj = PrefabUtil.ProducePrefab(prefabObj);
                toolObj.transform.SetParent(this.grid);
                // The scale is reset after SetParent, which by default preserves world scale and
                // can leave a local scale other than 1.
                toolObj.transform.localScale = new Vector3(1f, 1f, 1f);
                toolObj.GetComponent<IndexToolItem>().ShowTool(btList[i]);
                items.Add(toolObj.GetComponent<IndexToolItem>());
            }
            ResetLangContext();
            // Recording the language here lets later opens skip the text refresh while the
            // language is unchanged.
            this.lastLang = GameData.lang;
            hasOpen = true;
            this.gameObject.SetActive(true);
            StartCoroutine(LazySelectTop());
        }
        else
        {
            if (!GameData.lang.Equals(lastLang))
            {
                lastLang = GameData.lang;
                ResetLangContext();
                foreach (IndexToolItem tione in items)
                {
                    tione.ShowToolText();
                }
            }
            this.gameObject.SetActive(true);
        }
    }

    private IEnumerator LazySelectTop()
    {
        // A one-frame delay gives the grid time to lay out the new items before the list scrolls
        // to the top.
        yield return null;
        scroRect.normalizedPosition = new Vector2(0, 1);
    }

    public override void CloseIndex()
    {
        this.gameObject.SetActive(false);
    }

    public override void ResetLangContext()
    {
        for (int i = 0; i < langTexts.Length; i++)
        {
            langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
        }
    }
}
