/*
 * Recharge page that shows and hides its own object, refreshes its localized labels only on first
 * open or after a language change, and shows a three-second failure message.
 */
using UnityEngine;

/// <summary>
/// 充值页，与 PurchaseManager 在同一物体上；商品按钮调用 PurchaseManager.OnPurchaseClicked。
/// </summary>
public class IndexRechargeManager : BaseIndex {

	public LangTextCls[] langTexts;

	public override void OpenIndex () {
		if (!hasOpen || !GameData.lang.Equals (lastLang)) {
			ResetLangContext ();
		}
		gameObject.SetActive (true);
	}

	public override void CloseIndex () {
		gameObject.SetActive (false);
	}

	public override void ResetLangContext () {
		for (int i = 0; i < langTexts.Length; i++) {
			langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
		}
		lastLang = GameData.lang;
		hasOpen = true;
	}

	public void BuyGoldFail () {
		ChoseTipManager.instance.ShowText (LangUtil.GetValue (LangKey.RechargeFailed), 3f);
	}
}
