/*
 * Shows a scrolling list with one IndexTinengItem per key of BuildUtil.tinengSpriteMap. The items
 * are built from a prefab on the first OpenIndex only and are kept in items. Later opens reuse
 * that list, and when GameData.lang differs from lastLang they rewrite the header texts and each
 * item's text. The first open also scrolls the list to the top one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexTineng : BaseIndex
{
    public Transform grid;
    public ScrollRect scroRect;
	private string prefabObj = "Prefab/Home/IndexTinengItem";
	private List<IndexTinengItem> items = new List<IndexTinengItem>();
    public LangTextCls[] langTexts;

    public override void OpenIndex()
    {
		if (!hasOpen) {
			foreach (KeyValuePair<int,string[]> tinengPair in BuildUtil.tinengSpriteMap) {
				GameObject tinengObj = PrefabUtil.ProducePrefab (prefabObj);
				// SetParent keeps world scale by default, so the local scale is reset to 1 to undo
				// any change caused by the grid's own scale.
				tinengObj.transform.SetParent (this.grid);
				tinengObj.transform.localScale = new Vector3(1f,1f,1f);
				tinengObj.GetComponent<IndexTinengItem> ().ShowTineng(tinengPair.Key);
				items.Add (tinengObj.GetComponent<IndexTinengItem>());
			}
            ResetLangContext();
            this.lastLang = GameData.lang;
            hasOpen = true;
			this.gameObject.SetActive (true);
            StartCoroutine(LazySelectTop());
        } else {
            if (!GameData.lang.Equals(lastLang))
            {
                lastLang = GameData.lang;
                ResetLangContext();
                foreach (IndexTinengItem tione in items)
                {
                    tione.ShowTinengText();
                }
            }
			this.gameObject.SetActive (true);
        }
		 
    }

    private IEnumerator LazySelectTop()
    {
        // Waiting one frame lets the grid lay out its new children before (0, 1), the top end of
        // the scroll range, is set.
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
