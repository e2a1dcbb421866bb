/*
 * Sets up one level's card and handles taps on it. Start reads the saved status of this level and
 * of any prerequisite levels from PrefsUtil. From these it picks one display state: held back by
 * prerequisites, locked without scene info, buyable, new, or playable with a day count. GoToDetail
 * then opens the level, buys it through BuyTheLevel, or shows a tip, based on the canGoDetail and
 * canBuy flags that Start left behind.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SceneItem : MonoBehaviour {
	public int level;
	public Text textTitle;
	public Text dayText;
	public Image sceneImage;
	public GameObject lockObj;
	public GameObject dayNumObj;
	private bool canGoDetail;
    private bool canBuy;

    public GameObject newObj;
    public GameObject canOpenObj;
    public GameObject notOpenObj;
    public Text buyGoldText;

    // Use this for initialization
    void Start () {
        // A prerequisite counts as unfinished while its status is below 2. For example,
        // prerequisites {1, 2} with statuses 2 and 1 make needReLock true.
        bool needReLock = false;
        if (Constants.sceneNeedFinishMap.ContainsKey(level)){
            for (int i = 0; i < Constants.sceneNeedFinishMap[level].Length; i++)
            {
                if (PrefsUtil.GetLevelStatus(Constants.sceneNeedFinishMap[level][i]) < 2)
                {
                    needReLock = true;
                    break;
                }
            }
        }
        int status = PrefsUtil.GetLevelStatus(level);
        // Branch order matters here, and this check runs before the buy check can set canBuy. A
        // level with unfinished prerequisites shows as not open when its status is negative, and
        // level 1 does so whatever its status.
        if (needReLock && (status < 0 || level == 1))
        {
            notOpenObj.SetActive(true);
            lockObj.SetActive(true);
            dayNumObj.SetActive(false);
            sceneImage.color = new Color(1f, 1f, 1f, 0.4f);
            textTitle.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        else if (level > 0 && !Constants.sceneInfoMap.ContainsKey(level))
        {
            lockObj.SetActive(true);
            dayNumObj.SetActive(false);
            sceneImage.color = new Color(1f, 1f, 1f, 0.26f);
            textTitle.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        else if(status == -1 && Constants.sceneBuyMap.ContainsKey(level))
        {
            canBuy = true;
            buyGoldText.text = Constants.sceneBuyMap[level] + string.Empty;
            canOpenObj.SetActive(true);
            lockObj.SetActive(true);
            dayNumObj.SetActive(false);
            sceneImage.color = new Color(1f, 1f, 1f, 0.4f);
            textTitle.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        else if (status == 0)
        {
            newObj.SetActive(true);
            canGoDetail = true;
            lockObj.SetActive(false);
            dayNumObj.SetActive(false);
            sceneImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            canGoDetail = true;
            lockObj.SetActive(false);
            if (level > 0)
            {
                int day = PrefsUtil.GetGameLevelDay(level);
                dayText.text = day + string.Empty;
                dayNumObj.SetActive(true);
            }
            else
            {
                dayNumObj.SetActive(false);
            }
            sceneImage.color = new Color(1f, 1f, 1f, 1f);
        }
    }

	public void GoToDetail(){
		if (canGoDetail) {
            if (level == 0)
            {
                ToGameManager.instance.ToTrainGame();
            }
            else
            {
                SelectManager.instance.OpenSceneDetail(level);
            }
		} else {
            // Taps on cards that cannot open only respond for levels in sceneBuyMap. With too
            // little gold the recharge tip shows; with enough gold the level is bought. Any other
            // such card shows the finish-earlier-task tip, and each tip lasts 3 s.
            if (Constants.sceneBuyMap.ContainsKey(level))
            {
                if (canBuy)
                {
                    // A price equal to the gold count is affordable; for example, a price of 50
                    // with 50 gold buys the level and leaves 0.
                    if (Constants.sceneBuyMap[level] > PrefsUtil.GetGoldLuoboNum())
                    {
                        ChoseTipManager.instance.ShowText(LangUtil.GetValue(LangKey.PleaseRecharge), 3f);
                    }
                    else
                    {
                        this.BuyTheLevel();
                    }
                }
                else
                {
                    ChoseTipManager.instance.ShowText(LangUtil.GetValue(LangKey.NeedFinishFrontTask), 3f);
                }
            }
		}
	}    

    private void BuyTheLevel()
    {
        if (Constants.sceneBuyMap.ContainsKey(level))
        {
            // The price is deducted by adding its negation. The card then switches to the same
            // look as status 0, and status 0 is saved so the next Start shows it as new.
            PrefsUtil.AddGoldLuoboNum(-Constants.sceneBuyMap[level]);
            newObj.SetActive(true);
            canGoDetail = true;
            canBuy = false;
            lockObj.SetActive(false);
            dayNumObj.SetActive(false);
            sceneImage.color = new Color(1f, 1f, 1f, 1f);
            canOpenObj.SetActive(false);
            textTitle.color = new Color(1f, 1f, 1f, 1f);            
            SelectManager.instance.ResetGoldNum();
            ChoseTipManager.instance.PlayGoldSound();
            PrefsUtil.SetLevelStatus(level, 0);
        }
    }

    private string GetSceneName()
    {
        if (level == 0)
        {
            return LangUtil.GetValue(LangKey.HomeSceneTraining);
        }
        else
        {
            if (Constants.sceneInfoMap.ContainsKey(level))
            {
                // Here any language other than Chinese and ChineseFt falls back to column 3.
                if (GameData.lang.Equals(Language.Chinese))
                {
                    // 简
                    return Constants.sceneInfoMap[level][1];
                }
                else if (GameData.lang.Equals(Language.ChineseFt))
                {
                    // 繁
                    return Constants.sceneInfoMap[level][2];
                }
                else
                {
                    return Constants.sceneInfoMap[level][3];
                }                
            }
            else
            {
                return LangUtil.GetValue(LangKey.HomeSceneDevelop);
            }
        }
    }

    public void SetSceneNameByLang()
    {
        textTitle.text = this.GetSceneName();
    }

    /// <summary>
    /// Hides the day count only when targetLevel is this card's level.
    /// </summary>
    public void SyncReWriteLevelNumData(int targetLevel)
    {
        if(targetLevel == level)
        {
            dayNumObj.SetActive(false);
        }
    }
}
