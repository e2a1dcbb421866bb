using UnityEngine;

/// <summary>
/// Holds the four default tools (stone knife, stone axe, digger, high tool). Each is a ToolStone
/// whose num is the uses left; a tool is owned while its object is active and breaks at zero.
/// </summary>
public class ToolDefaultManager : MonoBehaviour
{
	public static ToolDefaultManager instance;

	public ToolStone knife;
	public ToolStone ax;
	public ToolStone wadiqi;
	public ToolStone highTool;

	private const int MaxUse = 100;   //新工具的耐久

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		// 开局没有任何工具，读档时 PlaceManager 再激活
		knife.gameObject.SetActive(false);
		ax.gameObject.SetActive(false);
		wadiqi.gameObject.SetActive(false);
		highTool.gameObject.SetActive(false);
	}

	/**
	 * 制作完成，工具耐久是满的
	 **/
	public void SetKnifeEnable()
	{
		knife.SetSaveDataEnable(MaxUse);
		// 需要刀的制作面板跟着刷新
		BuildManager.instance.ReCountCailiaoIconsByKnife();
	}

	public void SetAxEnable()
	{
		ax.SetSaveDataEnable(MaxUse);
	}

	public void SetWadiqiEnable()
	{
		wadiqi.SetSaveDataEnable(MaxUse);
	}

	public void SetHighToolEnable()
	{
		highTool.SetSaveDataEnable(MaxUse);
	}

	/**
	 * 工具用坏了：提示并收起
	 **/
	public void ToolBroken(ToolStone tool)
	{
		BuildThing bt = BuildThing.HighTool;
		if (tool == knife) {
			bt = BuildThing.StoneKnife;
		} else if (tool == ax) {
			bt = BuildThing.StoneAx;
		} else if (tool == wadiqi) {
			bt = BuildThing.Wadiqi;
		}
		tool.gameObject.SetActive(false);
		LookTextManager.instance.ShowLookText(BuildUtil.GetBuildName(bt) + LangUtil.GetValue(LangKey.IsBroken));
		if (tool == knife) {
			BuildManager.instance.ReCountCailiaoIconsByKnife();
		}
	}
}
