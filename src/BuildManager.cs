/*
 * Runs the crafting panel. SelectBuild looks up a row's id in the static recipe table and fills
 * the material and stamina cells. SureBuild then checks tools, fire, stamina, bag space and
 * materials in turn before starting the work. Placeable buildings are handed to the player as a
 * prefab to position, while ActionManager switches to the confirm and cancel buttons. Everything
 * else starts at once through HandWupingManager and PeoplePlayer. The ReCount and SetSomeBuildHide
 * methods pass material, camp and map changes down to every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 建造面板：每一行是一个NeedCailiaoEnity(buildId = (int)BuildThing)，点击一行显示所需材料和体能，
/// 点击制作后放置建筑或者直接制作物品。配方表在buildEnitys里，场景中行的材料也按它来设置。
/// </summary>
public class BuildManager : MonoBehaviour {

	public static BuildManager instance;

	// 建造面板是否打开 (打开时屏蔽点击场景)
	public bool isOpen;
	public GameObject buildList;
	public NeedCailiaoEnity[] needCailiaoEnitys;

	// --- 详情
	public GameObject detailObj;
	public Image detailIcon;
	public Text detailName;
	public Text detailMsg;
	public CailiaoItem[] cailiaoItems;
	public TinengItem[] tinengItems;
	/// <summary>
	/// Set by SelectBuild and cleared by HideBuildList. SureBuild does nothing while it is null.
	/// </summary>
	private BuildEnity currentBuild;

	/// <summary>
	/// 配方：材料, 体能(2=体力), 是否需要石刀, 是否需要火。树藤线一次得到2个。
	/// 放到包里的东西需要背包有对应的空位。
	/// </summary>
	public static Dictionary<BuildThing, BuildEnity> buildEnitys = ListBuildEnitys ();

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	/**
	 * 打开建造面板
	 **/
	public void OpenBuildList () {
		// The panel stays closed while the player is busy, so a new build cannot start over work
		// in progress.
		if (PeoplePlayer.instance.DoingSomething ()) {
			return;
		}
		isOpen = true;
		detailObj.SetActive (false);
		buildList.SetActive (true);
		// Rows are refreshed on every opening, because stock may have changed while the panel was
		// closed.
		ReCountCailiaoIcons ();
		PeoplePlayer.instance.peopleSound.PlayJiemianBoard ();
	}

	public void CloseBuildList () {
		HideBuildList ();
		PeoplePlayer.instance.peopleSound.PlayCancelBoard ();
	}

	/// <summary>
	/// Shared by closing and by SureBuild. Only CloseBuildList plays the cancel sound.
	/// </summary>
	private void HideBuildList () {
		isOpen = false;
		currentBuild = null;
		detailObj.SetActive (false);
		buildList.SetActive (false);
	}

	/**
	 * 点击某一行 显示所需材料和体能
	 **/
	public void SelectBuild (int buildId) {
		BuildThing bt = (BuildThing)buildId;
		// buildId must be a key of buildEnitys, or the dictionary indexer throws.
		currentBuild = buildEnitys [bt];
		detailIcon.sprite = BuildUtil.GetBuildSprite (bt);
		detailName.text = BuildUtil.GetBuildName (bt);
		detailMsg.text = BuildUtil.GetBuildMsg (bt);
		int i = 0;
		// Cells are filled in the recipe's enumeration order, so cailiaoItems needs as many cells
		// as the longest recipe, which is ProtectFire with five materials.
		foreach (var c in currentBuild.needCailiao) {
			cailiaoItems [i].SetCailiaoEnable (c.Key, c.Value);
			i++;
		}
		// Cells past the end of this recipe are disabled, so a shorter recipe does not show the
		// previous one's leftovers.
		for (; i < cailiaoItems.Length; i++) {
			cailiaoItems [i].SetCailiaoDisable ();
		}
		i = 0;
		// AddBuild gives every recipe exactly one cost, stamina under key 2, so one tineng cell is
		// enabled and the rest are disabled.
		foreach (var n in currentBuild.needCost) {
			tinengItems [i].SetTinengEnable (n.Key, n.Value);
			i++;
		}
		for (; i < tinengItems.Length; i++) {
			tinengItems [i].SetTinengDisable ();
		}
		detailObj.SetActive (true);
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
	}

	/**
	 * 点击制作
	 * 建筑物先拿到手上放置，放好后扣除材料；工具和物品直接扣除材料，采集3秒后得到
	 **/
	public void SureBuild () {
		if (currentBuild == null) {
			return;
		}
		BuildThing bt = currentBuild.buildThing;
		if (PeoplePlayer.instance.DoingSomething ()) {
			return;
		}
		// 只能有一个的工具
		if (IfHaveOne (bt)) {
			LookTextManager.instance.ShowLookText (LangUtil.GetValue (LangKey.IHaveOne));
			return;
		}
		// A knife counts only while ToolDefaultManager's knife object is active, which is the same
		// test IfHaveOne uses for StoneKnife.
		if (currentBuild.needStoneKnife && !ToolDefaultManager.instance.knife.gameObject.activeSelf) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedStoneKnife);
			return;
		}
		// In the table, only the cooking recipes set needFire, and they need
		// PeoplePlayer.lastMyFire to be set.
		if (currentBuild.needFire && PeoplePlayer.instance.lastMyFire == null) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedFire);
			return;
		}
		for (int i = 0; i < tinengItems.Length; i++) {
			// Only the cells SelectBuild enabled are tested, each through its canBuild flag.
			if (tinengItems [i].gameObject.activeSelf && !tinengItems [i].canBuild) {
				LookImageManager.instance.ShowLookImage (ImageMsg.LoseTili);
				return;
			}
		}
		// For example, ShuLine has needPackageNum 2, so the bag must have room for two. Recipes
		// left at 0 skip this test.
		if (currentBuild.needPackageNum > 0 && HandWupingManager.instance.CheckPagIsFull (currentBuild.needPackageNum)) {
			LookImageManager.instance.ShowLookImage (ImageMsg.PackageFull);
			return;
		}
		// 缺少材料时会显示缺少的材料
		if (HandWupingManager.instance.CheckIfLoseCailiao (currentBuild.needCailiao)) {
			return;
		}
		// This runs for both branches below, with the recipe and PeoplePlayer.lastMyYingdi, before
		// the list closes.
		HandWupingManager.instance.SureBuildThing (currentBuild, PeoplePlayer.instance.lastMyYingdi);
		HideBuildList ();
		// A BuildThing with a prefab path in Constants.builds is carried and placed. Any other is
		// made on the spot.
		if (Constants.builds.ContainsKey (bt)) {
			PeoplePlayer.instance.ToReadyBuild (PrefabUtil.ProducePrefab (Constants.builds [bt]));
			// Switches the action buttons to confirm and cancel, with doingType 2 so they lead to
			// the build calls.
			ActionManager.instance.Build ();
		} else {
			HandWupingManager.instance.StartBuildThing ();
			PeoplePlayer.instance.ReadyStayBuild (bt);
		}
	}

	/// <summary>
	/// Six tools can be owned only once, each judged by whether its tool object is active. Every
	/// other BuildThing returns false and can be made again and again.
	/// </summary>
	private bool IfHaveOne (BuildThing bt) {
		if (BuildThing.StoneKnife.Equals (bt)) {
			return ToolDefaultManager.instance.knife.gameObject.activeSelf;
		}
		if (BuildThing.StoneAx.Equals (bt)) {
			return ToolDefaultManager.instance.ax.gameObject.activeSelf;
		}
		if (BuildThing.Wadiqi.Equals (bt)) {
			return ToolDefaultManager.instance.wadiqi.gameObject.activeSelf;
		}
		if (BuildThing.HighTool.Equals (bt)) {
			return ToolDefaultManager.instance.highTool.gameObject.activeSelf;
		}
		if (BuildThing.Gong.Equals (bt)) {
			return ToolManager.instance.toolGong.gameObject.activeSelf;
		}
		if (BuildThing.HandFire.Equals (bt)) {
			return ToolManager.instance.toolHuoba.gameObject.activeSelf;
		}
		return false;
	}

	/**
	 * 材料数量刷新
	 **/
	public void ReCountCailiaoBySingle (Wuping wp) {
		// Each ReCount variant only passes the change on to every row, and the row decides what to
		// show.
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			needCailiaoEnitys [i].CheckVisibleBySingle (wp);
		}
	}

	public void ReCountCailiaoByDetail (Dictionary<Wuping,int> cailiao) {
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			needCailiaoEnitys [i].CheckVisibleByCailiao (cailiao);
		}
	}

	// 进出营地 (营地仓库也算材料)
	public void ReCountCailiaoIcons () {
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			needCailiaoEnitys [i].CheckVisible ();
		}
	}

	// 进出火堆 得到或失去石刀
	public void ReCountCailiaoIconsByKnife () {
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			needCailiaoEnitys [i].CheckVisibleByKnife ();
		}
	}

	/**
	 * 每张地图可以建造的东西，海鲜大餐要得到大龙虾后才显示
	 **/
	public void SetSomeBuildHide (List<int> canBuild) {
		// A row stays hidden unless its buildId is in canBuild. For example, CookHaixianDacan
		// stays hidden even when listed in canBuild, as long as GetTaskEnd still returns 0.
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			bool show = canBuild.Contains (needCailiaoEnitys [i].buildId);
			if (show && needCailiaoEnitys [i].buildId == (int)BuildThing.CookHaixianDacan) {
				show = HideTaskManager.instance.GetTaskEnd (HideTask.CookHaixianDacan) >= 1;
			}
			needCailiaoEnitys [i].gameObject.SetActive (show);
		}
	}

	/// <summary>
	/// Shows the seafood dinner row whatever canBuild said, then runs CheckVisible so its material
	/// icons are current.
	/// </summary>
	public void SetLongxiaDinnerEnable () {
		for (int i = 0; i < needCailiaoEnitys.Length; i++) {
			if (needCailiaoEnitys [i].buildId == (int)BuildThing.CookHaixianDacan) {
				needCailiaoEnitys [i].gameObject.SetActive (true);
				needCailiaoEnitys [i].CheckVisible ();
			}
		}
	}

	/// <summary>
	/// Runs once, to fill the static buildEnitys before the class is first used.
	/// </summary>
	private static Dictionary<BuildThing, BuildEnity> ListBuildEnitys () {
		Dictionary<BuildThing, BuildEnity> map = new Dictionary<BuildThing, BuildEnity> ();
		// 建筑
		AddBuild (map, BuildThing.Fire, 40, false, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 1 }, { Wuping.FireGrass, 3 }, { Wuping.Shuzhi, 1 }, { Wuping.FireWood, 4 } });
		AddBuild (map, BuildThing.ProtectFire, 55, false, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 3 }, { Wuping.FireGrass, 3 }, { Wuping.Shuzhi, 1 }, { Wuping.FireWood, 4 }, { Wuping.BigLeaf, 4 } });
		AddBuild (map, BuildThing.GreenHouse, 150, false, false, new Dictionary<Wuping, int> { { Wuping.BigLeaf, 18 }, { Wuping.Tengtiao, 4 }, { Wuping.FloorTree, 1 } });
		AddBuild (map, BuildThing.StoneHouse, 250, false, false, new Dictionary<Wuping, int> { { Wuping.Shiban, 8 }, { Wuping.FloorTree, 2 }, { Wuping.Tengtiao, 4 } });
		AddBuild (map, BuildThing.YunshanLeafHouse, 200, false, false, new Dictionary<Wuping, int> { { Wuping.YunshanLeaf, 12 }, { Wuping.FloorTree, 1 }, { Wuping.Tengtiao, 4 } });
		AddBuild (map, BuildThing.Guolvqi, 60, true, false, new Dictionary<Wuping, int> { { Wuping.ZhuziTree, 3 }, { Wuping.FireGrass, 2 } });
		AddBuild (map, BuildThing.Lubiao, 30, false, false, new Dictionary<Wuping, int> { { Wuping.Shiban, 2 }, { Wuping.Shuzhi, 1 } });
		// 工具
		AddBuild (map, BuildThing.HandFire, 10, false, false, new Dictionary<Wuping, int> { { Wuping.FireWood, 1 }, { Wuping.Shuzhi, 1 } });
		AddBuild (map, BuildThing.StoneKnife, 30, false, false, new Dictionary<Wuping, int> { { Wuping.SharpStone, 1 }, { Wuping.HardLittleWood, 1 }, { Wuping.Tengtiao, 1 } });
		AddBuild (map, BuildThing.StoneAx, 50, false, false, new Dictionary<Wuping, int> { { Wuping.SharpStone, 2 }, { Wuping.HardLittleWood, 1 }, { Wuping.Tengtiao, 2 } });
		AddBuild (map, BuildThing.Wadiqi, 50, true, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 2 }, { Wuping.SharpStone, 1 }, { Wuping.Tengtiao, 1 } });
		AddBuild (map, BuildThing.HighTool, 80, true, false, new Dictionary<Wuping, int> { { Wuping.Shiban, 1 }, { Wuping.HardLittleWood, 2 }, { Wuping.ShuLine, 2 } });
		AddBuild (map, BuildThing.BambooFork, 30, true, false, new Dictionary<Wuping, int> { { Wuping.ZhuziTree, 1 } });
		AddBuild (map, BuildThing.Gong, 60, true, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 2 }, { Wuping.ShuLine, 2 } });
		AddBuild (map, BuildThing.Arrow, 20, true, false, new Dictionary<Wuping, int> { { Wuping.Shuzhi, 2 }, { Wuping.SharpStone, 1 } });
		// Three Tengtiao give two ShuLine, because AddBuild sets its result count to 2.
		AddBuild (map, BuildThing.ShuLine, 10, false, false, new Dictionary<Wuping, int> { { Wuping.Tengtiao, 3 } });
		AddBuild (map, BuildThing.BambooBox, 20, true, false, new Dictionary<Wuping, int> { { Wuping.ZhuziTree, 1 } });
		AddBuild (map, BuildThing.ShupiBox, 20, false, false, new Dictionary<Wuping, int> { { Wuping.Shupi, 2 }, { Wuping.Tengtiao, 1 } });
		// 陷阱
		AddBuild (map, BuildThing.SmallWaterTrap, 20, false, false, new Dictionary<Wuping, int> { { Wuping.Shuzhi, 2 }, { Wuping.Tengtiao, 1 } });
		AddBuild (map, BuildThing.SmallBirdTrap, 20, false, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 2 }, { Wuping.Tengtiao, 1 } });
		AddBuild (map, BuildThing.XiaTrap, 30, false, false, new Dictionary<Wuping, int> { { Wuping.YunshanLeaf, 4 }, { Wuping.Tengtiao, 2 } });
		AddBuild (map, BuildThing.BigWaterTrap, 40, true, false, new Dictionary<Wuping, int> { { Wuping.ZhuziTree, 1 }, { Wuping.Tengtiao, 4 }, { Wuping.ShuLine, 3 } });
		AddBuild (map, BuildThing.BigBirdTrap, 40, true, false, new Dictionary<Wuping, int> { { Wuping.HardLittleWood, 3 }, { Wuping.ShuLine, 3 } });
		AddBuild (map, BuildThing.StoneTrap, 30, false, false, new Dictionary<Wuping, int> { { Wuping.Shiban, 1 }, { Wuping.Shuzhi, 2 }, { Wuping.ShuLine, 1 } });
		AddBuild (map, BuildThing.BigAnimalTrap, 80, true, false, new Dictionary<Wuping, int> { { Wuping.FloorTree, 1 }, { Wuping.HardLittleWood, 4 }, { Wuping.ShuLine, 4 } });
		AddBuild (map, BuildThing.YeziTrap, 30, false, false, new Dictionary<Wuping, int> { { Wuping.Shiban, 2 }, { Wuping.YeziGuoshi, 1 }, { Wuping.ShuLine, 1 } });
		// 烹饪
		AddBuild (map, BuildThing.CookSenlinShanzhen, 20, false, true, new Dictionary<Wuping, int> { { Wuping.GrassMoguFresh, 2 }, { Wuping.LittleMeatFresh, 1 }, { Wuping.GrassZushun, 1 } });
		AddBuild (map, BuildThing.CookShengjiangHongmeiTang, 20, false, true, new Dictionary<Wuping, int> { { Wuping.Shengjiang, 1 }, { Wuping.GrassYecaomei, 3 } });
		AddBuild (map, BuildThing.CookWaterFish, 20, false, true, new Dictionary<Wuping, int> { { Wuping.FishMeatFresh, 2 }, { Wuping.Shengjiang, 1 } });
		AddBuild (map, BuildThing.CookTuziDunZushun, 20, false, true, new Dictionary<Wuping, int> { { Wuping.TuziObj, 1 }, { Wuping.GrassZushun, 2 } });
		AddBuild (map, BuildThing.CookSanjiDunMogu, 20, false, true, new Dictionary<Wuping, int> { { Wuping.SanjiBirdObj, 1 }, { Wuping.GrassMoguFresh, 2 } });
		AddBuild (map, BuildThing.CookFrogZhou, 20, false, true, new Dictionary<Wuping, int> { { Wuping.FrogMeatFresh, 2 }, { Wuping.Digua, 1 } });
		AddBuild (map, BuildThing.CookXunRou, 20, false, true, new Dictionary<Wuping, int> { { Wuping.BigMeatFresh, 2 }, { Wuping.FireWood, 2 } });
		AddBuild (map, BuildThing.CookShala, 20, false, true, new Dictionary<Wuping, int> { { Wuping.GrassYecaomei, 2 }, { Wuping.GrassJiaobai, 1 }, { Wuping.Yelvcao, 1 } });
		AddBuild (map, BuildThing.CookPidan, 20, false, true, new Dictionary<Wuping, int> { { Wuping.Houmianbao, 1 }, { Wuping.Niaodan, 2 }, { Wuping.LittleMeatFresh, 1 } });
		AddBuild (map, BuildThing.CookShanjiDunYeguo, 20, false, true, new Dictionary<Wuping, int> { { Wuping.SanjiBirdObj, 1 }, { Wuping.XianrenzhuGuoshi, 2 } });
		AddBuild (map, BuildThing.CookTurouDunYeguo, 20, false, true, new Dictionary<Wuping, int> { { Wuping.TuziObj, 1 }, { Wuping.Houmianbao, 1 } });
		AddBuild (map, BuildThing.CookWaterLuyu, 20, false, true, new Dictionary<Wuping, int> { { Wuping.SeaLuyuFresh, 1 }, { Wuping.Haicao, 1 } });
		AddBuild (map, BuildThing.CookSeaBirdDinner, 20, false, true, new Dictionary<Wuping, int> { { Wuping.HainiaoObj, 1 }, { Wuping.YeziGuorou, 1 }, { Wuping.Haicao, 1 } });
		AddBuild (map, BuildThing.CookZhusunDunYunai, 20, false, true, new Dictionary<Wuping, int> { { Wuping.YunaiFresh, 3 }, { Wuping.GrassZushun, 2 } });
		AddBuild (map, BuildThing.CookSercetPangxie, 20, false, true, new Dictionary<Wuping, int> { { Wuping.PangxieFresh, 2 }, { Wuping.YeziGuorou, 1 }, { Wuping.Haicao, 1 } });
		AddBuild (map, BuildThing.CookDelisLongxia, 20, false, true, new Dictionary<Wuping, int> { { Wuping.HaixiaFresh, 3 }, { Wuping.YeziGuorou, 1 } });
		AddBuild (map, BuildThing.CookHaixianDacan, 20, false, true, new Dictionary<Wuping, int> { { Wuping.DalongxiaFresh, 1 }, { Wuping.PangxieFresh, 1 }, { Wuping.SeaLuyuFresh, 1 }, { Wuping.HaixiaFresh, 1 } });
		AddBuild (map, BuildThing.CookMalaXiaolongxia, 20, false, true, new Dictionary<Wuping, int> { { Wuping.XiaolongxiaFresh, 3 }, { Wuping.Lajiao, 1 } });
		AddBuild (map, BuildThing.CookHexianhui, 20, false, true, new Dictionary<Wuping, int> { { Wuping.FishMeatFresh, 1 }, { Wuping.ShrimpMeat, 1 }, { Wuping.HuangshanFresh, 1 } });
		AddBuild (map, BuildThing.CookYeyaDunZushun, 20, false, true, new Dictionary<Wuping, int> { { Wuping.YeyaObj, 1 }, { Wuping.GrassZushun, 2 } });
		AddBuild (map, BuildThing.CookYeweiYunaiZhou, 20, false, true, new Dictionary<Wuping, int> { { Wuping.LittleMeatFresh, 1 }, { Wuping.YunaiFresh, 2 } });
		AddBuild (map, BuildThing.CookFengmiBing, 20, false, true, new Dictionary<Wuping, int> { { Wuping.Fengmi, 1 }, { Wuping.Digua, 2 } });
		AddBuild (map, BuildThing.CookFengmiJiang, 20, false, true, new Dictionary<Wuping, int> { { Wuping.Fengmi, 2 }, { Wuping.GrassYecaomei, 2 } });
		return map;
	}

	private static void AddBuild (Dictionary<BuildThing, BuildEnity> map, BuildThing bt, float tili, bool knife, bool fire, Dictionary<Wuping, int> cailiao) {
		BuildEnity be = new BuildEnity ();
		be.buildThing = bt;
		be.needCailiao = cailiao;
		// Key 2 is stamina, matching the stat ids in BuildUtil.tinengSpriteMap, and tili is its
		// amount.
		be.needCost = new Dictionary<int, float> { { 2, tili } };
		be.needStoneKnife = knife;
		be.needFire = fire;
		if (BuildThing.ShuLine.Equals (bt)) {
			be.buildResultNum = 2;
		}
		// The bag space needed equals what the build yields, so ShuLine needs 2 slots. Builds that
		// are neither ShuLine nor in stayBuildMap keep BuildEnity's default.
		if (BuildThing.ShuLine.Equals (bt) || Constants.stayBuildMap.ContainsKey (bt)) {
			be.needPackageNum = be.buildResultNum;
		}
		// Add throws on a repeated BuildThing, which would break the static table, so each
		// BuildThing may appear only once.
		map.Add (bt, be);
	}
}
