/*
 * Keeps one icon bubble at a mouth point. ShowLookImage swaps the sprite and restarts the 2-second
 * timer, and Update keeps the bubble on the current mouth until it hides.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 人物嘴边的图标气泡（背包满、需要石刀、体能耗尽……）：只有一个，新的马上替换旧的，显示一段时间后隐藏。
/// 默认跟着玩家的嘴，SetOtherMouse 可以换成别人的（如老人），ResetMouse 换回玩家。
/// </summary>
public class LookImageManager : MonoBehaviour {

	public static LookImageManager instance;

	public GameObject lookObj;
	public Image lookImage;
	//按 ImageMsg 顺序的图标
	public Sprite[] msgSprites;

	//玩家的嘴
	private Transform mousePoint;
	private Transform currentMouse;
	private float showTime;

	private const float defaultTime = 2f;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		lookObj.SetActive (false);
	}

	void Start () {
		mousePoint = PeoplePlayer.instance.GetMousePoint ();
		// The player's mouth is kept separately so ResetMouse can return to it after another
		// speaker.
		currentMouse = mousePoint;
	}

	void Update () {
		if (showTime > 0) {
			showTime -= Time.deltaTime;
			lookObj.transform.position = currentMouse.position;
			if (showTime <= 0) {
				lookObj.SetActive (false);
			}
		}
	}

	public void ShowLookImage (ImageMsg msg) {
		lookImage.sprite = msgSprites [(int)msg];
		showTime = defaultTime;
		lookObj.transform.position = currentMouse.position;
		lookObj.SetActive (true);
	}

	/**
	 *别人的图标，显示在 SetOtherMouse 指定的位置
	 **/
	public void ShowOtherImage (ImageMsg msg) {
		// Same as ShowLookImage. The position comes from the mouth SetOtherMouse last set, so
		// ResetMouse is needed afterwards to return to the player.
		ShowLookImage (msg);
	}

	public void SetOtherMouse (Transform otherMouse) {
		currentMouse = otherMouse;
	}

	public void ResetMouse () {
		currentMouse = mousePoint;
	}
}
