// The ChoseLevel scene: one tile a level, the level detail with its reset dialog, the index pages,
// the recharge page (PurchaseManager beside IndexRechargeManager) and the tip banner.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class ChoseLevelScene
{
	/// <summary>
	/// Builds the level-select scene in code: every object is made through Prefabs under one
	/// Canvas, and the SelectManager and page fields are filled in as each object is created.
	/// </summary>
	public static void Build()
	{
		Transform canvas = Prefabs.Ui("Canvas", null).transform;
		// The AudioSource is added when the object is created; the three clips are then set on
		// SelectManager's own fields.
		GameObject selectObj = Prefabs.Obj("SelectManager", canvas, typeof(AudioSource));
		SelectManager select = selectObj.AddComponent<SelectManager>();
		Prefabs.Obj("ToGameManager", canvas).AddComponent<ToGameManager>();
		select.comeJiemianClip = Prefabs.Clip("Sound/comeJiemian");
		select.comBtnClickClip = Prefabs.Clip("Sound/btnClick");
		select.comCancelClip = Prefabs.Clip("Sound/cancel");
		// The gold count Text is a child of the Gold image, not of the canvas.
		select.goldText = Prefabs.Text("GoldNum", Prefabs.Image("Gold", canvas, "HomeUI/goldLuobo").transform);

		// The loop bound is the array length, so resizing the array changes how many tiles are
		// made. Level 2, for example, becomes object Level2 with sprite SceneUI/scene2 and
		// tile.level 2, matching its slot in sceneItems.
		select.sceneItems = new SceneItem[5];
		for (int level = 0; level < select.sceneItems.Length; level++)
		{
			SceneItem tile = Prefabs.Image("Level" + level, canvas, "SceneUI/scene" + level).gameObject.AddComponent<SceneItem>();
			tile.level = level;
			// Reads the Image that Prefabs.Image placed on the tile object itself.
			tile.sceneImage = tile.GetComponent<Image>();
			tile.textTitle = Prefabs.Text("Title", tile.transform);
			tile.lockObj = Prefabs.Image("Lock", tile.transform, "HomeUI/lock", false).gameObject;
			tile.dayNumObj = Prefabs.Image("Day", tile.transform, "HomeUI/dayNum", false).gameObject;
			// DayNum sits inside the Day badge and Price inside the Buy badge, so hiding a badge
			// also hides its text.
			tile.dayText = Prefabs.Text("DayNum", tile.dayNumObj.transform);
			tile.newObj = Prefabs.Image("New", tile.transform, "HomeUI/new", false).gameObject;
			tile.canOpenObj = Prefabs.Image("Buy", tile.transform, "HomeUI/goldLuobo", false).gameObject;
			tile.buyGoldText = Prefabs.Text("Price", tile.canOpenObj.transform);
			tile.notOpenObj = Prefabs.Image("NotOpen", tile.transform, "HomeUI/notOpen", false).gameObject;
			select.sceneItems[level] = tile;
		}
		select.mengban = Prefabs.Image("Mengban", canvas, "HomeUI/mengban", false).gameObject;

		Transform detail = Prefabs.Image("Detail", canvas, "HomeUI/detailBg", false).transform;
		select.detailObj = detail.gameObject;
		select.detailTitle = Prefabs.Text("Title", detail);
		select.detailImage = Prefabs.Image("Scene", detail, null);
		select.detailDay = Prefabs.Text("DayNum", detail);
		Transform reset = Prefabs.Image("ResetTip", detail, "HomeUI/tipBg", false).transform;
		select.resetTipObj = reset.gameObject;
		// Order: three detail labels, then three reset-dialog labels, then the five menu buttons
		// made by Menu.
		select.langTexts = new[] { Prefabs.Lang(LangKey.HasSurviceDay, detail), Prefabs.Lang(LangKey.Start, detail), Prefabs.Lang(LangKey.ResetLevel, detail),
			Prefabs.Lang(LangKey.ResetLevelTip, reset), Prefabs.Lang(LangKey.ResetLevelSure, reset), Prefabs.Lang(LangKey.ResetLevelCancel, reset),
			Menu("TinengBtn", LangKey.HomeTineng, canvas), Menu("ToolBtn", LangKey.HomeToolInfo, canvas), Menu("CatchBtn", LangKey.HomeCatchSkill, canvas),
			Menu("TrapBtn", LangKey.HomeTrapSkill, canvas), Menu("RechargeBtn", LangKey.Recharge, canvas) };

		IndexTineng tineng = Page<IndexTineng>("IndexTineng", canvas);
		tineng.grid = Grid(tineng, out tineng.scroRect);
		tineng.langTexts = new[] { Prefabs.Lang(LangKey.HomeTineng, tineng.transform) };
		IndexTool tool = Page<IndexTool>("IndexTool", canvas);
		tool.grid = Grid(tool, out tool.scroRect);
		tool.langTexts = new[] { Prefabs.Lang(LangKey.HomeToolInfo, tool.transform) };
		IndexCatch catchPage = Page<IndexCatch>("IndexCatch", canvas);
		catchPage.menuObj1 = Prefabs.Image("Tab1", catchPage.transform, "HomeUI/tab");
		catchPage.menuObj2 = Prefabs.Image("Tab2", catchPage.transform, "HomeUI/tab");
		catchPage.contentObj1 = Prefabs.Ui("Content1", catchPage.transform);
		catchPage.contentObj2 = Prefabs.Ui("Content2", catchPage.transform);
		// This grid sits under contentObj2 rather than directly under the page, as the other grids
		// do.
		catchPage.grid = Grid(catchPage.contentObj2.GetComponent<RectTransform>(), out catchPage.scroRect);
		catchPage.endTip = Prefabs.Text("EndTip", catchPage.transform);
		catchPage.langTexts = new[] { Prefabs.Lang(LangKey.HomeCatchSkill, catchPage.transform), Prefabs.Lang(LangKey.HomeCatchMethod, catchPage.menuObj1.transform),
			Prefabs.Lang(LangKey.HomeCatchRelation, catchPage.menuObj2.transform), Prefabs.Lang(LangKey.HomeCatchMethodInFloor, catchPage.contentObj1.transform),
			Prefabs.Lang(LangKey.HomeCatchMethodOnTree, catchPage.contentObj1.transform) };
		IndexTrap trap = Page<IndexTrap>("IndexTrap", canvas);
		trap.grid = Grid(trap, out trap.scroRect);
		trap.endTip = Prefabs.Text("EndTip", trap.transform);
		trap.langTexts = new[] { Prefabs.Lang(LangKey.HomeTrapSkill, trap.transform) };
		IndexRechargeManager recharge = Page<IndexRechargeManager>("RechargePage", canvas);
		recharge.langTexts = new[] { Prefabs.Lang(LangKey.Recharge, recharge.transform), Prefabs.Lang(LangKey.FirstRechargeGiveMap, recharge.transform) };
		// PurchaseManager shares the recharge page's GameObject.
		PurchaseManager purchase = recharge.gameObject.AddComponent<PurchaseManager>();
		purchase.productIds = new[] { "gold_luobo_60", "gold_luobo_200", "gold_luobo_500" };
		// Each label is named after its id and shows the part after the last underscore with a
		// plus sign, so gold_luobo_200 becomes +200.
		foreach (string id in purchase.productIds) Prefabs.Text(id, recharge.transform, "+" + id.Substring(id.LastIndexOf('_') + 1));
		// Listed in the same order as the five menu buttons in langTexts: tineng, tool, catch,
		// trap, recharge.
		select.indexs = new BaseIndex[] { tineng, tool, catchPage, trap, recharge };

		GameObject tipObj = Prefabs.Obj("ChoseTipManager", canvas, typeof(AudioSource));
		// The clip is set on the banner's AudioSource before ChoseTipManager is added.
		tipObj.GetComponent<AudioSource>().clip = Prefabs.Clip("Sound/gold");
		ChoseTipManager tip = tipObj.AddComponent<ChoseTipManager>();
		tip.backImage = Prefabs.Image("TipBack", tipObj.transform, "HomeUI/tipBg", false);
		tip.backRect = Prefabs.Rect(tip.backImage);
		tip.text = Prefabs.Text("Tip", tip.backImage.transform);
	}

	/// <summary>
	/// Returns the label, not the button; the menuBtn image exists only as the label's parent.
	/// </summary>
	static LangTextCls Menu(string name, LangKey key, Transform canvas)
	{
		return Prefabs.Lang(key, Prefabs.Image(name, canvas, "HomeUI/menuBtn").transform);
	}

	/// <summary>
	/// Every page is an indexBg image with T added. The BaseIndex constraint lets all five pages go
	/// into select.indexs.
	/// </summary>
	static T Page<T>(string name, Transform canvas) where T : BaseIndex
	{
		return Prefabs.Image(name, canvas, "HomeUI/indexBg", false).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Creates Scroll under the page with a ScrollRect, and Grid under Scroll. The ScrollRect comes
	/// back through scroll, and the grid Transform is the return value.
	/// </summary>
	static Transform Grid(Component page, out ScrollRect scroll)
	{
		scroll = Prefabs.Ui("Scroll", page.transform).AddComponent<ScrollRect>();
		return Prefabs.Ui("Grid", scroll.transform).transform;
	}
}
