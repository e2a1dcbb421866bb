// The GamePlay scene: the camera with the day and night, the player with its hands, tools, sounds
// and anchors, the ground, and the canvas with the HUD, the panels and every manager that the play
// scripts read. The managers that restore a save (PlaceManager) are made last, so that their Start
// runs after the others' as the scene's execution order had it.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GamePlayScene
{
	public static void Build()
	{
		// The player is built first because the camera's follow script and the message manager's
		// speech bubble both take references to it; the canvas comes before PlaceManager so every
		// manager that PlaceManager's save restore reads already exists.
		PeoplePlayer player = BuildPlayer(null);
		BuildCamera(player);
		Transform canvas = BuildCanvas(player);
		Prefabs.Obj("PlaceManager", null).AddComponent<PlaceManager>();
		// Levels are 1-based, so level 1 reads maps[0]; level 0 or any level past the array's
		// length gets no edge walls at all.
		if (GameData.gameLevel > 0 && GameData.gameLevel <= maps.Length) BuildEdges(GameDataFileUtil.ReadPlaceDataFile("PlaceData/" + maps[GameData.gameLevel - 1]));
	}

	// The map file of each level, as its BasePlace reads it.
	static readonly string[] maps = { "Conglin", "Caoyuan", "Haidao", "Zaoze" };

	// The level's edge: four solid walls 10 units beyond the farthest objects of its map.
	static void BuildEdges(string[] lines)
	{
		// The bounds start at zero, so the origin is always inside the walls. A map whose objects
		// all lie at positive x still gets its left wall at x = -1.
		float minX = 0, maxX = 0, minZ = 0, maxZ = 0;
		foreach (string line in lines)
		{
			string[] v = line.Split(',');
			// Only rows with at least six comma fields are read, and rows starting with '#' are
			// skipped. Field 2 is taken as x and field 4 as z; a non-numeric value there makes
			// float.Parse throw and stops the build.
			if (v.Length < 6 || line.StartsWith("#")) continue;
			float x = float.Parse(v[2], CultureInfo.InvariantCulture), z = float.Parse(v[4], CultureInfo.InvariantCulture);
			// Example: a single object at x = 30, z = -5 gives minX = 0, maxX = 40, minZ = -15 and
			// maxZ = 5.
			minX = Math.Min(minX, x - 10); maxX = Math.Max(maxX, x + 10);
			minZ = Math.Min(minZ, z - 10); maxZ = Math.Max(maxZ, z + 10);
		}
		// Each wall is 2 thick and centred 1 beyond its bound, so its inner face lies on the
		// bound. The extra 4 on its length lets the walls overlap at the corners. For the example
		// above, the left wall sits at (-1, 0, -5) with size (2, 10, 24).
		Wall(new Vector3(minX - 1, 0, (minZ + maxZ) / 2), new Vector3(2, 10, maxZ - minZ + 4));
		Wall(new Vector3(maxX + 1, 0, (minZ + maxZ) / 2), new Vector3(2, 10, maxZ - minZ + 4));
		Wall(new Vector3((minX + maxX) / 2, 0, minZ - 1), new Vector3(maxX - minX + 4, 10, 2));
		Wall(new Vector3((minX + maxX) / 2, 0, maxZ + 1), new Vector3(maxX - minX + 4, 10, 2));
	}

	static void Wall(Vector3 center, Vector3 size)
	{
		// Edge walls are solid colliders, not triggers, so bodies cannot pass through them.
		GameObject go = Prefabs.Obj("Edge", null, typeof(BoxCollider));
		go.transform.position = center;
		go.GetComponent<BoxCollider>().size = size;
	}

	// The player: a 1x2x1 box on the ground, its hands, default tools, anchors, water button and sounds.
	// The Home scene's copy (ifHomeIndex) skips every play script.
	public static PeoplePlayer BuildPlayer(Transform parent, bool home = false)
	{
		// A Rigidbody that is not kinematic lets physics move the player and stop it at the edge
		// walls and other colliders.
		GameObject go = Prefabs.Obj("People", parent, typeof(Rigidbody), typeof(Animator));
		go.tag = Tags.Player;
		go.GetComponent<Rigidbody>().isKinematic = false;
		// The throwing clip lets go of the stone or fork a moment after it starts.
		go.GetComponent<Animator>().AddEvent(Anim.DoShooting, 0.3f, "ToThrowEnd");
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		// The capsule's centre is raised by one unit, so the shape rises from the object's origin
		// instead of being centred on it.
		body.center = new Vector3(0, 1, 0);
		// ifHomeIndex is set inside the Add callback, so it is already true on the Home scene's
		// copy before any other field is filled.
		PeoplePlayer p = Add<PeoplePlayer>(go, c => c.ifHomeIndex = home);
		Transform t = go.transform;
		p.shadow = Sprite("Shadow", t, "People/shadow");
		p.buttomLegs = new[] { Sprite("LegLeft", t, "People/leg"), Sprite("LegRight", t, "People/leg") };
		p.carrySprite = Sprite("Carry", t, null);
		p.throwStoneHand = Sprite("ThrowStoneHand", t, "People/stoneHand", false).gameObject;
		p.throwZuziHand = Sprite("ThrowZuziHand", t, "People/zuziHand", false).gameObject;
		p.throwGong = Sprite("ThrowGong", t, "People/gong", false).gameObject;
		// The closed and open looks are children of the gong hand, so hiding the hand hides both;
		// the closed one starts shown and the open one hidden.
		p.throwGongClose = Sprite("Close", p.throwGong.transform, "People/gongClose").gameObject;
		p.throwGongOpen = Sprite("Open", p.throwGong.transform, "People/gongOpen", false).gameObject;
		// Holds exactly the three throwing hands: stone, fork and gong. The torch hand and the
		// default tools are not in this array.
		p.handThings = new[] { p.throwStoneHand, p.throwZuziHand, p.throwGong };
		p.huobaHand = Sprite("HuobaHand", t, "People/huoba", false).gameObject;
		// The fire particles are a child of the torch hand, so they move and hide with it.
		p.huobaFireObj = Prefabs.Obj("HuobaFire", p.huobaHand.transform, typeof(EllipsoidParticleEmitter)).transform;
		p.huobaParticle = p.huobaFireObj.GetComponent<EllipsoidParticleEmitter>();
		// The water button lives under a separate "Buttons" holder at x = 0 and starts hidden.
		p.waterBtn = WorldButton("WaterBtn", Prefabs.Obj("Buttons", t).transform, 0, false);
		p.drinkWaterObj = Sprite("DrinkWater", t, "People/drinkWater", false).gameObject;
		p.waterBox = Sprite("WaterBox", t, null, false);
		p.meatObj = Sprite("Meat", t, null, false).gameObject;
		p.meatSprite = p.meatObj.GetComponent<SpriteRenderer>();
		p.eatObj = Sprite("Eat", t, null, false).gameObject;
		p.eatSprite = p.eatObj.GetComponent<SpriteRenderer>();
		p.enterWaterFollower = Sprite("EnterWater", t, "People/enterWater", false).gameObject;
		p.toolDefaultKnife = Sprite("ToolKnife", t, "People/knife", false).gameObject;
		p.toolDefaultAx = Sprite("ToolAx", t, "People/ax", false).gameObject;
		p.toolDefaultWadiqi = Sprite("ToolWadiqi", t, "People/wadiqi", false).gameObject;
		p.toolDefaultHigh = Sprite("ToolHigh", t, "People/highTool", false).gameObject;
		p.openThing = Sprite("OpenThing", t, "People/openThing", false).gameObject;
		p.mousePoint = Prefabs.Obj("MousePoint", t).transform;
		// Both points move with the player: the mouse point sits 0.5 to the side and 2 up, the
		// head point 2.5 up.
		p.mousePoint.localPosition = new Vector3(0.5f, 2, 0);
		p.headTopPoint = Prefabs.Obj("HeadTopPoint", t).transform;
		p.headTopPoint.localPosition = new Vector3(0, 2.5f, 0);
		p.peopleSound = Sound<PeopleSound>("PeopleSound", t);
		p.toolSound = Sound<ToolSound>("ToolSound", t);
		p.other2DSound = Sound<Other2DSound>("Other2DSound", t);
		// The Home copy stops here, so it never gets PlayerBeHidden or the aiming line and
		// throwables.
		if (home) return p;
		go.AddComponent<PlayerBeHidden>();
		BuildActionTail(t);
		return p;
	}

	// The aiming line (PeopleActionTail) and the stone, fork and arrow it throws from its start point.
	static void BuildActionTail(Transform player)
	{
		PeopleActionTail tail = Prefabs.Obj("ActionTail", player, typeof(LineRenderer)).AddComponent<PeopleActionTail>();
		tail.startPoint = Prefabs.Obj("StartPoint", tail.transform).transform;
		// The throws start one unit above the player's origin, because they are parented to this
		// point.
		tail.startPoint.localPosition = new Vector3(0, 1, 0);
		tail.points = new Transform[10];
		tail.floorTail = new Transform[10];
		// Ten line points and ten ground markers share one index; the markers start hidden.
		for (int i = 0; i < 10; i++)
		{
			tail.points[i] = Prefabs.Obj("Point" + i, tail.transform).transform;
			tail.floorTail[i] = Sprite("FloorTail" + i, tail.transform, "People/floorTail", false).transform;
		}
		tail.throwStone = Throw<ThrowStone>(Tags.ThrowStone, tail.startPoint, (c, sprite, shadow) => { c.childSprite = sprite; c.shadowSprite = shadow.transform; c.shadowSr = shadow; });
		tail.throwZuzi = Throw<ThrowZuzi>(Tags.ThrowZuzi, tail.startPoint, (c, sprite, shadow) => { c.childSprite = sprite; c.shadowSprite = shadow.transform; c.shadowSr = shadow; });
		tail.throwArrow = Throw<ThrowArrow>(Tags.ThrowArrow, tail.startPoint, (c, sprite, shadow) =>
		{
			c.childSprite = sprite;
			c.shadowSprite = shadow.transform;
			c.shadowSr = shadow;
			// Only the arrow also gets a ShootThing child under its sprite.
			c.shootThing = Prefabs.Obj("ShootThing", sprite).transform;
		});
	}

	// A thrown thing in flight: a small trigger box with a body, tagged so the water and animals know it.
	static T Throw<T>(string tag, Transform start, Action<T, Transform, SpriteRenderer> set) where T : Component
	{
		GameObject go = Prefabs.Obj(tag, start, typeof(Rigidbody), typeof(BoxCollider));
		go.tag = tag;
		// Kinematic plus trigger means the throw is moved by its script and only reports overlaps;
		// it never bounces off anything.
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.GetComponent<BoxCollider>().isTrigger = true;
		go.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		// The sprite and shadow are made inside the Add callback, so the script's references are
		// set before Throw returns. The sprite path follows the tag, for example "Throw/" plus
		// Tags.ThrowStone.
		T c = Add<T>(go, t => set(t, Sprite("Sprite", go.transform, "Throw/" + tag).transform, Sprite("Shadow", go.transform, "Throw/shadow")));
		// Each throw starts inactive under the start point and is shown only when thrown.
		go.SetActive(false);
		return c;
	}

	// The main camera looks straight down at the ground, so the screen shows x to the right and z up.
	public static void BuildCamera(PeoplePlayer player)
	{
		GameObject go = Prefabs.Obj("Main Camera", null, typeof(Camera));
		go.tag = "MainCamera";
		// A 90-degree turn about x points the camera down the -y axis, 10 units above the ground.
		go.transform.localRotation = Quaternion.Euler(90, 0, 0);
		go.transform.position = new Vector3(0, 10, 0);
		DayManager day = go.AddComponent<DayManager>();
		// The night mask and background are children of the camera, so they stay in view as it
		// moves.
		day.nightMask = Sprite("NightMask", go.transform, "Other/nightMask");
		day.backGround = Sprite("BackGround", go.transform, "Other/backGround");
		go.AddComponent<CameraMove>().player = player.transform;
		BoxCollider ground = Prefabs.Obj("Ground", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
		// The ground carries the Floor layer and the Floor tag, so both layer-masked rays and tag
		// checks can find it.
		ground.gameObject.layer = LayerMask.NameToLayer(Layers.Floor);
		ground.tag = Tags.Floor;
		// Centred at y = -1 with a height of 1, the ground box spans y -1.5 to -0.5 around its
		// object and 2000 units on x and z.
		ground.center = new Vector3(0, -1, 0);
		ground.size = new Vector3(2000, 1, 2000);
	}

	public static Transform BuildCanvas(PeoplePlayer player)
	{
		Transform canvas = Prefabs.Ui("Canvas", null).transform;
		Transform hud = Prefabs.Ui("Hud", canvas).transform;
		// Each Build step adds its HUD parts to hud and its full-screen panels to canvas. Later
		// steps are drawn over earlier ones, because later UI siblings render on top.
		BuildTools(hud);
		BuildHealth(canvas, hud);
		BuildActions(hud);
		BuildBag(canvas, hud);
		BuildBuild(canvas, hud);
		BuildTasks(canvas, hud);
		BuildMap(canvas, hud);
		BuildMessages(canvas, player);

		GameObject weather = Prefabs.Ui("WeatherManager", canvas);
		weather.AddComponent<AudioSource>();
		WeatherManager w = weather.AddComponent<WeatherManager>();
		w.rainObj = Prefabs.Obj("Rain", weather.transform, typeof(ParticleSystem));
		w.rainFlower = Prefabs.Obj("RainFlower", weather.transform, typeof(ParticleSystem));
		// Each rain array holds a single system, taken from the object made just above it; both
		// objects start hidden.
		w.rains = new[] { w.rainObj.GetComponent<ParticleSystem>() };
		w.rainFlowers = new[] { w.rainFlower.GetComponent<ParticleSystem>() };
		w.rainObj.SetActive(false);
		w.rainFlower.SetActive(false);

		// Sound gives the throw manager an AudioSource and its clip fields before the prefab
		// fields below are set.
		ThrowManager throwManager = Sound<ThrowManager>("ThrowManager", canvas);
		throwManager.stonePrefab = (GameObject)Resources.Load("Prefab/Throw/Stone");
		throwManager.zuziPrefab = (GameObject)Resources.Load("Prefab/Throw/Zuzi");
		throwManager.arrowPrefab = (GameObject)Resources.Load("Prefab/Throw/Arrow");
		throwManager.waterSlashPrefab = (GameObject)Resources.Load("Prefab/Throw/WaterSlash");
		Prefabs.Ui("FireManager", canvas).AddComponent<FireManager>();
		ScenePlayBackSound back = Sound<ScenePlayBackSound>("ScenePlayBackSound", canvas);
		back.audioClips = new[] { Prefabs.Clip("Sound/playBack1"), Prefabs.Clip("Sound/playBack2") };

		// The exit panel starts hidden. Resume and Back Menu are not stored, but their texts still
		// join the panel's language list through Label.
		Transform exit = Panel("Exit", canvas, "PlayUI/exitBg");
		ExitManager exitManager = Prefabs.Ui("ExitManager", canvas).AddComponent<ExitManager>();
		exitManager.exitObj = exit.gameObject;
		Label(exit, LangKey.ResumeGame, "ResumeBtn");
		exitManager.saveBtn = Label(exit, LangKey.SaveGame, "SaveBtn");
		Label(exit, LangKey.BackMenu, "BackMenuBtn");
		exitManager.saveAndQuitBtn = Label(exit, LangKey.SaveAndQuit, "SaveAndQuitBtn");
		Prefabs.Image("MenuBtn", hud, "PlayUI/menuBtn");

		UIManager ui = Prefabs.Ui("UIManager", canvas).AddComponent<UIManager>();
		ui.hideAfterBtn = Prefabs.Image("ShowBtn", canvas, "PlayUI/showBtn", false).gameObject;
		// Only the HUD root is listed, so the panels under the canvas are outside this list.
		ui.objs = new[] { hud.gameObject };
		return canvas;
	}

	// The torch, stone, fork and bow buttons (ToolManager) and the four default tools.
	static void BuildTools(Transform hud)
	{
		Transform bar = Prefabs.Ui("Tools", hud).transform;
		ToolManager tools = Prefabs.Ui("ToolManager", bar).AddComponent<ToolManager>();
		// The torch never calls the Num factory, so it has no count text; it gets a time image
		// instead.
		tools.toolHuoba = Tool<ToolHuoba>("ToolHuoba", bar, (c, i, n) => { c.toolImage = i; c.timeImage = Prefabs.Image("Time", c.transform, "PlayUI/huobaTime"); });
		tools.toolStone = Tool<ToolStone>("ToolStone", bar, (c, i, n) => { c.toolImage = i; c.numText = n(); });
		tools.toolZuzi = Tool<ToolZuzi>("ToolZuzi", bar, (c, i, n) => { c.toolImage = i; c.numText = n(); });
		tools.toolGong = Tool<ToolGong>("ToolGong", bar, (c, i, n) => { c.toolImage = i; c.numText = n(); });
		ToolDefaultManager defaults = Prefabs.Ui("ToolDefaultManager", bar).AddComponent<ToolDefaultManager>();
		// Because set is typed for ToolStone, each of the four default tools below is a ToolStone
		// component, each with its own image and count text.
		Action<ToolStone, Image, Func<Text>> set = (c, i, n) => { c.toolImage = i; c.numText = n(); };
		defaults.knife = Tool("ToolKnife", bar, set);
		defaults.ax = Tool("ToolAx", bar, set);
		defaults.wadiqi = Tool("ToolWadiqi", bar, set);
		defaults.highTool = Tool("ToolHigh", bar, set);
	}

	// The four bars (food, water, stamina, health), their floating changes, the day and the death panel.
	static void BuildHealth(Transform canvas, Transform hud)
	{
		// Index i ties each name to the same slot in tinengShows and tinengChanges: 0 food, 1
		// water, 2 stamina, 3 health.
		string[] names = { "Shiwu", "Water", "Tili", "Health" };
		GameObject go = Prefabs.Ui("HealthManager", hud);
		HealthManager h = Add<HealthManager>(go, c =>
		{
			c.tinengShows = new TiliNumShow[4];
			c.tinengChanges = new TinengChangeItem[4];
		});
		for (int i = 0; i < 4; i++)
		{
			Image bar = Prefabs.Image(names[i] + "Bar", go.transform, "PlayUI/bar" + names[i]);
			TiliNumShow show = Add<TiliNumShow>(bar.gameObject, c => { c.rectImage = bar; c.rect = Prefabs.Rect(bar); });
			show.showNum = Prefabs.Text("Num", bar.transform);
			h.tinengShows[i] = show;
			// The floating change icons start hidden and carry no sprite of their own.
			Image icon = Prefabs.Image(names[i] + "Change", go.transform, null, false);
			h.tinengChanges[i] = Add<TinengChangeItem>(icon.gameObject, c => { c.icon = icon; c.rect = Prefabs.Rect(icon); });
			h.tinengChanges[i].numText = Prefabs.Text("Num", icon.transform);
		}
		h.dayText = Prefabs.Text("Day", go.transform);
		Transform die = Panel("Die", canvas, "PlayUI/dieBg");
		h.dieObj = die.gameObject;
		h.dieText = Prefabs.Text("DieText", die);
		h.dieDayText = Prefabs.Text("DieDay", die);
		// The die panel's two buttons register their texts with HealthManager, not with a
		// PlayLangEnity.
		h.langTexts = new[] { Prefabs.Lang(LangKey.Reload, die), Prefabs.Lang(LangKey.GiveUp, die) };
	}

	// The action buttons on the right and the joystick on the left.
	static void BuildActions(Transform hud)
	{
		ActionManager a = Prefabs.Ui("ActionManager", hud).AddComponent<ActionManager>();
		// The throw and torch buttons start hidden and the fast-play button starts shown. The drop
		// button and the confirm/cancel group hang directly under the manager.
		a.normalBtns = Prefabs.Ui("NormalBtns", a.transform);
		// The throw button aims by the press point less its anchoredPosition: it sits at (0, 0) in
		// its group, which stands at the screen point 1150,150.
		((RectTransform)a.normalBtns.transform).anchoredPosition = new Vector2(1150, 150);
		a.throwBtn = Prefabs.Image("ThrowBtn", a.normalBtns.transform, "PlayUI/throwBtn", false).gameObject;
		Add<OnShootStayPressed>(a.throwBtn, c => c.moveArrow = Prefabs.Rect(Prefabs.Image("Arrow", a.throwBtn.transform, "PlayUI/throwArrow")));
		a.huobaBtn = Prefabs.Image("HuobaBtn", a.normalBtns.transform, "PlayUI/huobaBtn", false).gameObject;
		a.fastPlayBtn = Prefabs.Image("FastPlayBtn", a.normalBtns.transform, "PlayUI/fastPlayBtn").gameObject;
		a.dropBtn = Label(a.transform, LangKey.DropAway, "DropBtn");
		a.sureBtns = Prefabs.Ui("SureBtns", a.transform);
		Prefabs.Image("SureBtn", a.sureBtns.transform, "PlayUI/sureBtn");
		Prefabs.Image("CancelBtn", a.sureBtns.transform, "PlayUI/cancelBtn");

		RectTransform pad = Prefabs.Rect(Prefabs.Image("Joystick", hud, "PlayUI/moveBg"));
		// The joystick's centre at (150, 150) mirrors the throw group's position on the other
		// side.
		pad.anchoredPosition = new Vector2(150, 150);
		Image knob = Prefabs.Image("Knob", pad, "PlayUI/moveKnob");
		Add<MoveControl>(pad.gameObject, c =>
		{
			c.basePointer = Prefabs.Rect(Prefabs.Image("Base", pad, "PlayUI/moveBase"));
			c.movePointer = Prefabs.Rect(knob);
			// The pad and knob images are listed together; the Base pointer is created in the
			// callback, so it is the pad's last child.
			c.moveImages = new[] { pad.GetComponent<Image>(), knob };
		});
	}

	// The bag (HandWupingManager), the camp store (StoreWupingManager) and the chest (BaoxiangManager).
	static void BuildBag(Transform canvas, Transform hud)
	{
		GameObject bagBtn = Prefabs.Image("BagBtn", hud, "PlayUI/bagBtn").gameObject;
		Transform list = Panel("HandWupingList", canvas, "PlayUI/bagBg");
		HandWupingManager bag = Sound<HandWupingManager>("HandWupingManager", canvas, c =>
		{
			c.wupingNumText = Prefabs.Text("BagNum", bagBtn.transform);
			// Both count texts are named BagNum: one on the HUD button, one on the open list.
			c.wupingNumText2 = Prefabs.Text("BagNum", list);
			c.handWupingList = list.gameObject;
			c.gridParent = Prefabs.Ui("Grid", list).transform;
		});
		Transform filters = Prefabs.Ui("Filters", list).transform;
		bag.lookShiwuBtn = Label(filters, LangKey.Food, "FoodBtn", "PlayUI/filterBtn");
		bag.lookTrapBtn = Label(filters, LangKey.Trap, "TrapBtn", "PlayUI/filterBtn");
		bag.lookOtherBtn = Label(filters, LangKey.Other, "OtherBtn", "PlayUI/filterBtn");
		Transform btns = Prefabs.Ui("Actions", list).transform;
		bag.dropBtn = Label(btns, LangKey.DropAway, "DropBtn");
		bag.storeBtn = Label(btns, LangKey.StoreOne, "StoreBtn");
		bag.storeAllBtn = Label(btns, LangKey.StoreAll, "StoreAllBtn");
		bag.closeBtn = Prefabs.Image("CloseBtn", list, "PlayUI/closeBtn").gameObject;
		bag.needFireBtn = Label(btns, LangKey.Kaoshu, "CookBtn");
		bag.eatBtn = Label(btns, LangKey.Eat, "EatBtn");
		bag.putBtn = Label(btns, LangKey.PutOn, "PutBtn");
		bag.killBtn = Label(btns, LangKey.KillAnimal, "KillBtn");
		bag.putWaterBtn = Label(btns, LangKey.Guanshui, "PutWaterBtn");
		bag.dropWaterBtn = Label(btns, LangKey.Daodiao, "DropWaterBtn");
		bag.guolvWaterBtn = Label(btns, LangKey.Guolv, "GuolvWaterBtn");
		bag.putOtherBtn = Label(btns, LangKey.PutOn, "PutOtherBtn");
		bag.openBtn = Label(btns, LangKey.Open, "OpenBtn");
		bag.drinkWaterBtn = Label(btns, LangKey.Drink, "DrinkWaterBtn");
		// Every child of the Actions group is hidden, which covers all thirteen labelled buttons
		// above. The close button sits under the list itself and stays shown.
		for (int i = 0; i < btns.childCount; i++) btns.GetChild(i).gameObject.SetActive(false);

		Transform store = Panel("StoreWupingList", canvas, "PlayUI/storeBg");
		StoreWupingManager s = Prefabs.Ui("StoreWupingManager", canvas).AddComponent<StoreWupingManager>();
		s.storeWupingList = store.gameObject;
		s.gridParent = Prefabs.Ui("Grid", store).transform;
		s.storeNumText = Prefabs.Text("StoreNum", store);
		s.getUpBtn = Label(store, LangKey.GetUp, "GetUpBtn");
		// The store's Get Up button starts hidden, while the store panel itself starts hidden
		// through Panel.
		s.getUpBtn.SetActive(false);

		Transform chest = Panel("BaoxiangList", canvas, "PlayUI/baoxiangBg");
		BaoxiangManager chestManager = Prefabs.Ui("BaoxiangManager", canvas).AddComponent<BaoxiangManager>();
		chestManager.baoxiangList = chest.gameObject;
		chestManager.gridParent = Prefabs.Ui("Grid", chest).transform;
	}

	// The build list: one row a recipe of BuildManager.buildEnitys, then the selected recipe's detail.
	static void BuildBuild(Transform canvas, Transform hud)
	{
		Prefabs.Image("BuildBtn", hud, "PlayUI/buildBtn");
		Transform list = Panel("BuildList", canvas, "PlayUI/buildBg");
		BuildManager build = Prefabs.Ui("BuildManager", canvas).AddComponent<BuildManager>();
		build.buildList = list.gameObject;
		Transform rows = Prefabs.Ui("Rows", list).transform;
		// Rows are indexed in the enumeration order of buildEnitys.Values, and the array is sized
		// by its count, so every recipe gets exactly one slot.
		build.needCailiaoEnitys = new NeedCailiaoEnity[BuildManager.buildEnitys.Count];
		int r = 0;
		foreach (BuildEnity e in BuildManager.buildEnitys.Values)
		{
			// Each row is named after its recipe's buildThing value; buildId is that value's
			// integer.
			Image row = Prefabs.Image(e.buildThing.ToString(), rows, "PlayUI/buildRow");
			NeedCailiaoEnity need = Add<NeedCailiaoEnity>(row.gameObject, c =>
			{
				c.buildId = (int)e.buildThing;
				c.needKnife = e.needStoneKnife;
				c.needFire = e.needFire;
				c.images = new[] { row };
			});
			// The badge shows the fire icon when fire is needed, otherwise the knife icon, even
			// when both are needed. Recipes needing neither get no badge, so those fields stay
			// unset.
			if (e.needStoneKnife || e.needFire)
			{
				need.knifeBackImage = Prefabs.Image("KnifeBack", row.transform, "PlayUI/knifeBack");
				need.knifeIconImage = Prefabs.Image("KnifeIcon", need.knifeBackImage.transform, e.needFire ? "PlayUI/fireIcon" : "PlayUI/knifeIcon");
			}
			// One material child per needCailiao entry, named after its key and holding the key
			// and amount.
			need.cailiaos = new NeedCailiaoChildEnity[e.needCailiao.Count];
			int i = 0;
			foreach (var m in e.needCailiao)
			{
				Image back = Prefabs.Image(m.Key.ToString(), row.transform, "PlayUI/cailiaoBack");
				need.cailiaos[i++] = Add<NeedCailiaoChildEnity>(back.gameObject, c =>
				{
					c.needWpType = m.Key;
					c.needWpNum = m.Value;
					c.iconBackShadow = back;
					c.iconShadowImage = Prefabs.Image("Icon", back.transform, null);
				});
			}
			build.needCailiaoEnitys[r++] = need;
		}
		Transform detail = Prefabs.Image("Detail", list, "PlayUI/buildDetailBg", false).transform;
		build.detailObj = detail.gameObject;
		build.detailIcon = Prefabs.Image("Icon", detail, null);
		build.detailName = Prefabs.Text("Name", detail);
		build.detailMsg = Prefabs.Text("Msg", detail);
		// The detail panel has five fixed material slots, Cailiao1 to Cailiao5, whatever the
		// number of materials a recipe needs.
		build.cailiaoItems = new CailiaoItem[5];
		for (int i = 0; i < build.cailiaoItems.Length; i++)
		{
			Image icon = Prefabs.Image("Cailiao" + (i + 1), detail, null);
			build.cailiaoItems[i] = Add<CailiaoItem>(icon.gameObject, c => c.cailiaoImage = icon);
			build.cailiaoItems[i].cailiaoNum = Prefabs.Text("Num", icon.transform);
		}
		Image tineng = Prefabs.Image("Tineng", detail, null);
		// There is a single stamina-cost item, so tinengItems always holds one entry.
		build.tinengItems = new[] { Add<TinengItem>(tineng.gameObject, c => c.tinengImage = tineng) };
		build.tinengItems[0].tinengNum = Prefabs.Text("Num", tineng.transform);
		Label(detail, LangKey.Make, "MakeBtn");
		Prefabs.Lang(LangKey.NeedCailiao, detail);
		Prefabs.Lang(LangKey.NeedTineng, detail);
	}

	// Three task slots: the cards on the task board and the small ones in the HUD.
	static void BuildTasks(Transform canvas, Transform hud)
	{
		Transform board = Panel("TaskBoard", canvas, "PlayUI/taskBg");
		TaskManager tasks = Prefabs.Ui("TaskManager", canvas).AddComponent<TaskManager>();
		tasks.taskBoard = board.gameObject;
		Transform small = Prefabs.Ui("Tasks", hud).transform;
		tasks.newTaskTimeText = Prefabs.Text("NewTaskTime", small);
		// Shown with the timer while a slot is free: LookAdTipManager.OpenNewTaskTip.
		Label(tasks.newTaskTimeText.transform, LangKey.GiveNewAd, "NewTaskBtn");
		tasks.newTaskTimeText.gameObject.SetActive(false);
		// Slot i's card on the board and its small HUD copy share index i in bigItems and
		// smallItems; both start hidden.
		tasks.bigItems = new TaskBigItem[3];
		tasks.smallItems = new TaskSmallItem[3];
		for (int i = 0; i < 3; i++)
		{
			Image back = Prefabs.Image("Task" + (i + 1), board, "PlayUI/taskCard", false);
			TaskBigItem big = Add<TaskBigItem>(back.gameObject, c => c.backImage = back);
			Transform t = big.transform;
			big.actionImage = Prefabs.Image("Action", t, null);
			big.wpImage = Prefabs.Image("Wuping", t, null);
			big.numText = Prefabs.Text("Num", t);
			big.introText = Prefabs.Text("Intro", t);
			big.weatherImage = Prefabs.Image("Weather", t, null);
			// Each reward icon is created with a Num text child, which the task card does not
			// store.
			big.goldObj = Reward("Gold", t);
			big.shiwuObj = Reward("Shiwu", t);
			big.waterObj = Reward("Water", t);
			big.tiliObj = Reward("Tili", t);
			big.healthObj = Reward("Health", t);
			big.stars = new GameObject[3];
			for (int s = 0; s < 3; s++) big.stars[s] = Prefabs.Image("Star" + (s + 1), t, "PlayUI/star").gameObject;
			big.waitSaveBtn = Prefabs.Image("WaitSave", t, "PlayUI/waitSave").gameObject;
			big.waitSaveText = Prefabs.Text("Text", big.waitSaveBtn.transform);
			big.lookAdsBtn = Label(t, LangKey.SwitchAd, "ChangeBtn");
			tasks.bigItems[i] = big;

			Image sback = Prefabs.Image("Task" + (i + 1), small, "PlayUI/taskSmall", false);
			TaskSmallItem smallItem = Add<TaskSmallItem>(sback.gameObject, c => { c.backImage = sback; c.backRect = Prefabs.Rect(sback); });
			smallItem.actionImage = Prefabs.Image("Action", smallItem.transform, null);
			smallItem.wpImage = Prefabs.Image("Wuping", smallItem.transform, null);
			smallItem.numText = Prefabs.Text("Num", smallItem.transform);
			smallItem.weatherImage = Prefabs.Image("Weather", smallItem.transform, null);
			tasks.smallItems[i] = smallItem;
		}

		Transform hideBoard = Panel("HideTaskBoard", canvas, "PlayUI/hideTaskBg");
		HideTaskManager hide = Prefabs.Ui("HideTaskManager", canvas).AddComponent<HideTaskManager>();
		hide.smallItemParent = Prefabs.Ui("HideTasks", hud).transform;
		hide.finishIconParent = Prefabs.Ui("FinishHideTasks", hud).transform;
		hide.bigBoard = hideBoard.gameObject;
		hide.bigBoardTitle = Prefabs.Text("Title", hideBoard);
		hide.bigBoardContent = Prefabs.Text("Content", hideBoard);
		hide.bigBoardIcon = Prefabs.Image("Icon", hideBoard, null);
	}

	// The small map (the arrow in the middle, icons around it) and the map panel it opens.
	static void BuildMap(Transform canvas, Transform hud)
	{
		RectTransform small = Prefabs.Rect(Prefabs.Image("SmallMap", hud, "PlayUI/smallMap"));
		// The small map is 200 by 100 and doubles as the icon parent, so map icons and the
		// position arrow are placed inside it.
		small.sizeDelta = new Vector2(200, 100);
		Transform ditu = Panel("Ditu", canvas, "PlayUI/dituBg");
		MapManager map = Prefabs.Ui("MapManager", canvas).AddComponent<MapManager>();
		map.iconParent = small;
		map.myPosIcon = Prefabs.Rect(Prefabs.Image("MyPos", small, "PlayUI/myPos"));
		map.dituObj = ditu.gameObject;
		// The full map image starts hidden; the lock and the find grid sit on the same panel.
		map.dituImage = Prefabs.Image("DituImage", ditu, null, false);
		// The lock is the BuyDituMap ad button: LookAdTipManager.OpenBuyDituTip.
		map.dituLockObj = Label(ditu, LangKey.BuyDituMap, "DituLock", "PlayUI/dituLock");
		map.findGrid = Prefabs.Ui("FindGrid", ditu).transform;
	}

	// The speech bubbles over the player, the item pop-ups, the hints, the tip banner, the hurt
	// flash and the ad dialog.
	static void BuildMessages(Transform canvas, PeoplePlayer player)
	{
		LookTextManager text = Prefabs.Ui("LookTextManager", canvas).AddComponent<LookTextManager>();
		text.lookObj = Prefabs.Image("LookText", canvas, "PlayUI/talkBg").gameObject;
		text.lookText = Prefabs.Text("Text", text.lookObj.transform);
		// The speech bubble takes the player's mouse point (0.5 to the side, 2 up) as its anchor.
		text.mousePoint = player.mousePoint;
		LookImageManager image = Prefabs.Ui("LookImageManager", canvas).AddComponent<LookImageManager>();
		image.lookObj = Prefabs.Image("LookImage", canvas, "PlayUI/talkBg").gameObject;
		image.lookImage = Prefabs.Image("Image", image.lookObj.transform, null);
		// One sprite per enum name, in declaration order, loaded from the folder plus that name.
		image.msgSprites = Sprites(typeof(ImageMsg), "LookImage/");
		LookImageFollowManager follow = Prefabs.Ui("LookImageFollowManager", canvas).AddComponent<LookImageFollowManager>();
		follow.followObj = Prefabs.Image("FollowImage", canvas, "PlayUI/followBg").gameObject;
		follow.followImage = Prefabs.Image("Image", follow.followObj.transform, null);
		follow.followSprites = Sprites(typeof(ImageFollowType), "FollowImage/");

		LookDetailNewManager detail = Prefabs.Ui("LookDetailNewManager", canvas).AddComponent<LookDetailNewManager>();
		detail.getSprite = Prefabs.Sprite("PlayUI/get");
		detail.costSprite = Prefabs.Sprite("PlayUI/cost");
		detail.needSprite = Prefabs.Sprite("PlayUI/need");
		detail.items = new TalkShowWupingItem[5];
		for (int i = 0; i < detail.items.Length; i++)
		{
			GameObject item = Prefabs.Ui("Detail" + (i + 1), detail.transform);
			detail.items[i] = Add<TalkShowWupingItem>(item, c =>
			{
				c.typeIcon = Prefabs.Image("Type", item.transform, null);
				c.icon = Prefabs.Image("Icon", item.transform, null);
				c.numText = Prefabs.Text("Num", item.transform);
				// The lose-alarm icon sits under a LookAdBtn holder that belongs to each detail
				// item.
				c.loseAlarmIcon = Prefabs.Image("LoseAlarm", Prefabs.Ui("LookAdBtn", item.transform).transform, "PlayUI/loseAlarm");
			});
		}

		Prefabs.Ui("DeyeTalkManager", canvas).AddComponent<DeyeTalkManager>();
		PointTipNewManager point = Prefabs.Ui("PointTipNewManager", canvas).AddComponent<PointTipNewManager>();
		point.pointRect = Prefabs.Rect(Prefabs.Image("PointTip", canvas, "PlayUI/pointTip"));
		GMManager gm = Sound<GMManager>("GMManager", canvas);
		// The GM tip banner starts hidden; its rect is kept for moving it.
		gm.backImage = Prefabs.Image("TipBack", gm.transform, "HomeUI/tipBg", false);
		gm.backRect = Prefabs.Rect(gm.backImage);
		gm.text = Prefabs.Text("Tip", gm.backImage.transform);
		BloodManager blood = Prefabs.Ui("BloodManager", canvas).AddComponent<BloodManager>();
		blood.bloodImage = Prefabs.Image("Blood", canvas, "PlayUI/blood");
		// The blood image starts fully transparent, so it shows nothing until its alpha is raised.
		blood.bloodImage.color = new Color(1, 1, 1, 0);

		Transform tip = Panel("AdTip", canvas, "PlayUI/adTipBg");
		LookAdTipManager ad = Prefabs.Ui("LookAdTipManager", canvas).AddComponent<LookAdTipManager>();
		ad.tipObj = tip.gameObject;
		ad.tipText = Prefabs.Text("Text", tip);
		ad.wpImage = Prefabs.Image("Wuping", tip, null);
		Label(tip, LangKey.LookAds, "LookAdBtn");
		Label(tip, LangKey.GiveUp, "GiveUpBtn");
	}

	// A script added with its fields set (nothing wakes while the scene or a prefab is being built).
	public static T Add<T>(GameObject go, Action<T> set) where T : Component
	{
		// set runs right after AddComponent and before Add returns, so the caller gets the script
		// with its fields already filled.
		T c = go.AddComponent<T>();
		set(c);
		return c;
	}

	static T Sound<T>(string name, Transform parent, Action<T> set = null) where T : Component
	{
		// Children of the canvas need a RectTransform, so the UI helper is used when the parent
		// already has one; a world object is made otherwise.
		GameObject go = parent is RectTransform ? Prefabs.Ui(name, parent) : Prefabs.Obj(name, parent);
		go.AddComponent<AudioSource>();
		return Add<T>(go, c =>
		{
			// Every clip the script plays is a blank placeholder named after its field.
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Prefabs.Clip("Sound/" + f.Name));
			// The clip fields are filled before the caller's setter runs, so the setter can
			// overwrite any of them.
			set?.Invoke(c);
		});
	}

	static T Tool<T>(string name, Transform bar, Action<T, Image, Func<Text>> set) where T : Component
	{
		// The tool's sprite path is its name, for example "PlayUI/ToolStone".
		Image i = Prefabs.Image(name, bar, "PlayUI/" + name);
		// The Num text is made only when the setter calls the factory, so tools without a count
		// get no text object.
		return Add<T>(i.gameObject, c => set(c, i, () => Prefabs.Text("Num", i.transform)));
	}

	static SpriteRenderer Sprite(string name, Transform parent, string sprite, bool active = true)
	{
		SpriteRenderer r = Prefabs.Obj(name, parent).AddComponent<SpriteRenderer>();
		r.sprite = Prefabs.Sprite(sprite);
		// An inactive renderer keeps its sprite, but its object and every child stay hidden until
		// it is turned on.
		r.gameObject.SetActive(active);
		return r;
	}

	// A button in the world: a box on the Button layer that PlayerBeHidden's ray finds by name,
	// below the camera that follows 1 unit above the player.
	public static GameObject WorldButton(string name, Transform parent, float x, bool active = true)
	{
		GameObject b = Prefabs.Obj(name, parent, typeof(BoxCollider));
		b.layer = LayerMask.NameToLayer(Layers.Button);
		// Offset 0.5 up and 1.5 along z from its parent, with a thin 0.9 x 0.2 x 0.9 box as its
		// ray target.
		b.transform.localPosition = new Vector3(x, 0.5f, 1.5f);
		b.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.2f, 0.9f);
		b.SetActive(active);
		return b;
	}

	static Transform Panel(string name, Transform canvas, string sprite)
	{
		// Every panel is an inactive image directly under the given parent.
		return Prefabs.Image(name, canvas, sprite, false).transform;
	}

	// A button with its text in the chosen language (set by the PlayLangEnity of its parent).
	static GameObject Label(Transform parent, LangKey key, string name, string sprite = "PlayUI/btn")
	{
		Image b = Prefabs.Image(name, parent, sprite);
		LangTextCls text = Prefabs.Lang(key, b.transform);
		// The first Label under a parent adds a PlayLangEnity with an empty list; each later one
		// appends to it. After the four exit buttons, the exit panel's list holds four texts.
		PlayLangEnity lang = parent.GetComponent<PlayLangEnity>() ?? Add<PlayLangEnity>(parent.gameObject, c => c.langTexts = new LangTextCls[0]);
		// Array.Resize copies into a new array one longer each time, then the new text goes in the
		// last slot.
		Array.Resize(ref lang.langTexts, lang.langTexts.Length + 1);
		lang.langTexts[lang.langTexts.Length - 1] = text;
		return b.gameObject;
	}

	static GameObject Reward(string name, Transform parent)
	{
		// The reward's sprite follows its name, for example "PlayUI/rewardGold".
		Image i = Prefabs.Image(name, parent, "PlayUI/reward" + name);
		Prefabs.Text("Num", i.transform);
		return i.gameObject;
	}

	static Sprite[] Sprites(Type names, string folder)
	{
		return Array.ConvertAll(Enum.GetNames(names), n => Prefabs.Sprite(folder + n));
	}
}
