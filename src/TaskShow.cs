/*
 * Renders task progress from a TaskParam as "current / total" in two sizes of UI row. Both switch
 * to green text and a more opaque back once currentNum reaches totalNum. TaskBigItem also shows
 * reward badges, difficulty stars and a description, and when not isHomeIndex it swaps between a
 * wait-save button and an ads button. Its SetNum, when a visible item reaches its total, hands the
 * rewards to HealthManager and may trigger an autosave. TaskSmallItem only shows progress and
 * picks one of two back widths.
 */
using UnityEngine.UI;
using UnityEngine;

public class TaskBigItem : MonoBehaviour
{
    public Image actionImage;
    public Image wpImage;
    public Text numText;
    public Text introText;
    public Image weatherImage;
    public GameObject goldObj;
    public GameObject shiwuObj;
    public GameObject waterObj;
    public GameObject tiliObj;
    public GameObject healthObj;
    public GameObject[] stars;
    public GameObject waitSaveBtn;
    public GameObject lookAdsBtn;
    public Image backImage;
    public Text waitSaveText;

    /// <summary>
    /// Set by SetActive and handed to LookAdTipManager by ChangeTaskNow; it stays 0 until SetActive
    /// has run.
    /// </summary>
    private int id;
    /// <summary>
    /// When true, waitSaveText, waitSaveBtn and lookAdsBtn are never touched by this class, so they
    /// may be left unassigned.
    /// </summary>
    public bool isHomeIndex;

    public void SetActive(Sprite action, Sprite wp, Sprite weather, TaskParam param,int id)
    {
        this.id = id;
        actionImage.sprite = action;
        wpImage.sprite = wp;
        numText.text = param.currentNum + " / "+param.totalNum;
        if (!isHomeIndex)
        {
            waitSaveText.text = LangUtil.GetValue(LangKey.WaitSave);
        }
        // An unfinished task gets white text, a 0.5 alpha back and lookAdsBtn. A finished one gets
        // green text, a 0.75 alpha back and waitSaveBtn.
        if (param.currentNum < param.totalNum)
        {
            numText.color = new Color(1f, 1f, 1f);
            if (!isHomeIndex)
            {
                waitSaveBtn.SetActive(false);
                lookAdsBtn.SetActive(true);
            }
            backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.5f);
        }
        else
        {
            numText.color = new Color(0f, 1f, 0f);
            if (!isHomeIndex)
            {
                waitSaveBtn.SetActive(true);
                lookAdsBtn.SetActive(false);
            }
            backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.75f);
        }
        introText.text = TaskUtil.GetTaskIntroduce(param);
        
        if (weather != null)
        {
            weatherImage.sprite = weather;
            weatherImage.enabled = true;
        }
        else
        {
            weatherImage.enabled = false;
        }
        // Each reward badge appears only for a value above zero, with "+N" written into the first
        // Text found among its children.
        if (param.addGoldRadish > 0)
        {
            goldObj.SetActive(true);
            goldObj.GetComponentInChildren<Text>().text = "+" + param.addGoldRadish;
        }
        else
        {
            goldObj.SetActive(false);
        }
        if (param.addShiwu > 0)
        {
            shiwuObj.SetActive(true);
            shiwuObj.GetComponentInChildren<Text>().text = "+" + param.addShiwu;
        }
        else
        {
            shiwuObj.SetActive(false);
        }
        if (param.addWater > 0)
        {
            waterObj.SetActive(true);
            waterObj.GetComponentInChildren<Text>().text = "+" + param.addWater;
        }
        else
        {
            waterObj.SetActive(false);
        }
        if (param.addTili > 0)
        {
            tiliObj.SetActive(true);
            tiliObj.GetComponentInChildren<Text>().text="+" + param.addTili;
        }
        else
        {
            tiliObj.SetActive(false);
        }
        if (param.addHealth > 0)
        {
            healthObj.SetActive(true);
            healthObj.GetComponentInChildren<Text>().text = "+" + param.addHealth;
        }
        else
        {
            healthObj.SetActive(false);
        }
        // Shows the first diff stars: a diff of 3 with five stars turns on stars 0 to 2. A diff at
        // or above the array length shows all of them, and 0 or less shows none.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < param.diff)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
        this.gameObject.SetActive(true);
    }
    public void ResetTextValue(TaskParam param)
    {
        introText.text = TaskUtil.GetTaskIntroduce(param);
    }
    public void SetNum(TaskParam param)
    {
        // Only a visible item is updated. Styling only ever moves to the finished look, so a count
        // that later drops below the total keeps green text.
        if (this.gameObject.activeSelf)
        {
            numText.text = param.currentNum + " / " + param.totalNum;
            if (param.currentNum >= param.totalNum)
            {
                numText.color = new Color(0f, 1f, 0f);
                if (!isHomeIndex)
                {
                    waitSaveBtn.SetActive(true);
                    lookAdsBtn.SetActive(false);
                }
                backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.75f);


                // Rewards are applied on every call made while the item is active and currentNum
                // is at or past totalNum. Gold is not passed here, and addTili goes to CostTineng
                // negated, so 5 is sent as -5.
                HealthManager.instance.AddShiwuEnery(param.addShiwu, param.addWater, param.addHealth,0);

                if (PrefsUtil.GetAutoSaveFinishTask() > 0) {
                    ExitManager.instance.AutoSaveGame(7f);
                }
                
                if (param.addTili > 0)
                {
                    HealthManager.instance.CostTineng(2, -param.addTili,false);
                }

                // Hides the badges just granted; goldObj is left as it was.
                shiwuObj.SetActive(false);
                waterObj.SetActive(false);
                tiliObj.SetActive(false);
                healthObj.SetActive(false);
            }
        }
    }
    public void SetHidden()
    {
        this.gameObject.SetActive(false);
    }

    public void ChangeTaskNow()
    {
        LookAdTipManager.instance.OpenChangeTaskTip(id);
    }
    public void ShowPointTip()
    {
        PointTipNewManager.instance.GiveThePointTip(this.GetComponent<RectTransform>(), PointTipTime.BitTime);
    }
}

public class TaskSmallItem : MonoBehaviour
{
    public RectTransform backRect;
    public Image actionImage;
    public Image wpImage;
    public Text numText;
    public Image weatherImage;
    public Image backImage;

    /// <summary>
    /// Back widths chosen by ifBigWidth in SetActive; only the width changes and the height is
    /// kept.
    /// </summary>
    private float bigWidth = 120;
    private float smallWidth = 95;

    public void SetActive(Sprite action, Sprite wp, Sprite weather, TaskParam param, bool ifBigWidth)
    {
        actionImage.sprite = action;
        wpImage.sprite = wp;
        numText.text = param.currentNum + " / " + param.totalNum;
        // Uses the same finished test as TaskBigItem but with 0.6 and 0.85 back alpha and no
        // buttons.
        if (param.currentNum < param.totalNum)
        {
            numText.color = new Color(1f, 1f, 1f);
            backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.6f);
        }
        else
        {
            numText.color = new Color(0f, 1f, 0f);
            backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.85f);
        }
        if (weather != null)
        {
            weatherImage.sprite = weather;
            weatherImage.enabled = true;
        }
        else
        {
            weatherImage.enabled = false;
        }
        if (ifBigWidth)
        {
            backRect.sizeDelta = new Vector2(bigWidth, backRect.sizeDelta.y);
        }
        else
        {
            backRect.sizeDelta = new Vector2(smallWidth,backRect.sizeDelta.y);
        }
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Like TaskBigItem.SetNum, it only moves to the finished look, but it grants nothing.
    /// </summary>
    public void SetNum(TaskParam param)
    {
        if (this.gameObject.activeSelf)
        {
            numText.text = param.currentNum + " / " + param.totalNum;
            if (param.currentNum >= param.totalNum)
            {
                numText.color = new Color(0f, 1f, 0f);
                backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, 0.85f);
            }
        }
    }
    public void SetHidden()
    {
        this.gameObject.SetActive(false);
    }
    public void ShowPointTip()
    {
        PointTipNewManager.instance.GiveThePointTip(this.GetComponent<RectTransform>(), PointTipTime.LittleTime);
    }
}
