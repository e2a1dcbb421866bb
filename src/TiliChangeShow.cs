/*
 * Provides three small UI pieces built around numeric amounts. TiliNumShow draws a "value / total"
 * label and a bar whose width is proportional to the value. TinengChangeItem plays a one-second
 * floating "+N" or "-N" that fades in, rises and fades out before disabling itself. TinengItem
 * shows a cost and colours it green or red, setting canBuild, by comparing it with the matching
 * stock in HealthManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiliNumShow : MonoBehaviour
{
    public Text showNum;
    public RectTransform rect;
    public Image rectImage;

    private bool warning;

    private float initWidth = 80;
    private float initHeight = 14;

    private bool toDown = true;

    public void ShowTinengNum(float myTineng,float total)
    {
        // On zero, negative or zero-total input the bar is emptied and the text shows 0, without
        // dividing by zero.
        if (myTineng <= 0 || total <= 0)
        {
            showNum.text = "0" + " / " + (int)total;
            rect.sizeDelta = new Vector2(0, initHeight);
        }
        else 
        {
            // Clamping keeps the bar within initWidth: 30 of 120 gives 30 * 80 / 120 = 20, while
            // 150 of 120 gives the full 80. The label truncates, so 29.9 shows as 29.
            if (myTineng > total)
            {
                myTineng = total;
            }
            showNum.text = (int)myTineng + " / " + (int)total;
            float width = (myTineng * initWidth) / total;
            rect.sizeDelta = new Vector2(width, initHeight);
        }
    }
}

public class TinengChangeItem : MonoBehaviour
{
    public Image icon;
    public Text numText;
    public RectTransform rect;

    /// <summary>
    /// Seconds left in the one-second animation; 0 means idle, and Update does nothing then.
    /// </summary>
    private float time = 0;

    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;

            // During the first quarter second the alpha rises by 4 per second, stopping once it
            // reaches 0.9 or more; the last quarter second fades out the same way. The rise of 65
            // units per second moves the item about 65 in total.
            if (time > 0.75f)
            {
                if (icon.color.a < 0.9f)
                {
                    icon.color = new Color(1f, 1f, 1f, icon.color.a + Time.deltaTime * 4);
                    numText.color = new Color(numText.color.r, numText.color.g, numText.color.b, numText.color.a + Time.deltaTime * 4);
                }
            }
            if (time < 0.25f)
            {
                if (icon.color.a > 0)
                {
                    icon.color = new Color(1f, 1f, 1f, icon.color.a - Time.deltaTime * 4);
                    numText.color = new Color(numText.color.r, numText.color.g, numText.color.b, numText.color.a - Time.deltaTime * 4);
                }
            }
            rect.position += new Vector3(0, 65 * Time.deltaTime, 0);

            if (time <= 0)
            {
                SetDisable();
            }
        }
    }
    private void SetDisable()
    {
        time = 0;
        this.gameObject.SetActive(false);
    }
    public void SetEnable(Sprite render, float num, Vector3 pos)
    {
        icon.sprite = render;
        icon.color = new Color(1f, 1f, 1f, 0);
        // Positive values get a "+" and green, zero or negative ones red; both start at alpha 0 so
        // Update can fade them in. The (int) cast truncates, so 2.7 shows as +2.
        if (num > 0)
        {
            numText.text = "+" + (int)num;
            numText.color = new Color(0f, 1f, 0f, 0);
        }
        else
        {
            numText.text = "" + (int)num;
            numText.color = new Color(1f, 0f, 0f, 0);
        }
        rect.position = pos;
        time = 1;
        this.gameObject.SetActive(true);
    }
}

public class TinengItem : MonoBehaviour
{
    public Image tinengImage;
    public Text tinengNum;
    public bool canBuild = true;

    public void SetTinengEnable(int id, float num)
    {
        Sprite sp = BuildUtil.GetTinengSprite(id);
        tinengImage.sprite = sp;
        tinengNum.text = num + "";
        // Ids 0 to 3 compare against myShiwuNum, myWaterNum, myTiliNum and myHealthNum, and a cost
        // equal to the stock counts as enough. Any other id leaves the colour and canBuild from
        // the previous call, and canBuild is true by default.
        if (id == 0)
        {
            if (num <= HealthManager.instance.myShiwuNum)
            {
                tinengNum.color = new Color(0f, 1f, 0f, 1f);
                canBuild = true;
            }
            else
            {
                tinengNum.color = new Color(1f, 0f, 0f, 1f);
                canBuild = false;
            }
        }
        else if (id == 1)
        {
            if (num <= HealthManager.instance.myWaterNum)
            {
                tinengNum.color = new Color(0f, 1f, 0f, 1f);
                canBuild = true;
            }
            else
            {
                tinengNum.color = new Color(1f, 0f, 0f, 1f);
                canBuild = false;
            }
        }
        else if (id == 2)
        {
            if (num <= HealthManager.instance.myTiliNum)
            {
                tinengNum.color = new Color(0f, 1f, 0f, 1f);
                canBuild = true;
            }
            else
            {
                tinengNum.color = new Color(1f, 0f, 0f, 1f);
                canBuild = false;
            }
        }
        else if (id == 3)
        {
            if (num <= HealthManager.instance.myHealthNum)
            {
                tinengNum.color = new Color(0f, 1f, 0f, 1f);
                canBuild = true;
            }
            else
            {
                tinengNum.color = new Color(1f, 0f, 0f, 1f);
                canBuild = false;
            }
        }
        this.gameObject.SetActive(true);
    }
    public void SetTinengDisable()
    {
        this.gameObject.SetActive(false);
    }
}
