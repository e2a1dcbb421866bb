// The Loading scene: LoadingManager (the tip, then the next scene after 3 s) and LoadingEnity (the
// level's title, picture, day count and map, or the training panel).
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
	public static void Build()
	{
		Transform canvas = Prefabs.Ui("Canvas", null).transform;
		Prefabs.Obj("LoadingManager", canvas).AddComponent<LoadingManager>();
		LoadingEnity loading = Prefabs.Ui("Loading", canvas).AddComponent<LoadingEnity>();
		loading.sceneIcon = Prefabs.Image("SceneIcon", loading.transform, null);
		loading.sceneTitle = Prefabs.Text("SceneTitle", loading.transform);
		Transform day = Prefabs.Ui("Day", loading.transform).transform;
		loading.dayNum = Prefabs.Text("DayNum", day);
		loading.hideTrainObj = new[] { day.gameObject };
		loading.trainingObj = Prefabs.Image("Training", loading.transform, "LoadingUI/training", false).gameObject;
		loading.diTuImage = Prefabs.Image("Ditu", loading.transform, null, false);
		loading.langTexts = new[] { Prefabs.Lang(LangKey.HasSurviceDay, day) };
		loading.loadingText = Prefabs.Text("LoadingText", loading.transform);
		loading.tipText = Prefabs.Text("Tip", loading.transform);
	}
}
