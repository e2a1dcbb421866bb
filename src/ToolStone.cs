using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A counted tool button. As ToolManager.toolStone it holds the stones to throw; as one of
/// ToolDefaultManager's knife, ax, wadiqi and highTool it holds that tool's uses left. Owned means
/// the object is active; counts are set only by these methods, never in Awake or Start.
/// </summary>
public class ToolStone : MonoBehaviour
{
	public int num;
	public Image toolImage;
	public Text numText;

	private const int MaxStone = 10;   //最多携带的石头

	/**
	 * 捡起一块石头，拿不下了返回false
	 **/
	public bool AddStone()
	{
		if (num >= MaxStone) {
			return false;
		}
		num++;
		ShowNum();
		return true;
	}

	public void SetToolStoneEnable()
	{
		gameObject.SetActive(true);
		ShowNum();
	}

	/**
	 * 扔出一块石头，扔完了按钮隐藏
	 **/
	public void CutStone()
	{
		num--;
		if (num <= 0) {
			gameObject.SetActive(false);
		}
		ShowNum();
	}

	/**
	 * 默认工具的磨损，用完了工具损坏
	 **/
	public void CutStone(int wear)
	{
		num -= wear;
		if (num <= 0) {
			num = 0;
			ToolDefaultManager.instance.ToolBroken(this);
		}
		ShowNum();
	}

	public int GetStoneNum()
	{
		return num;
	}

	/**
	 * 读档或者制作完成：激活并设置数量
	 **/
	public void SetSaveDataEnable(int n)
	{
		num = n;
		gameObject.SetActive(true);
		ShowNum();
	}

	public void SetColorAlpha(float a)
	{
		toolImage.color = new Color(1f, 1f, 1f, a);
	}

	private void ShowNum()
	{
		numText.text = num.ToString();
	}
}
