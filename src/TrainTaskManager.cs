/*
 * Shows the tutorial panel for the current step. ShowTask sets the text and an optional tip
 * picture and hides every counting icon, after which ShowTaskCount can turn on the icon for the
 * step's item. Text is stored as three-language arrays picked by GetLangText, which TrainManager
 * also uses for its own messages.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 训练场的任务面板：显示当前步骤要做的事、步骤的提示图片和收集数量图标。
/// </summary>
public class TrainTaskManager : MonoBehaviour {

	public static TrainTaskManager instance;

	public Text taskText;
	public Image tipImage;
	// 每一步的提示图片，下标即步骤号，没有图片的步骤留空
	public Sprite[] tipSprites;
	// 收集类步骤的数量图标，物品和数量在场景中设好
	public NeedCailiaoChildEnity[] taskCounts;

	// 第1到21步的任务内容 {简, 繁, English}
	private string[][] taskTexts = new string[][] {
		new string[] { "用摇杆走到大叶子旁边，采集18片大叶子。", "用搖桿走到大葉子旁邊，採集18片大葉子。", "Walk to the big leaves with the joystick and gather 18 Big Leaves." },
		new string[] { "采集4根树藤。", "採集4根樹藤。", "Gather 4 Vines." },
		new string[] { "走到倒下的树旁边，把它扛起来。", "走到倒下的樹旁邊，把它扛起來。", "Walk to the Fallen Tree and pick it up." },
		new string[] { "把倒下的树放到指示的位置。", "把倒下的樹放到指示的位置。", "Put the Fallen Tree down at the marked spot." },
		new string[] { "建造一个草棚。", "建造一個草棚。", "Build a Grass Shelter." },
		new string[] { "下雨了！到草棚里躲雨。", "下雨了！到草棚裡躲雨。", "It is raining! Take shelter in the Grass Shelter." },
		new string[] { "捡起一块石头。", "撿起一塊石頭。", "Pick up a stone." },
		new string[] { "选中石头，朝青蛙扔过去，再把青蛙抓起来。", "選中石頭，朝青蛙扔過去，再把青蛙抓起來。", "Select the stone, throw it at the frog, then pick the frog up." },
		new string[] { "朝小鸟扔一块石头。", "朝小鳥扔一塊石頭。", "Throw a stone at the bird." },
		new string[] { "采集1根硬木柴。", "採集1根硬木柴。", "Gather 1 Hardwood." },
		new string[] { "采集3份干草。", "採集3份乾草。", "Gather 3 Dry Grass." },
		new string[] { "采集1根树枝。", "採集1根樹枝。", "Gather 1 Branch." },
		new string[] { "采集4根劈柴。", "採集4根劈柴。", "Gather 4 Firewood." },
		new string[] { "生一堆火。", "生一堆火。", "Build a fire." },
		new string[] { "打开背包，处理青蛙，在火边烤熟青蛙肉。", "打開背包，處理青蛙，在火邊烤熟青蛙肉。", "Open the bag, butcher the frog and roast the meat at the fire." },
		new string[] { "吃掉烤青蛙肉。", "吃掉烤青蛙肉。", "Eat the Roast Frog Meat." },
		new string[] { "制作一根小鱼钓竿。", "製作一根小魚釣竿。", "Make a Small Fishing Rod." },
		new string[] { "在火堆旁点一支火把。", "在火堆旁點一支火把。", "Light a torch at the fire." },
		new string[] { "打开背包，把小鱼钓竿放到水边。", "打開背包，把小魚釣竿放到水邊。", "Open the bag and set the Small Fishing Rod by the water." },
		new string[] { "累了一天，到草棚里睡一觉。", "累了一天，到草棚裡睡一覺。", "What a long day. Sleep in the Grass Shelter." },
		new string[] { "天亮了，去看看小鱼钓竿钓到了什么。", "天亮了，去看看小魚釣竿釣到了什麼。", "Morning! Check what the Small Fishing Rod caught." }
	};
	private string[] finishText = new string[] { "训练完成！", "訓練完成！", "Training complete!" };

	/// <summary>
	/// The first instance to wake keeps the static reference that TrainManager calls through.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	/**
	 * 按当前语言取文字 {简, 繁, English}
	 **/
	public static string GetLangText(string[] texts) {
		// Chinese returns index 0 and ChineseFt index 1. Any other language falls through to index
		// 2, so every array passed in needs three entries.
		if (GameData.lang.Equals(Language.Chinese)) {
			return texts[0];
		} else if (GameData.lang.Equals(Language.ChineseFt)) {
			return texts[1];
		}
		return texts[2];
	}

	/**
	 * 显示某一步的任务内容和提示图片，数量图标先全部隐藏
	 **/
	public void ShowTask(int step) {
		// Step n reads taskTexts[n - 1], so only steps 1 to 21 are valid; step 0 or 22 would be
		// out of range.
		taskText.text = GetLangText(taskTexts[step - 1]);
		// Sprites are indexed by the step itself, so slot 0 is never shown. If the array has
		// length 5, the picture is hidden for step 5 and every step after it.
		if (step < tipSprites.Length && tipSprites[step] != null) {
			tipImage.sprite = tipSprites[step];
			tipImage.gameObject.SetActive(true);
		} else {
			tipImage.gameObject.SetActive(false);
		}
		// This runs last, so a caller must call ShowTaskCount after ShowTask, or the icon it shows
		// is hidden again.
		HideTaskCount();
	}

	/**
	 * 显示要收集物品的数量图标（图标自己每0.5秒刷新数量）
	 **/
	public void ShowTaskCount(Wuping wp) {
		for (int i = 0; i < taskCounts.Length; i++) {
			// Each icon is switched on only if its needWpType equals wp. Several matching icons
			// all show, and no match leaves all of them hidden.
			taskCounts[i].gameObject.SetActive(wp.Equals(taskCounts[i].needWpType));
		}
	}

	private void HideTaskCount() {
		for (int i = 0; i < taskCounts.Length; i++) {
			taskCounts[i].gameObject.SetActive(false);
		}
	}

	/**
	 * 隐藏当前步骤的提示图片（第8步打中青蛙时）
	 **/
	public void HideTipImage() {
		tipImage.gameObject.SetActive(false);
	}

	/**
	 * 训练完成
	 **/
	public void ShowFinish() {
		// Also clears the step picture and the icons, leaving only the finish text on the panel.
		taskText.text = GetLangText(finishText);
		tipImage.gameObject.SetActive(false);
		HideTaskCount();
	}
}
