using UnityEngine;

/// <summary>
/// 动物窝的基类。逃跑的动物进窝后frogGone为true，子类倒计时后让它重新出来；
/// 家(BaseHomeWupi)重新显示或隐藏时清掉它。
/// </summary>
public class BaseHome : MonoBehaviour {
	public bool frogGone;
}
