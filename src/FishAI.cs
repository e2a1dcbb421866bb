/*
 * Moves one fish around centerPos. FixedUpdate runs down the 5-second fright that BeDanger starts,
 * lets IdleWalk pick a heading and lets ToMove step along it. The heading is only a direction:
 * ToMove normalises it and scales it by speed, which is doubled while frightened. Touching the
 * player frightens a live fish or, once it is dead, shows the catch buttons. BeDie records the
 * kill with PlaceManager, BeCatch puts fishType in the hand and hides the fish, and BeActive
 * resets everything for a respawn at a new centre.
 */
using UnityEngine;

/// <summary>
/// 水里的鱼（小鱼、大龙虾等，fishType是捡到的物品）：在centerPos附近游，受惊后加速游5秒。
/// 只有在水里被竹叉叉中才会死，死后通过CatchBtn捡起。出水时看不见、身体变成触发器。
/// </summary>
public class FishAI : BaseAI {

	public SpriteRenderer[] body;
	public SpriteRenderer shadow;
	private Vector3 centerPos;
	private SphereCollider spCollider;
	private CapsuleCollider caCollider;
	public Wuping fishType;
	private float speed = Speed.FishSpeed;
	private float speedNormal = Speed.FishSpeed;
	private float speedDanger = Speed.FishSpeed * 2;
	public float distance = 1;

	private float dangerTime = 0;
	public float moveX = 0, moveY = 0;
	private float preMoveX = 0, preMoveY = 0;
	private bool faceRight = true;
	private float idleWalkTime = 0;

	void Awake() {
		centerPos = transform.position;
		spCollider = GetComponent<SphereCollider>();
		caCollider = GetComponent<CapsuleCollider>();
	}

	void FixedUpdate() {
		if (isDie) {
			return;
		}
		//受惊时间到了恢复正常
		if (dangerTime > 0) {
			dangerTime -= Time.deltaTime;
			// When the timer crosses zero, speed and ifDanger go back together. dangerTime is
			// pinned at 0 so that this block stays idle until BeDanger sets a new time.
			if (dangerTime <= 0) {
				speed = speedNormal;
				ifDanger = false;
				dangerTime = 0;
			}
		}
		IdleWalk();
		ToMove();
	}

	private void ToMove() {
		if (preMoveX == 0 && preMoveY == 0) {
			return;
		}
		// Example: preMoveX 3 and preMoveY 4 give t = 5, so the step is speed·dt·(0.6, 0.8). The
		// step has the same length whatever the raw numbers are.
		float t = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
		if (t > 0) {
			moveX = speed * Time.deltaTime * preMoveX / t;
			moveY = speed * Time.deltaTime * preMoveY / t;
			if (moveX > 0 && !faceRight) {
				SetFaceRight(true);
			} else if (moveX < 0 && faceRight) {
				SetFaceRight(false);
			}
			// moveY is applied to world z; the fish's y is never changed.
			transform.position += new Vector3(moveX, 0, moveY);
		}
	}

	/** 每个轴4成不动，离中心超过distance就往回游 **/
	private void IdleWalk() {
		if (idleWalkTime > 0) {
			idleWalkTime -= Time.deltaTime;
		} else {
			// The integer Random.Range(0, 10) returns 0 to 9, so "> 5" means 6 to 9, which holds
			// this axis still four times in ten. Otherwise a fish beyond distance from the centre
			// heads straight back at ±10.
			if (Random.Range(0, 10) > 5) {
				preMoveX = 0;
			} else if (transform.position.x - centerPos.x > distance) {
				preMoveX = -10;
			} else if (transform.position.x - centerPos.x < -distance) {
				preMoveX = 10;
			} else {
				preMoveX = Random.Range(-10f, 10f);
			}
			if (Random.Range(0, 10) > 5) {
				preMoveY = 0;
			} else if (transform.position.z - centerPos.z > distance) {
				preMoveY = -10;
			} else if (transform.position.z - centerPos.z < -distance) {
				preMoveY = 10;
			} else {
				preMoveY = Random.Range(-10f, 10f);
			}
			moveX = preMoveX;
			moveY = preMoveY;
			// A calm fish that rolls still on both axes rests for 3 seconds, but a frightened one
			// picks a new heading every second.
			if (preMoveX == 0 && preMoveY == 0 && !ifDanger) {
				idleWalkTime = 3;
			} else {
				idleWalkTime = 1;
			}
		}
	}

	public void SetFaceRight(bool right) {
		faceRight = right;
		if (faceRight) {
			transform.localScale = new Vector3(1, 1, 1);
		} else {
			transform.localScale = new Vector3(-1, 1, 1);
		}
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.isTrigger) {
			return;
		}
		if (collider.tag.Equals(Tags.Player)) {
			if (isDie) {
				buttons.SetActive(true);
			} else {
				BeDanger();
			}
		}
	}

	void OnTriggerExit(Collider collider) {
		if (collider.isTrigger) {
			return;
		}
		if (collider.tag.Equals(Tags.Player) && isDie) {
			buttons.SetActive(false);
		}
	}

	/** 在水里：身体实心、看得见 **/
	public override void EnterWater() {
		caCollider.isTrigger = false;
		spCollider.enabled = true;
		for (int i = 0; i < body.Length; i++) {
			body[i].enabled = true;
		}
		shadow.enabled = true;
	}

	/** 出水：看不见。叉死的鱼跟着竹叉走，不再隐藏 **/
	public override void OutWater() {
		if (isDie) {
			return;
		}
		caCollider.isTrigger = true;
		spCollider.enabled = false;
		for (int i = 0; i < body.Length; i++) {
			body[i].enabled = false;
		}
		shadow.enabled = false;
	}

	public override void BeDanger() {
		if (isDie) {
			return;
		}
		// Zeroing idleWalkTime forces a new heading on the next FixedUpdate. A dead fish ignores
		// fright.
		idleWalkTime = 0;
		ifDanger = true;
		dangerTime = 5;
		speed = speedDanger;
	}

	//被竹叉叉死
	public override void BeDie(int dieType) {
		isDie = true;
		ifDanger = false;
		dangerTime = 0;
		speed = speedNormal;
		// The fish stays where it died with isDie set, so the player's next trigger entry brings
		// up the catch buttons.
		PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
		CheckCatchDieType(dieType, fishType);
	}

	public override void BeCatch() {
		// With a full pack the fish stays dead and its buttons stay up, so the player can try
		// again after making room.
		if (HandWupingManager.instance.CheckPagIsFull(1)) {
			LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
			return;
		}
		HandWupingManager.instance.AddHandThing(fishType, 1);
		LookDetailNewManager.instance.GetOneWuping(fishType, 1);
		TaskManager.instance.CheckGetSomeThing(fishType, 1);
		PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
		buttons.SetActive(false);
		gameObject.SetActive(false);
	}

	public override void BeActive(Vector3 homePos) {
		buttons.SetActive(false);
		speed = speedNormal;
		// Replacing centerPos moves the wandering bounds to the new home as well.
		centerPos = homePos;
		isDie = false;
		ifDanger = false;
		dangerTime = 0;
		transform.position = centerPos;
		EnterWater();
		gameObject.SetActive(true);
	}

	public override void BeHidden() {
		gameObject.SetActive(false);
	}
}
