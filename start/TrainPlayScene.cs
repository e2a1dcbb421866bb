// The TrainPlay scene (level 0, the training): the GamePlay scene's player, camera and HUD, the
// training's managers (TrainManager with its pointer, TrainTaskManager's task panel) and, since the
// training has no map file, its objects where this builder puts them, on the player's way east and
// back from the start point (-0.55, 0, 12.84) that PeoplePlayer gives level 0.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class TrainPlayScene
{
	// Type code (PlaceConstants), x, z and what a gatherable gives (0: the prefab's count).
	static readonly float[,] things =
	{
		{ 100, 2, 13, 0 }, { 100, 4.5f, 13, 0 }, { 100, 7, 13, 0 }, { 100, 9.5f, 13, 0 }, { 100, 12, 13, 0 }, { 100, 14.5f, 13, 0 },
		{ 105, 17, 13, 5 }, { 101, 19.5f, 13, 0 },
		{ 1, 18, 4.5f, 0 }, { 250, 12, 4.5f, 0 }, { 252, 7, 4.5f, 0 },
		{ 103, 7, 0, 0 }, { 104, 9.5f, 0, 3 }, { 106, 12, 0, 4 }, { 102, 14.5f, 0, 5 },
		{ 5, 25, 0, 0 },
	};

	public static void Build()
	{
		PeoplePlayer player = GamePlayScene.BuildPlayer(null);
		GamePlayScene.BuildCamera(player);
		Transform canvas = GamePlayScene.BuildCanvas(player);
		TrainManager train = Prefabs.Obj("TrainManager", canvas).AddComponent<TrainManager>();
		train.trainPoint = Prefabs.Thing("TrainPoint", null, "Other/trainPoint");
		train.trainPoint.SetActive(false);
		train.treeRightPos = Prefabs.Obj("TreeRightPos", null).transform;
		train.treeRightPos.position = new Vector3(21.5f, 0, 9);
		train.moveRect = (RectTransform)canvas.Find("Hud/Joystick");
		train.stoneRect = (RectTransform)canvas.Find("Hud/Tools/ToolStone");
		train.packageRect = (RectTransform)canvas.Find("Hud/BagBtn");
		BaseWupi[] placed = new BaseWupi[things.GetLength(0)];
		for (int i = 0; i < placed.Length; i++)
		{
			placed[i] = Prefabs.Place(things[i, 0]).GetComponent<BaseWupi>();
			placed[i].transform.position = new Vector3(things[i, 1], 0, things[i, 2]);
			if (placed[i] is BaseCaijiWupi c && things[i, 3] > 0) c.caijiNum = (int)things[i, 3];
			// The fallen tree lies frozen, as a put-down one does, so that its pick button shows.
			if (placed[i] is BaseFloorWupi f) f.isFrozen = true;
		}
		train.caijiWupis = placed.OfType<BaseCaijiWupi>().ToArray();
		train.floorWupis = placed.OfType<BaseFloorWupi>().ToArray();

		Transform panel = Prefabs.Image("TrainTask", canvas.Find("Hud"), "PlayUI/trainTaskBg").transform;
		TrainTaskManager task = Prefabs.Ui("TrainTaskManager", canvas).AddComponent<TrainTaskManager>();
		task.taskText = Prefabs.Text("Task", panel);
		task.tipImage = Prefabs.Image("Tip", panel, null);
		task.tipSprites = new Sprite[22];
		for (int i = 1; i < task.tipSprites.Length; i++) task.tipSprites[i] = Prefabs.Sprite("TrainUI/step" + i);
		Wuping[] counts = { Wuping.BigLeaf, Wuping.Tengtiao, Wuping.FloorTree, Wuping.FrogObject, Wuping.HardLittleWood, Wuping.FireGrass, Wuping.Shuzhi, Wuping.FireWood, Wuping.FrogMeatCanEat, Wuping.SmallWaterTrap };
		int[] nums = { 18, 4, 1, 1, 1, 3, 1, 4, 1, 1 };
		task.taskCounts = new NeedCailiaoChildEnity[counts.Length];
		for (int i = 0; i < counts.Length; i++)
		{
			Image back = Prefabs.Image(counts[i] + "Count", panel, "PlayUI/cailiaoBack");
			task.taskCounts[i] = GamePlayScene.Add<NeedCailiaoChildEnity>(back.gameObject, c =>
			{
				c.needWpType = counts[i];
				c.needWpNum = nums[i];
				c.ifTaskCount = true;
				c.iconBackShadow = back;
				c.iconShadowImage = Prefabs.Image("Icon", back.transform, null);
			});
		}
		Prefabs.Obj("PlaceManager", null).AddComponent<PlaceManager>();
	}
}
