/*
 * Tracks which hand tool the player has selected and keeps the tool buttons' highlight in step.
 * Ids are 0 for empty hands, 1 for the torch, and 2, 3 and 4 for the stone, zuzi and gong tools.
 * The torch goes straight to PeoplePlayer, while ids 0 and 2 to 4 go through Switch, which
 * toggles, dims and forwards the id.
 */
using UnityEngine;

public class ToolManager : MonoBehaviour
{
	/// <summary>
	/// The first instance becomes the singleton; later ones keep the existing reference but still
	/// run Awake.
	/// </summary>
	public static ToolManager instance;
	public int toolId = 0;

	public ToolHuoba toolHuoba;
	public ToolStone toolStone;
	public ToolZuzi toolZuzi;
	public ToolGong toolGong;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

		toolHuoba.gameObject.SetActive(false);
		toolStone.gameObject.SetActive(false);
		toolZuzi.gameObject.SetActive(false);
		toolGong.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		// At startup toolId is 0, so Switch(0) keeps 0 and dims every tool; the torch button is
		// then hidden.
		SwitchHuoba(0);
		ifShowHuoba(false);
	}

	public void SwitchHuoba(int id)
	{
		// The torch bypasses Switch, so toolId and the tool highlights stay as they were.
		if(id == 1)      //使用火把
		{
			if(PeoplePlayer.instance.ifSleeping())
				return;
			PeoplePlayer.instance.SwitchHandThing(1);
		}
		else
		{
			// Id 0 is never blocked here, so the player can always empty their hands.
			if(!PeoplePlayer.instance.CanHandThing() && id != 0)     //攀爬不允许切换道具
				return;
			
			// Below 10 stamina, ids 2 to 4 are refused; the torch and empty hands are not.
			if(HealthManager.instance.myTiliNum < 10f && id > 1)
			{
				LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
				return;
			}
			Switch(id);
		}
	}

	public void Switch(int id)
	{
		// The arrow check runs before the toggle, so a refused bow leaves toolId unchanged.
		if(id == 4 && toolGong.GetArrowNum()<1)
		{
			LookImageManager.instance.ShowLookImage(ImageMsg.NeedArrow);
			return;
		}
		// Choosing the current tool again deselects it: with toolId 3, Switch(3) gives 0 and
		// Switch(2) gives 2.
		if (toolId != id)
        {
            toolId = id;
        }
        else
        {
            toolId = 0;
        }
        if (toolId == 2)
        {
            //增加教学点
            if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 8 )
            {
                PointTipNewManager.instance.SetDisable();
            }
            toolStone.SetColorAlpha(1.0f);
            toolZuzi.SetColorAlpha(0.4f);
            toolGong.SetColorAlpha(0.4f);
        }
        else if (toolId == 3)
        {
            toolStone.SetColorAlpha(0.4f);
            toolZuzi.SetColorAlpha(1.0f);
            toolGong.SetColorAlpha(0.4f);
        }
		else if (toolId == 4)
        {
            // Only the bow branch dims the torch button as well.
            toolHuoba.SetColorAlpha(0.4f);
            toolStone.SetColorAlpha(0.4f);
            toolZuzi.SetColorAlpha(0.4f);
            toolGong.SetColorAlpha(1.0f);
        }
		else
        {
            toolStone.SetColorAlpha(0.4f);
            toolZuzi.SetColorAlpha(0.4f);
            toolGong.SetColorAlpha(0.4f);
        }
        // The resulting id, including 0 after a toggle-off, is what the player holds.
        PeoplePlayer.instance.SwitchHandThing(toolId);
    }

	public void ifShowHuoba(bool show)
	{
		if(show)           //显示火把按钮
		{
			toolHuoba.SetColorAlpha(1.0f);
			ActionManager.instance.ShowHuobaBtn();
		}
		else         //隐藏火把按钮
		{
			toolHuoba.SetColorAlpha(0.4f);
            ActionManager.instance.HideHuobaBtn();
		}
	}

	public int GetToolId()
	{
		return toolId;
	}

	/// <summary>
	/// Shows the torch button before selecting the torch, then enables its timer and scales it.
	/// </summary>
	public void GetHuobaStart()
	{
		ifShowHuoba(true);
		SwitchHuoba(1);
		toolHuoba.SetToolHuobaEnable();
		PeoplePlayer.instance.ChangeHuobaScale(true);
	}

	public void ResetHuobaTime()
	{
		toolHuoba.ResetHuobaTime();
	}

	public void BuildNewFire()
	{
		toolHuoba.BuildNewFire();
	}

	public void FastPlayHuoba(float leftTime)
	{
		toolHuoba.CutTime(leftTime);
	}
}
