using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bow button (ToolManager.toolGong, toolId 4); num is the arrows. Owning the bow (active
/// object) does not depend on arrows: it stays active at zero and is saved that way.
/// </summary>
public class ToolGong : MonoBehaviour
{
	public int num;
	public Image toolImage;
	public Text numText;

	private const int MaxArrow = 10;   //最多携带的箭

	/**
	 * 制作好了弓
	 **/
	public void SetToolGongEnable()
	{
		gameObject.SetActive(true);
		ShowNum();
	}

	/**
	 * 制作或捡起一支箭，拿不下了返回false
	 **/
	public bool AddArrow()
	{
		if (num >= MaxArrow) {
			return false;
		}
		num++;
		ShowNum();
		return true;
	}

	public void CutArrow()
	{
		num--;
		ShowNum();
	}

	public int GetArrowNum()
	{
		return num;
	}

	public void SetSaveDataEnable(int arrows)
	{
		num = arrows;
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
