// The prefab builders, for the Resources paths that PrefabUtil.ProducePrefab is asked for, and the
// helpers that the scene builders share to make objects. Art is a blank placeholder named by path.
// World objects lie on the x-z ground under a camera looking down (screen up is world +z); a
// script's OnTrigger* gets a trigger box the player walks into, and its world buttons are boxes on
// the Button layer, side by side, two levels under the script that PlayerBeHidden hands them to.
using System;
using System.Collections.Generic;
using System.Reflection;
using RavingBots.Water2D;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
	public static void Register()
	{
		Engine.RegisterPrefab("Prefab/Home/HomeMusic", HomeMusic);
		Engine.RegisterPrefab("Prefab/Home/IOSManager", () => new GameObject("IOSManager", typeof(IOSManager)));
		Engine.RegisterPrefab("Prefab/Home/IndexTinengItem", () =>
		{
			IndexTinengItem item = Item<IndexTinengItem>(out Image icon, out Text name);
			item.tinengIcon = icon;
			item.tinengName = name;
			item.tinengInfo = Text("Info", item.transform);
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexToolItem", () =>
		{
			IndexToolItem item = Item<IndexToolItem>(out Image icon, out Text name);
			item.toolIcon = icon;
			item.toolName = name;
			item.toolInfo = Text("Info", item.transform);
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexCatchItem", () =>
		{
			IndexCatchItem item = Item<IndexCatchItem>(out Image icon, out Text name);
			item.catchIcon = icon;
			item.catchName = name;
			item.catchEnable = new GameObject[4];
			for (int i = 0; i < 4; i++) item.catchEnable[i] = Image("Method" + (i + 1), item.transform, "HomeUI/catchMethod" + (i + 1)).gameObject;
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexTrapItem", () =>
		{
			IndexTrapItem item = Item<IndexTrapItem>(out Image icon, out Text name);
			item.trapIcon = icon;
			item.trapName = name;
			item.trapAnims = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				item.trapAnims[i] = Image("Anim" + (i + 1), item.transform, null).gameObject;
				Text("Name", item.trapAnims[i].transform);
			}
			return item.gameObject;
		});

		foreach (KeyValuePair<float, string> p in PlaceConstants.prefabMap) Engine.RegisterPrefab(p.Value, () => Place(p.Key));
		foreach (KeyValuePair<Wuping, string> p in Constants.traps) Engine.RegisterPrefab(p.Value, () => Trap(p.Key));
		// waterPuts rebuild full boxes from these same paths.
		foreach (KeyValuePair<Wuping, string> p in Constants.otherPuts) Engine.RegisterPrefab(p.Value, () => PutBox(p.Key));
		foreach (KeyValuePair<Wuping, string> p in Constants.floorAnimal)
			Engine.RegisterPrefab(p.Value, () => Floor<BaseFloorWupi>(p.Key, "LookBtn", "FenjieBtn", "PickBtn").gameObject);
		foreach (KeyValuePair<BuildThing, string> p in Constants.builds) Engine.RegisterPrefab(p.Value, () => Build(p.Key));
		foreach (string name in new[] { "BrokenStone", "BrokenZuzi", "BrokenJian" })
			Engine.RegisterPrefab("Prefab/Build/" + name, () => Thing(name, null, "Place/" + name));
		Engine.RegisterPrefab("Prefab/Other/NightPoint", () => Thing("NightPoint", null, "Place/nightPoint", typeof(NightPoint)));
		foreach (int level in new[] { 1, 2, 3, 4 }) Engine.RegisterPrefab("Prefab/Sound/Scene" + level, () => SceneSound(level));
		// ThrowManager's pick-ups: what a thrown stone, fork or arrow becomes where it lands.
		foreach (ThrowThing t in Enum.GetValues(typeof(ThrowThing)))
			Engine.RegisterPrefab("Prefab/Throw/" + t.ToString().Substring("Throw".Length), () => Throw(t));
		Engine.RegisterPrefab("Prefab/Throw/WaterSlash", () => Thing("WaterSlash", null, "Place/waterSlash"));

		Engine.RegisterPrefab("Prefab/UI/HandWupingItem", () =>
		{
			HandWupingItem item = Item<HandWupingItem>(out Image icon, out Text name);
			item.gameObject.AddComponent<Image>().sprite = Sprite("PlayUI/itemBack");
			item.itemHeader = icon;
			item.itemName = name;
			item.itemNum = Text("Num", item.transform);
			item.addShiwuObj = Badge("AddShiwu", item.transform, out item.addShiwuNum);
			item.addWaterObj = Badge("AddWater", item.transform, out item.addWaterNum);
			item.addHealthObj = Badge("AddHealth", item.transform, out item.addHealthNum);
			return item.gameObject;
		});
		foreach (Type entry in new[] { typeof(HideTaskSmallItem), typeof(FinishHideTaskIcon), typeof(ItemShowIcon), typeof(FindWupingItem) })
			Engine.RegisterPrefab("Prefab/UI/" + entry.Name, () =>
			{
				GameObject go = Ui(entry.Name, null);
				Wire(go.AddComponent(entry), Image("Icon", go.transform, null), Text("Text", go.transform));
				return go;
			});
	}

	static GameObject HomeMusic()
	{
		GameObject go = new GameObject("HomeMusic");
		AudioSource music = go.AddComponent<AudioSource>();
		music.clip = Clip("Sound/homeMusic");
		music.loop = true;
		music.Play();
		return go;
	}

	// A list entry of an index page: the script, its icon and its name.
	static T Item<T>(out Image icon, out Text name) where T : Component
	{
		GameObject go = Ui(typeof(T).Name, null);
		icon = Image("Icon", go.transform, null);
		name = Text("Name", go.transform);
		return go.AddComponent<T>();
	}

	// A food badge of a bag slot and its number.
	static GameObject Badge(string name, Transform parent, out Text num)
	{
		GameObject go = Image(name, parent, "PlayUI/" + name, false).gameObject;
		num = Text("Num", go.transform);
		return go;
	}

	// Sets each public field of c whose type one of the parts has (the first that fits).
	static void Wire(Component c, params object[] parts)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			foreach (object part in parts)
				if (part != null && f.FieldType.IsInstanceOfType(part))
				{
					f.SetValue(c, part);
					break;
				}
	}

	// Map objects by type code (PlaceConstants): 1-16 by the code, 100 + (int)Wuping the object
	// that gives that item, 250 + (int)Animals an animal's home.
	public static GameObject Place(float type)
	{
		switch ((int)type)
		{
			case 1: return Throw(ThrowThing.ThrowStone);
			case 2:
				BaoxiangWupi chest = Wupi<BaoxiangWupi>("Baoxiang", 2, "OpenBtn");
				chest.notOpenObj = Thing("NotOpen", chest.transform, "Place/baoxiang");
				chest.openObj = Off(Thing("Open", chest.transform, "Place/baoxiangOpen"));
				return chest.gameObject;
			case 3: return Water<SeaEnter>("Sea", 60, 20);
			case 4: return Water<ZaozeEnter>("Swamp", 40, 20);
			case 5: return Water<WaterEnter>("Pond", 12, 12);
			case 10: return Wupi<HideTaskTurtleHoleWupi>("TurtleHole", 3, "LookBtn").gameObject;
			case 11:
				HideTaskChuansanjiaMaroonedWupi marooned = Wupi<HideTaskChuansanjiaMaroonedWupi>("ChuansanjiaMarooned", 0);
				marooned.maroonedStone = Thing("MaroonedStone", marooned.transform, "Place/maroonedStone");
				HideTaskChuansanjiaEnity stuck = Chuansanjia(marooned.transform, "HelpCsjBtn");
				stuck.maroonedWupi = marooned;
				marooned.chuanSanjia = stuck.gameObject;
				return marooned.gameObject;
			case 12:
				HideTaskChuansanjiaFindThingWupi find = Wupi<HideTaskChuansanjiaFindThingWupi>("ChuansanjiaFindThing", 0);
				find.hideThing = Thing("HideThing", find.transform, "Place/hideThing");
				HideTaskChuansanjiaEnity finder = Chuansanjia(find.transform, "HelpFindBtn");
				finder.findThingWupi = find;
				find.chuanSanjia = finder.gameObject;
				return find.gameObject;
			case 13: return OldMan();
			case 14: return Dog();
			case 15: return SecretWater();
			case 16: return Fengmi();
		}
		if (type >= 250) return Home((Animals)(type - 250));
		Wuping wp = (Wuping)(type - 100);
		if (wp == Wuping.FloorTree || wp == Wuping.FloorStone) return Floor<BaseFloorWupi>(wp, "LookBtn", "FenjieBtn", "PickBtn").gameObject;
		if (wp == Wuping.WaterSignFloorStone)
		{
			HideTaskWaterSignStoneWupi sign = Floor<HideTaskWaterSignStoneWupi>(wp, "LookBtn", "PickBtn");
			sign.signObj = Off(Thing("Sign", sign.transform, "Place/waterSign"));
			return sign.gameObject;
		}
		if (wp == Wuping.ShuihuluHua) return Caiji<HideTaskShuihuluHuaWupi>(wp);
		if (wp == Wuping.BigShuihulu) return Caiji<BaseWaterMoveCaijiWupi>(wp);
		return Caiji<BaseCaijiWupi>(wp);
	}

	// Gatherables that differ from one item, no tool, gone once gathered: a leading digit is the
	// count; k stone knife, a stone axe, w digger, h high tool; b a before/after look, y a big leaf
	// that shakes while gathered (both stay in place once gathered).
	static readonly Dictionary<Wuping, string> gathers = new Dictionary<Wuping, string>
	{
		{ Wuping.BigLeaf, "2y" }, { Wuping.YunshanLeaf, "2y" }, { Wuping.FireGrass, "2" }, { Wuping.Tengtiao, "2" },
		{ Wuping.ZhuziTree, "a" }, { Wuping.Shupi, "kb" }, { Wuping.XianrenzhuGuoshi, "kb" }, { Wuping.Digua, "w" },
		{ Wuping.HoumianbaoGen, "w" }, { Wuping.Houmianbao, "hb" }, { Wuping.GrassYecaomei, "2b" }, { Wuping.YeziGuoshi, "b" },
	};

	static GameObject Caiji<T>(Wuping wp) where T : BaseCaijiWupi
	{
		T c = Wupi<T>(wp.ToString(), 2.5f, "CaijiBtn", "LookBtn");
		string g = gathers.TryGetValue(wp, out string s) ? s : "";
		c.wupingName = wp;
		c.caijiNum = g.Length > 0 && char.IsDigit(g[0]) ? g[0] - '0' : 1;
		c.needStoneKnife = g.Contains("k");
		c.needStoneAx = g.Contains("a");
		c.needWadiqi = g.Contains("w");
		c.needHighTool = g.Contains("h");
		c.isBeforeAfter = g.Contains("b");
		c.beforeAfterSpriteRender = c.GetComponent<SpriteRenderer>();
		c.beforeSprite = Sprite("Place/" + wp);
		c.afterSprite = Sprite("Place/" + wp + "After");
		if (g.Contains("y")) c.bigYezi = Thing("BigYezi", c.transform, "Place/" + wp + "Leaf").transform;
		c.caijiBtn = Btn(c.buttons, "CaijiBtn");
		c.lookBtn = Btn(c.buttons, "LookBtn");
		return c.gameObject;
	}

	// A thing that can be carried and put down (or broken down), with the footprint it is put by.
	static T Floor<T>(Wuping wp, params string[] buttons) where T : BaseFloorWupi
	{
		T f = Wupi<T>(wp.ToString(), 2.5f, buttons);
		f.wupingName = wp;
		f.lookBtn = Btn(f.buttons, "LookBtn");
		f.fenjieBtn = Btn(f.buttons, "FenjieBtn");
		f.pickBtn = Btn(f.buttons, "PickBtn");
		f.pickSprite = f.GetComponent<SpriteRenderer>();
		f.allSprites = new[] { f.pickSprite };
		f.boxInput = Footprint(f.transform, 1.5f);
		return f;
	}

	// Water: the trigger its script tells swimmers and thrown things by, and a solid bottom tagged
	// Water that water traps are put on (on the Water layer, which the player walks through).
	static GameObject Water<T>(string name, float x, float z) where T : MonoBehaviour
	{
		GameObject go = Thing(name, null, "Place/" + name, typeof(BaseStayWupi), typeof(T));
		go.tag = Tags.Water;
		Box(go, x, z);
		GameObject bottom = Obj("Bottom", go.transform);
		bottom.tag = Tags.Water;
		bottom.layer = LayerMask.NameToLayer(Layers.Water);
		Box(bottom, x, z, false);
		return go;
	}

	// The pangolin of the HelpChuansanjia task with its one button.
	static HideTaskChuansanjiaEnity Chuansanjia(Transform parent, string button)
	{
		GameObject go = Thing("Chuansanjia", parent, "Place/chuansanjia", typeof(Animator));
		Box(go, 3, 3);
		HideTaskChuansanjiaEnity e = go.AddComponent<HideTaskChuansanjiaEnity>();
		e.anim = go.GetComponent<Animator>();
		e.saveBtn = Buttons(go.transform, "Buttons", false, button);
		return e;
	}

	static GameObject OldMan()
	{
		HideTaskOldManWupi man = Wupi<HideTaskOldManWupi>("OldMan", 3);
		man.audioSource = man.gameObject.AddComponent<AudioSource>();
		man.audioSource.clip = Clip("Sound/oldManDie");
		man.buttons = Buttons(man.transform, "Buttons", true, "OldManWaterBtn", "OldManMaizangBtn");
		man.waterBtn = Off(Btn(man.buttons, "OldManWaterBtn"));
		man.maizaBtn = Off(Btn(man.buttons, "OldManMaizangBtn"));
		man.manLiveObj = Thing("ManLive", man.transform, "Place/oldManLive");
		man.manDieObj = Off(Thing("ManDie", man.transform, "Place/oldManDie"));
		man.fenmuObj = Off(Thing("Fenmu", man.transform, "Place/fenmu"));
		man.dogObj = Off(Thing("Dog", man.transform, "Place/dog"));
		man.drinkWaterObj = Off(Thing("DrinkWater", man.transform, "Place/drinkWater"));
		man.mousePoint = Obj("MousePoint", man.transform).transform;
		man.mousePoint.localPosition = new Vector3(0, 0, 1);
		return man.gameObject;
	}

	static GameObject Dog()
	{
		HideTaskDogWupi dog = Wupi<HideTaskDogWupi>("Dog", 3);
		dog.anim = dog.gameObject.AddComponent<Animator>();
		dog.rigbody = dog.gameObject.AddComponent<Rigidbody>();
		dog.rigbody.isKinematic = true;
		dog.buttons = Buttons(dog.transform, "Buttons", true, "DogWaterBtn", "DogMeatBtn", "DogBaozaBtn");
		dog.drinkWaterBtn = Off(Btn(dog.buttons, "DogWaterBtn"));
		dog.eatMeatBtn = Off(Btn(dog.buttons, "DogMeatBtn"));
		dog.baozaBtn = Off(Btn(dog.buttons, "DogBaozaBtn"));
		dog.drinkWaterObj = Off(Thing("DrinkWater", dog.transform, "Place/drinkWater"));
		dog.baozaObj = Off(Thing("Baoza", dog.transform, "Place/baoza"));
		return dog.gameObject;
	}

	// The dry pond of the SecretWater task: a marker stone put near each corner fills it.
	static GameObject SecretWater()
	{
		HideTaskWaterWupi water = Wupi<HideTaskWaterWupi>("SecretWater", 0);
		water.fourPoints = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			water.fourPoints[i] = Obj("Point" + i, water.transform).transform;
			water.fourPoints[i].localPosition = new Vector3(i % 2 == 0 ? -5 : 5, 0, i < 2 ? 5 : -5);
		}
		water.fullWaterObj = Off(Thing("FullWater", water.transform, "Place/secretWaterFull", typeof(WaterEnter), typeof(Water2DMaterialScaler)));
		Box(water.fullWaterObj, 8, 8);
		water.waterMesh = water.fullWaterObj.GetComponent<Water2DMaterialScaler>();
		water.emptyWaterObj = Thing("EmptyWater", water.transform, "Place/secretWaterEmpty", typeof(HideTaskEmptyWaterEnity));
		Box(water.emptyWaterObj, 8, 8, false);
		return water.gameObject;
	}

	// The TasteOfHoney task: the hive, and the stone the bees fly to (mifengLocalTarget) once three
	// flowers are put on it.
	static GameObject Fengmi()
	{
		HideTaskFengmiWupi fengmi = Wupi<HideTaskFengmiWupi>("Fengmi", 0);
		fengmi.mifengs = Thing("Mifengs", fengmi.transform, "Place/mifengs").transform;
		GameObject hive = Thing("Fengcao", fengmi.transform, "Place/fengcao");
		Box(hive, 3, 3);
		fengmi.fengcao = hive.AddComponent<HideTaskFengcaoEnity>();
		fengmi.fengcao.fengmiObj = Off(Thing("Fengmi", hive.transform, "Place/fengmiObj"));
		fengmi.fengcao.buttons = Buttons(hive.transform, "Buttons", false, "FengmiCaijiBtn");
		GameObject stone = Thing("FengmiStone", fengmi.transform, "Place/fengmiStone");
		stone.transform.localPosition = new Vector3(1.15f, 0, -3.07f);
		Box(stone, 2.5f, 2.5f);
		fengmi.fengmiStone = stone.AddComponent<HideTaskFengmiStoneEnity>();
		fengmi.fengmiStone.fengmiWupi = fengmi;
		fengmi.fengmiStone.flowObjs = Off(Thing("Flowers", stone.transform, "Place/shuihuluHuaPut"));
		fengmi.fengmiStone.buttons = Buttons(stone.transform, "Buttons", false, "FengmiLookBtn", "FengmiPutHuaBtn");
		return fengmi.gameObject;
	}

	// Each animal's AI, the tag its home, water and the throws know it by, its BaseHome (none: the
	// animal just appears at Home) and what catching it gives where the AI asks.
	static readonly Dictionary<Animals, (Type ai, string tag, Type home, Wuping catches)> animals = new Dictionary<Animals, (Type, string, Type, Wuping)>
	{
		{ Animals.Frog, (typeof(FrogAI), Tags.Frog, typeof(FrogHome), Wuping.FrogObject) },
		{ Animals.Fish, (typeof(FishAI), Tags.Fish, null, Wuping.FishMeatFresh) },
		{ Animals.Bird, (typeof(BirdAI), Tags.Bird, null, Wuping.BirdObject) },
		{ Animals.Tuzi, (typeof(TuziAI), Tags.Tuzi, typeof(TuziHome), Wuping.TuziObj) },
		{ Animals.Wolf, (typeof(WolfAI), Tags.Wolf, null, Wuping.WolfObj) },
		{ Animals.Sijiaoshe, (typeof(SijiaosheAI), Tags.Sijiaoshe, typeof(SijiaosheHome), Wuping.SijiaosheObj) },
		{ Animals.Liegou, (typeof(LiegouAI), Tags.Wolf, null, Wuping.LiegouObj) },
		{ Animals.Pangxie, (typeof(PangxieAI), Tags.Frog, typeof(PangxieHome), Wuping.PangxieFresh) },
		{ Animals.Yezixie, (typeof(YezixieAI), Tags.Tuzi, typeof(YezixieHome), Wuping.YezixieFresh) },
		{ Animals.Dalongxia, (typeof(FishAI), Tags.Fish, null, Wuping.DalongxiaFresh) },
		{ Animals.Daeyu, (typeof(FishAI), Tags.Fish, null, Wuping.DaeyuObj) },
		{ Animals.Yeya, (typeof(YeyaAI), Tags.Yeya, null, Wuping.YeyaObj) },
		{ Animals.Xiaolongxia, (typeof(HideTaskXiaolongxiaAI), Tags.Fish, null, Wuping.XiaolongxiaFresh) },
	};

	// An animal's home: the AI under it (awake from the start, with a trigger it senses by, a solid
	// body, and its CatchBtn for when it is dead) and the Home it appears at (the bird has none).
	static GameObject Home(Animals animal)
	{
		var a = animals[animal];
		BaseHomeWupi home = Obj(animal + "Home", null).AddComponent<BaseHomeWupi>();
		home.animal = animal;
		GameObject ai = Obj(animal.ToString(), home.transform, typeof(Rigidbody), typeof(SphereCollider), typeof(CapsuleCollider), typeof(Animator), typeof(AudioSource));
		ai.tag = a.tag;
		Rigidbody body = ai.GetComponent<Rigidbody>();
		body.isKinematic = a.ai != typeof(WolfAI) && a.ai != typeof(LiegouAI);
		SphereCollider sense = ai.GetComponent<SphereCollider>();
		sense.isTrigger = true;
		sense.radius = 1.8f;
		CapsuleCollider solid = ai.GetComponent<CapsuleCollider>();
		solid.radius = solid.height = 0.4f;
		SpriteRenderer look = Thing("Body", ai.transform, "Place/" + animal).GetComponent<SpriteRenderer>();
		SpriteRenderer shadow = Thing("Shadow", ai.transform, "Place/shadow").GetComponent<SpriteRenderer>();
		home.baseAI = (BaseAI)ai.AddComponent(a.ai);
		Wire(home.baseAI, ai.GetComponent<Animator>(), new[] { look }, shadow, body, sense, solid, ai.GetComponent<AudioSource>(),
			Buttons(ai.transform, "Buttons", false, "CatchBtn"), a.catches, Clip("Sound/" + animal));
		if (animal == Animals.Bird) return home.gameObject;
		home.home = Obj("Home", home.transform).transform;
		if (a.home == null) return home.gameObject;
		Box(home.home.gameObject, 1, 1);
		home.baseHome = (BaseHome)home.home.gameObject.AddComponent(a.home);
		Wire(home.baseHome, ai);
		return home.gameObject;
	}

	// A placed trap: its look before, after a catch and broken, the slots that show the catch, its
	// buttons and, apart, the salvage button of a broken trap.
	static GameObject Trap(Wuping wp)
	{
		BaseTrapWupi trap = Wupi<BaseTrapWupi>(wp.ToString(), 2, "LookTrapBtn", "GiveUpTrapBtn");
		trap.trapType = wp;
		trap.inWater = wp == Wuping.SmallWaterTrap || wp == Wuping.BigWaterTrap || wp == Wuping.XiaTrap;
		trap.catchMax = trap.inWater ? 4 : 1;
		trap.giveUpBtn = Btn(trap.buttons, "GiveUpTrapBtn");
		trap.brokenBtn = Off(Btn(Buttons(trap.transform, "BrokenButtons", true, "BrokenTrapBtn"), "BrokenTrapBtn"));
		trap.trapBefore = Thing("Before", trap.transform, "Place/" + wp);
		trap.trapAfter = Off(Thing("After", trap.transform, "Place/" + wp + "After"));
		trap.trapBroken = Off(Thing("Broken", trap.transform, "Place/" + wp + "Broken"));
		trap.shadowSprite = Thing("Shadow", trap.transform, "Place/shadow").GetComponent<SpriteRenderer>();
		trap.allSprites = Array.ConvertAll(new[] { trap.gameObject, trap.trapBefore, trap.trapAfter, trap.trapBroken }, g => g.GetComponent<SpriteRenderer>());
		trap.catchInWupings = new SpriteRenderer[trap.catchMax];
		for (int i = 0; i < trap.catchMax; i++) trap.catchInWupings[i] = Off(Thing("Catch" + i, trap.transform, null)).GetComponent<SpriteRenderer>();
		trap.boxInput = Footprint(trap.transform, 1.5f);
		return trap.gameObject;
	}

	static GameObject PutBox(Wuping wp)
	{
		BaseBoxWupi box = Wupi<BaseBoxWupi>(wp.ToString(), 2, "GetBoxBtn");
		box.boxType = wp;
		box.boxBefore = Thing("Before", box.transform, "Place/" + wp);
		box.boxAfter = Off(Thing("After", box.transform, "Place/" + Constants.boxMap[wp]));
		box.allSprites = new[] { box.GetComponent<SpriteRenderer>() };
		box.boxInput = Footprint(box.transform, 0.5f);
		return box.gameObject;
	}

	static GameObject Build(BuildThing bt)
	{
		if (bt == BuildThing.Fire || bt == BuildThing.ProtectFire) return Fire(bt);
		if (bt == BuildThing.Guolvqi)
		{
			GuolvqiWupi filter = Yingdi<GuolvqiWupi>(bt, 2, "HuishouGuolvqiBtn");
			filter.normalObj = Thing("Normal", filter.transform, "Place/guolvqi");
			filter.brokenObj = Off(Thing("Broken", filter.transform, "Place/guolvqiBroken"));
			filter.fireObj = Off(Thing("Fire", filter.transform, "Place/guolvqiFire"));
			return filter.gameObject;
		}
		if (bt == BuildThing.Lubiao) return Yingdi<LubiaoWupi>(bt, 1.5f, "HuishouLubiaoBtn").gameObject;
		// A camp: sleep between its two sleep points, store things, hang meat, and its circle.
		BaseYingdiWupi camp = Yingdi<BaseYingdiWupi>(bt, 3, "SleepBtn", "StoreBtn");
		camp.storeObj = Off(Thing("Store", camp.transform, "Place/store"));
		camp.sleepPointLeft = Obj("SleepLeft", camp.transform).transform;
		camp.sleepPointLeft.localPosition = new Vector3(-1, 0, 0);
		camp.sleepPointRight = Obj("SleepRight", camp.transform).transform;
		camp.sleepPointRight.localPosition = new Vector3(1, 0, 0);
		camp.homeMeats = new HomeMeatEnity[3];
		for (int i = 0; i < camp.homeMeats.Length; i++)
		{
			camp.homeMeats[i] = Off(Thing("Meat" + i, camp.transform, null)).AddComponent<HomeMeatEnity>();
			camp.homeMeats[i].meatSprite = camp.homeMeats[i].GetComponent<SpriteRenderer>();
		}
		Box(Obj("YingdiCicle", camp.transform, typeof(YingdiCicleEnity)), 8, 8);
		return camp.gameObject;
	}

	static GameObject Fire(BuildThing bt)
	{
		FireWupi fire = Yingdi<FireWupi>(bt, 2, "BigFireBtn", "UpdateFireBtn", "GetFireBtn");
		fire.gameObject.AddComponent<AudioSource>().clip = Clip("Sound/fire");
		fire.addWoodBtn = Btn(fire.buttons, "BigFireBtn");
		fire.hideFireBtn = Btn(fire.buttons, "UpdateFireBtn");
		fire.otherButtons = Buttons(fire.transform, "OtherButtons", false, "ReGetFireBtn");
		fire.fireObj = Off(Obj("FireObj", fire.transform, typeof(EllipsoidParticleEmitter), typeof(ParticleRenderer), typeof(ParticleRender)));
		fire.fireParticle = fire.fireObj.GetComponent<EllipsoidParticleEmitter>();
		fire.fireBigObj = Thing("FireBig", fire.fireObj.transform, "Place/fireBig");
		fire.fireMidObj = Off(Thing("FireMid", fire.fireObj.transform, "Place/fireMid"));
		fire.fireSmallObj = Off(Thing("FireSmall", fire.fireObj.transform, "Place/fireSmall"));
		fire.fireNoObj = Off(Thing("FireNo", fire.transform, "Place/fireNo"));
		fire.fireHidden = Off(Thing("Shelter", fire.transform, "Place/fireShelter"));
		fire.cookThingObj = Off(Thing("CookThing", fire.transform, null)).transform;
		fire.sitPoint = Obj("SitPoint", fire.transform).transform;
		fire.sitPoint.localPosition = new Vector3(-1, 0, 0);
		GameObject circle = Obj("FireCicle", fire.transform, typeof(FireCicleEnity));
		Box(circle, 6, 6);
		fire.fireCicleEnity = circle.GetComponent<FireCicleEnity>();
		return fire.gameObject;
	}

	// A build: faded in sprite by sprite once put, by the footprint it is put with.
	static T Yingdi<T>(BuildThing bt, float size, params string[] buttons) where T : BaseYingdiWupi
	{
		T y = Wupi<T>(bt.ToString(), size, buttons);
		y.buildThing = bt;
		y.allSprites = new[] { y.GetComponent<SpriteRenderer>() };
		y.boxInput = Footprint(y.transform, size);
		return y;
	}

	// A stone, fork or arrow lying on the ground, to pick up; a caught animal is hung at Target.
	static GameObject Throw(ThrowThing thing)
	{
		BaseThrowWupi t = Wupi<BaseThrowWupi>(thing.ToString(), 2, "PickThrowBtn", "LookBtn");
		t.throwThing = thing;
		t.bodySprites = new[] { t.GetComponent<SpriteRenderer>() };
		t.shadowSprite = Thing("Shadow", t.transform, "Place/shadow").GetComponent<SpriteRenderer>();
		t.targetPos = Obj("Target", t.transform).transform;
		return t.gameObject;
	}

	// A level's sounds of the wild, one by day and one by night, now and then.
	static GameObject SceneSound(int level)
	{
		GameObject go = Obj("SceneSound" + level, null);
		foreach (bool day in new[] { true, false })
		{
			GameObject env = Obj(day ? "DaySound" : "NightSound", go.transform, typeof(AudioSource));
			env.GetComponent<AudioSource>().clip = Clip("Sound/scene" + level + (day ? "_day" : "_night"));
			EnvSoundEnity sound = env.AddComponent<EnvSoundEnity>();
			sound.ifDaySound = day;
			sound.minTime = 20;
			sound.maxTime = 60;
			sound.minVol = 0.3f;
			sound.maxVol = 1;
		}
		return go;
	}

	// A world object's root: its script, its sprite, the trigger box the player walks into (size 0:
	// none) and its buttons, hidden until the player is near. Its tag is "" until the map gives one,
	// as Unity keeps an unset string of a prefab (a trap's pig is picked up before it has one).
	static T Wupi<T>(string name, float size, params string[] buttons) where T : BaseWupi
	{
		GameObject go = Thing(name, null, "Place/" + name);
		if (size > 0) Box(go, size, size);
		T w = go.AddComponent<T>();
		w.nameTag = "";
		if (buttons.Length > 0) w.buttons = Buttons(go.transform, "Buttons", false, buttons);
		return w;
	}

	// World buttons, named as PlayerBeHidden tells them apart, side by side above the object.
	static GameObject Buttons(Transform parent, string name, bool active, params string[] names)
	{
		GameObject group = Obj(name, parent);
		group.transform.localPosition = new Vector3(0, 1, 1.5f);
		for (int i = 0; i < names.Length; i++)
		{
			GameObject btn = Thing(names[i], group.transform, "PlayUI/" + names[i]);
			btn.layer = LayerMask.NameToLayer(Layers.Button);
			btn.transform.localPosition = new Vector3((i - (names.Length - 1) / 2f) * 1.2f, 0, 0);
			Box(btn, 1, 1);
		}
		group.SetActive(active);
		return group;
	}

	static GameObject Btn(GameObject buttons, string name)
	{
		Transform t = buttons.transform.Find(name);
		return t == null ? null : t.gameObject;
	}

	// What is shown while the thing is being put: a box on the DropThing layer two levels under the
	// root (PlayerBeHidden drags it by that), red where something stands in the way.
	static BoxInput Footprint(Transform parent, float size)
	{
		GameObject input = Off(Obj("BoxInput", parent, typeof(Rigidbody)));
		input.GetComponent<Rigidbody>().isKinematic = true;
		GameObject box = Thing("Box", input.transform, "Place/boxInput", typeof(ChildBoxInput));
		box.layer = LayerMask.NameToLayer(Layers.DropThing);
		Box(box, size, size);
		return input.AddComponent<BoxInput>();
	}

	// A box of x by z standing on the ground (not in it): a trigger, or solid.
	static BoxCollider Box(GameObject go, float x, float z, bool trigger = true)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.5f, 0);
		box.size = new Vector3(x, 1, z);
		box.isTrigger = trigger;
		return box;
	}

	// An object in the world with its placeholder sprite and the components given.
	public static GameObject Thing(string name, Transform parent, string sprite, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.AddComponent<SpriteRenderer>().sprite = Sprite(sprite);
		return go;
	}

	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.SetActive(active);
		return go;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent, string sprite, bool active = true)
	{
		Image i = Ui(name, parent, active).AddComponent<Image>();
		i.sprite = Sprite(sprite);
		return i;
	}

	// A text that follows the language, named after its key.
	public static LangTextCls Lang(LangKey key, Transform parent)
	{
		return new LangTextCls { langKey = key, text = Text(key.ToString(), parent) };
	}

	public static RectTransform Rect(Component c) { return (RectTransform)c.transform; }
	public static Sprite Sprite(string path) { return path == null ? null : (Sprite)Resources.Load(path, typeof(Sprite)); }
	public static AudioClip Clip(string path) { return (AudioClip)Resources.Load(path, typeof(AudioClip)); }
}
