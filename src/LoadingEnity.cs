/*
 * Fills the loading screen on Awake. Level 0 gets the training title and hides hideTrainObj and
 * the map image. Any other level gets its scene icon, localized name, saved day count and map
 * sprite. Start then shows GameData.loadTip, and Update animates trailing dots after the loading
 * text once per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingEnity : MonoBehaviour
{
	public Image sceneIcon;
	public Text sceneTitle;
	public Text dayNum;
	public GameObject[] hideTrainObj;
	public GameObject trainingObj;
    public Image diTuImage;
    public LangTextCls[] langTexts;

	private string loadingStr;
	public Text loadingText;
	private float timeAdd = 0;
	private int timeCount = 0;
	public Text tipText;

	void Awake(){
		if (GameData.gameLevel == 0) {
			for (int i = 0; i < hideTrainObj.Length; i++) {
				hideTrainObj [i].SetActive (false);
			}
			sceneTitle.text = LangUtil.GetValue (LangKey.HomeSceneTraining);
			trainingObj.SetActive (true);
            diTuImage.gameObject.SetActive(false);
        } else {
			sceneIcon.sprite = BuildUtil.GetSceneSprite (GameData.gameLevel);
            // Column 1 of sceneInfoMap is the default name; column 2 is used for ChineseFt and
            // column 3 for English.
            string sceneName = Constants.sceneInfoMap [GameData.gameLevel] [1];
            if (GameData.lang.Equals(Language.ChineseFt))
            {
                sceneName = Constants.sceneInfoMap[GameData.gameLevel][2];
            }else if (GameData.lang.Equals(Language.English))
            {
                sceneName = Constants.sceneInfoMap[GameData.gameLevel][3];
            }
            sceneTitle.text = sceneName;	                

            dayNum.text = PrefsUtil.GetGameLevelDay(GameData.gameLevel) + string.Empty;
			trainingObj.SetActive (false);
            diTuImage.sprite = Resources.Load(Constants.sceneDituMap[GameData.gameLevel], typeof(Sprite)) as Sprite;
            diTuImage.gameObject.SetActive(true);
        }
        for (int i = 0; i < langTexts.Length; i++) {
            langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
        }
        loadingStr = LangUtil.GetValue (LangKey.Loading);
		loadingText.text = loadingStr;
	}

	/// <summary>
	/// The tip is read in Start rather than Awake, so any Awake that sets GameData.loadTip, such as
	/// LoadingManager's, has already run for objects in the same loaded scene.
	/// </summary>
	void Start(){
		tipText.text = GameData.loadTip;
	}

	void Update(){
		timeAdd += Time.deltaTime;
		if (timeAdd >= 1f) {
			timeAdd = 0f;
			timeCount++;
			// The text cycles through 0 to 3 dots. For example, after 5 seconds timeCount is 5 and
			// 5 % 4 = 1, so one dot shows; resetting timeAdd to 0 drops any overshoot past the
			// second.
			int show = timeCount % 4;
			if (show == 3) {
				loadingText.text = loadingStr + "...";
			} else if (show == 2) {
				loadingText.text = loadingStr + "..";
			} else if (show == 1) {
				loadingText.text = loadingStr + ".";
			} else {
				loadingText.text = loadingStr;
			}
		}
	}
}
