/*
 * Lists each trap in trapMap with the Wuping entries it maps to, building IndexTrapItem rows on
 * the first OpenIndex. Later opens only refresh text, and only after a language change. Meanwhile
 * endTip rotates through three localized tips: Update counts tipPlayTime down, fades the text in
 * and out, and steps to the next tip every 8 seconds. ResetLangContext rebuilds the tip strings in
 * the current language, so Update depends on it having run, which the first OpenIndex ensures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexTrap : BaseIndex
{
    public Transform grid;
    public ScrollRect scroRect;
	private string prefabObj = "Prefab/Home/IndexTrapItem";
	private List<IndexTrapItem> items = new List<IndexTrapItem>();
    /// <summary>
    /// Each key is a trap, and its array holds the Wuping entries shown in that row's trapAnims
    /// slots; one row is built per key.
    /// </summary>
    private Dictionary<Wuping, Wuping[]> trapMap = new Dictionary<Wuping, Wuping[]>
    {
        {Wuping.SmallBirdTrap,new Wuping[]{Wuping.BirdObject,Wuping.LaoshuObj}},
        {Wuping.BigBirdTrap,new Wuping[]{Wuping.BirdObject,Wuping.SanjiBirdObj,Wuping.HainiaoObj,Wuping.YeyaObj}},
        {Wuping.SmallWaterTrap,new Wuping[]{Wuping.LittleFishMeat,Wuping.ShrimpMeat,Wuping.HaixiaFresh,Wuping.PangxieFresh,Wuping.HuangshanFresh}},
        {Wuping.XiaTrap,new Wuping[]{Wuping.ShrimpMeat,Wuping.XiaolongxiaFresh,Wuping.HuangshanFresh}},
        {Wuping.BigWaterTrap,new Wuping[]{Wuping.LittleFishMeat,Wuping.FishMeatFresh,Wuping.SeaLuyuFresh,Wuping.DalongxiaFresh,Wuping.JiayuFresh,Wuping.NianyuFresh}},
        {Wuping.StoneTrap,new Wuping[]{Wuping.TuziObj,Wuping.LaoshuObj,Wuping.SijiaosheObj}},
        {Wuping.BigAnimalTrap,new Wuping[]{Wuping.PigObj,Wuping.SanjiBirdObj,Wuping.HainiaoObj,Wuping.TuziObj}},
        {Wuping.YeziTrap,new Wuping[]{Wuping.YezixieFresh}},
    };

    public Text endTip;
    /// <summary>
    /// This is filled by ResetLangContext; tipCount indexes it and wraps to 0 at its length.
    /// </summary>
    private string[] endTipStrs;
    private int tipCount;
    /// <summary>
    /// Seconds left for the current tip; Update only runs the rotation while this is above 0.
    /// </summary>
    private float tipPlayTime = 8;
    public LangTextCls[] langTexts;

    private void Update()
    {
        if (tipPlayTime > 0)
        {
            tipPlayTime -= Time.deltaTime;
            // Alpha changes by 2 per second, so a tip fades in over 0.5 s and fades out over the
            // last 0.5 s. For example, at 60 fps each frame adds or removes about 0.033.
            if (tipPlayTime > 0.5f)
            {
                if (endTip.color.a < 1)
                {
                    endTip.color = new Color(1f, 1f, 1f, endTip.color.a + (Time.deltaTime * 2));
                }
            }
            else
            {
                if (endTip.color.a > 0)
                {
                    endTip.color = new Color(1f, 1f, 1f, endTip.color.a - (Time.deltaTime * 2));
                }
            }
            if (tipPlayTime <= 0)
            {
                // The index wraps: with 3 tips it goes 0, 1, 2, then back to 0.
                tipCount++;
                if (tipCount >= endTipStrs.Length)
                {
                    tipCount = 0;
                }
                endTip.text = endTipStrs[tipCount];
                tipPlayTime = 8;
            }
        }
    }

    public override void OpenIndex()
    {
        // Each open shows the current tip at full alpha and gives it 5 s instead of 8 before the
        // next one.
        endTip.color = new Color(1f, 1f, 1f, 1f);
        tipPlayTime = 5f;
        if (!hasOpen)
        {
            foreach(KeyValuePair<Wuping, Wuping[]> trapPair in trapMap)
            {
                GameObject trapObj = PrefabUtil.ProducePrefab(prefabObj);
                trapObj.transform.SetParent(this.grid);
                trapObj.transform.localScale = new Vector3(1f, 1f, 1f);
                trapObj.GetComponent<IndexTrapItem>().ShowTrap(trapPair.Key, trapPair.Value);
                items.Add(trapObj.GetComponent<IndexTrapItem>());
            }
            ResetLangContext();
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
                if (items.Count > 0)
                {
                    foreach (IndexTrapItem tione in items)
                    {
                        tione.ShowTrapText();
                    }
                }
            }
            this.gameObject.SetActive(true);
        }
    }

    private IEnumerator LazySelectTop()
    {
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
        endTipStrs = new string[]{
            LangUtil.GetValue(LangKey.HomeTrapTip1),LangUtil.GetValue(LangKey.HomeTrapTip2),LangUtil.GetValue(LangKey.HomeTrapTip3)
        };
        // A language change keeps the current position in the rotation, and the text is set now
        // rather than at the next step. The clamp only matters if the number of tips shrinks.
        if (tipCount >= endTipStrs.Length)
        {
            tipCount = 0;
        }
        endTip.text = endTipStrs[tipCount];
    }
}
