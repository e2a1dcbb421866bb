/*
 * Shows one tool icon above the player's head that rises and fades over 1.5 seconds.
 * ShowIconFollow restarts it, and Update moves, fades and finally hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得新工具时，在玩家头顶显示该工具的图标，跟着头顶往上飘并淡出。
/// </summary>
public class LookImageFollowManager : MonoBehaviour {

	public static LookImageFollowManager instance;

	public GameObject followObj;
	public Image followImage;
	//按 ImageFollowType 顺序的工具图标
	public Sprite[] followSprites;

	//玩家的头顶
	private Transform headTopPoint;
	private float showTime;
	private float upNum;

	private const float totalTime = 1.5f;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		followObj.SetActive (false);
	}

	void Start () {
		headTopPoint = PeoplePlayer.instance.GetHeadTopPoint ();
	}

	void Update () {
		if (showTime > 0) {
			showTime -= Time.deltaTime;
			// Rises 0.5 units per second, so 0.75 units over the whole showing.
			upNum += Time.deltaTime * 0.5f;
			followObj.transform.position = headTopPoint.position + new Vector3 (0, upNum, 0);
			// 最后 0.5 秒淡出
			if (showTime < 0.5f) {
				// Alpha drops 2 per second, so from 1 it reaches about 0 over the last 0.5 s.
				followImage.color = new Color (followImage.color.r, followImage.color.g, followImage.color.b, followImage.color.a - Time.deltaTime * 2f);
			}
			if (showTime <= 0) {
				followObj.SetActive (false);
			}
		}
	}

	public void ShowIconFollow (ImageFollowType type) {
		followImage.sprite = followSprites [(int)type];
		// Alpha is reset to 1 because the previous fade left it near 0.
		followImage.color = new Color (followImage.color.r, followImage.color.g, followImage.color.b, 1f);
		showTime = totalTime;
		upNum = 0;
		followObj.transform.position = headTopPoint.position;
		followObj.SetActive (true);
	}
}
