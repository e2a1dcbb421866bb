using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bamboo fork button (ToolManager.toolZuzi, toolId 3); num is the forks carried. Owned means
/// the object is active; the count is set only by these methods, never in Awake or Start.
/// </summary>
public class ToolZuzi : MonoBehaviour
{
	public int num;
	public Image toolImage;
	public Text numText;

	private const int MaxZuzi = 5;   //最多携带的竹叉

	/**
	 * 制作或捡起一个竹叉，拿不下了返回false
	 **/
	public bool AddZuzi()
	{
		if (num >= MaxZuzi) {
			return false;
		}
		num++;
		ShowNum();
		return true;
	}

	public void SetToolZuziEnable()
	{
		gameObject.SetActive(true);
		ShowNum();
	}

	/**
	 * 扔出一个竹叉，扔完了按钮隐藏
	 **/
	public void CutZuzi()
	{
		num--;
		if (num <= 0) {
			gameObject.SetActive(false);
		}
		ShowNum();
	}

	public int GetZuziNum()
	{
		return num;
	}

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
