using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The torch button (ToolManager.toolHuoba). Owned means the object is active; time is the fuel
/// left in whole seconds (saved as "ToolFire:"+time) and burns only while the torch is lit in hand.
/// </summary>
public class ToolHuoba : MonoBehaviour
{
	public int time;
	public Image toolImage;
	public Image timeImage;     //剩余燃料

	private const int MaxTime = 300;        //一支火把的燃料
	private const int BigTime = 100;        //燃料多于这个是大火
	private const int NewFireTime = 60;     //点一堆新火消耗的燃料
	private const int FastPlayMinTime = 30; //快进时燃料不会低于这个
	private float burnTime;
	private bool isBig;

	void Update()
	{
		// Fuel burns and the flame resizes only while the torch is in hand.
		if (!PeoplePlayer.instance.huobaHand.activeSelf) {
			return;
		}
		// 火焰大小跟着燃料变
		bool big = IfBigHuoba();
		if (big != isBig) {
			isBig = big;
			PeoplePlayer.instance.ChangeHuobaScale(big);
		}
		// 教学关的火不会熄灭
		if (GameData.gameLevel == 0) {
			return;
		}
		burnTime += Time.deltaTime;
		if (burnTime >= 1f) {
			// Subtracting keeps the leftover, so a 1.3 s build-up carries 0.3 s into the next
			// second.
			burnTime -= 1f;
			time--;
			ShowTime();
			if (time <= 0) {
				HuobaOut();
			}
		}
	}

	/**
	 * 手里拿着点燃的火把
	 **/
	public bool IfHuobaFire()
	{
		return gameObject.activeSelf && PeoplePlayer.instance.huobaHand.activeSelf && time > 0;
	}

	public bool IfBigHuoba()
	{
		// Fuel from 101 to 300 is a big flame; 100 and below is small.
		return time > BigTime;
	}

	/**
	 * 读档：恢复剩余燃料和火焰大小
	 **/
	public void SetSaveDataEnable(int t)
	{
		time = t;
		gameObject.SetActive(true);
		ShowTime();
		isBig = IfBigHuoba();
		PeoplePlayer.instance.ChangeHuobaScale(isBig);
	}

	public void SetColorAlpha(float a)
	{
		toolImage.color = new Color(1f, 1f, 1f, a);
	}

	/**
	 * 新做好的火把，燃料是满的
	 **/
	public void SetToolHuobaEnable()
	{
		time = MaxTime;
		burnTime = 0;
		isBig = true;   //GetHuobaStart 随后设置大火
		gameObject.SetActive(true);
		ShowTime();
	}

	/**
	 * 在火堆上重新点满火把
	 **/
	public void ResetHuobaTime()
	{
		time = MaxTime;
		burnTime = 0;
		ShowTime();
	}

	/**
	 * 用火把点了一堆新火，消耗燃料
	 **/
	public void BuildNewFire()
	{
		// Fuel can dip below 0 here: 50 left becomes -10, then HuobaOut sets it to 0.
		time -= NewFireTime;
		ShowTime();
		if (time <= 0) {
			HuobaOut();
		}
	}

	/**
	 * 快进时间：和火堆一样，快进不会让火把熄灭
	 **/
	public void CutTime(float leftTime)
	{
		if (time <= 0) {
			return;
		}
		// leftTime is truncated. With fuel 200, skipping 190 gives 10, which is raised to 30. Fuel
		// 20 stays 20 and is never raised above what it was.
		int left = time - (int)leftTime;
		if (left < FastPlayMinTime) {
			left = time < FastPlayMinTime ? time : FastPlayMinTime;
		}
		time = left;
		ShowTime();
	}

	/**
	 * 燃料用完：收起火把，按钮消失
	 **/
	private void HuobaOut()
	{
		time = 0;
		PeoplePlayer.instance.HuobaEndTime();
		gameObject.SetActive(false);
	}

	private void ShowTime()
	{
		timeImage.fillAmount = (float)time / MaxTime;
	}
}
