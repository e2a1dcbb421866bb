/*
 * Moves one frog around homePosition. Each FixedUpdate picks a heading, wandering in IdleWalk or
 * aiming for home in DangerWalk while frightened, and ToMove walks along it at speed and switches
 * the animator from idle to run. The player, a wolf or a DaEyu frightens it, and SetGone then
 * hides a frightened frog at home. BeDie plays the death animation and records the kill; BeCatch
 * adds the frog to the hand and resets it hidden at home. BeActive and TrainOnCome reset it for a
 * respawn and for the tutorial.
 */
using UnityEngine;

/// <summary>
/// 青蛙：在窝附近跳来跳去，受惊后逃回窝(FrogHome)，会下水游泳。
/// 石头、竹叉、弓箭都能杀死它，死后通过CatchBtn捡起。
/// </summary>
public class FrogAI : BaseAI {

	public Animator anim;
	public SpriteRenderer[] spriteRenders;
	public SpriteRenderer frogShadow;
	/// <summary>
	/// Assigned only in BeActive; until then it is the zero vector.
	/// </summary>
	private Vector3 homePosition;

	public float preMoveX;
	public float preMoveY;
	private float idleWalkTime = 0;
	public float moveX;
	public float moveY;
	//移动
	public float speed = Speed.FrogSpeed;
	private float speedNormal = Speed.FrogSpeed;
	private float speedDanger = Speed.FrogSpeed * 2;
	private bool faceRight = true;

	void Awake() {
	}

	/** 死了不动，受惊跑回家，否则闲逛 **/
	void FixedUpdate() {
		if (isDie) {
			return;
		}
		if (ifDanger) {
			DangerWalk();
		} else {
			IdleWalk();
		}
		ToMove();
	}

	public void ToIdle() {
		anim.SetFloat(Anim.Speed, 0);
	}

	private void ToRun() {
		anim.SetFloat(Anim.Speed, 1);
	}

	/** 每2秒重新对准家的方向 **/
	private void DangerWalk() {
		if (idleWalkTime > 0) {
			idleWalkTime -= Time.deltaTime;
		} else {
			// The raw offset to home is the heading, and ToMove normalises it, so distance does
			// not change the speed. Re-aiming every 2 seconds corrects drift. BeDanger zeroes the
			// shared timer, so the first aim happens at once.
			preMoveX = homePosition.x - this.transform.position.x;
			preMoveY = homePosition.z - this.transform.position.z;
			idleWalkTime = 2;
		}
	}

	/** 每个轴4成不动，离家超过5就往回跳，否则在±10里随机一个方向 **/
	private void IdleWalk() {
		if (idleWalkTime > 0) {
			idleWalkTime -= Time.deltaTime;
		} else {
			// The same four-in-ten still roll as the fish, with a fixed leash of 5: at x = home +
			// 6, a moving roll gives preMoveX = -10.
			if (Random.Range(0, 10) > 5) {
				preMoveX = 0;
			} else if (this.transform.position.x - homePosition.x > 5) {
				preMoveX = -10;
			} else if (this.transform.position.x - homePosition.x < -5) {
				preMoveX = 10;
			} else {
				preMoveX = Random.Range(-10f, 10f);
			}
			if (Random.Range(0, 10) > 5) {
				preMoveY = 0;
			} else if (this.transform.position.z - homePosition.z > 5) {
				preMoveY = -10;
			} else if (this.transform.position.z - homePosition.z < -5) {
				preMoveY = 10;
			} else {
				preMoveY = Random.Range(-10f, 10f);
			}
			moveX = preMoveX;
			moveY = preMoveY;
			//两个都为0就歇10秒
			if (preMoveX == 0 && preMoveY == 0) {
				idleWalkTime = 10;
				// Run is switched back on in ToMove the next time a heading is non-zero.
				ToIdle();
			} else {
				idleWalkTime = 1;
			}
		}
	}

	private void ToMove() {
		if (preMoveX == 0 && preMoveY == 0)
			return;
		float allMove = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
		if (allMove > 0) {
			moveX = speed * Time.deltaTime * preMoveX / allMove;
			moveY = speed * Time.deltaTime * preMoveY / allMove;
			if (moveX > 0 && !faceRight) {
				SetFaceRight(true);
			} else if (moveX < 0 && faceRight) {
				SetFaceRight(false);
			}
			if (anim.GetFloat(Anim.Speed) == 0) {
				ToRun();
			}
			this.transform.position = this.transform.position + new Vector3(moveX, 0, moveY);
		}
	}

	public void SetFaceRight(bool right) {
		faceRight = right;
		if (faceRight) {
			this.transform.localScale = new Vector3(1, 1, 1);
		} else {
			this.transform.localScale = new Vector3(-1, 1, 1);
		}
	}

	/** 逃回窝里：只有受惊的青蛙会进窝，藏起来回到家的位置 **/
	public override void SetGone() {
		// A calm frog ignores SetGone and keeps wandering. The position is reset after hiding, so
		// the frog is already at home when it is shown again.
		if (ifDanger) {
			ifDanger = false;
			speed = speedNormal;
			this.gameObject.SetActive(false);
			this.transform.position = homePosition;
		}
	}

	/** 新手教学第8步：青蛙从窝里重新出来，朝玩家跳过去 **/
	public void TrainOnCome() {
		buttons.SetActive(false);
		anim.SetBool(Anim.DoDie, false);
		isDie = false;
		ifDanger = false;
		speed = speedNormal;
		this.transform.position = homePosition;
		// Aims straight at the player's current position for 2 seconds; because ifDanger is false,
		// IdleWalk takes over after that. No active state is changed here, so the frog must
		// already be active to move.
		preMoveX = PeoplePlayer.instance.transform.position.x - this.transform.position.x;
		preMoveY = PeoplePlayer.instance.transform.position.z - this.transform.position.z;
		idleWalkTime = 2;
	}

	//下水游泳
	public override void EnterWater() {
		anim.SetBool(Anim.DoSwim, true);
		// Swimming puts the sprites on the Ground layer at order -4 and the shadow at -5. OutWater
		// returns the sprites to Default at 0 and the shadow to 5.
		frogShadow.sortingOrder = -5;
		for (int i = 0; i < spriteRenders.Length; i++) {
			spriteRenders[i].sortingLayerName = SortingLayers.Ground.ToString();
			spriteRenders[i].sortingOrder = -4;
		}
	}

	public override void OutWater() {
		anim.SetBool(Anim.DoSwim, false);
		frogShadow.sortingOrder = 5;
		for (int i = 0; i < spriteRenders.Length; i++) {
			spriteRenders[i].sortingLayerName = SortingLayers.Default.ToString();
			spriteRenders[i].sortingOrder = 0;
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
		} else if (collider.tag.Equals(Tags.Wolf) || collider.tag.Equals(Tags.DaEyu)) {
			BeDanger();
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

	//受惊逃跑
	public override void BeDanger() {
		// Unlike the fish, the fright has no timer: it lasts until SetGone, BeCatch, TrainOnCome
		// or BeActive clears ifDanger.
		idleWalkTime = 0;
		ifDanger = true;
		speed = speedDanger;
	}

	//被杀死
	public override void BeDie(int dieType) {
		anim.SetBool(Anim.DoDie, true);
		isDie = true;
		PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
		CheckCatchDieType(dieType, Wuping.FrogObject);
	}

	//捡起青蛙
	public override void BeCatch() {
		if (HandWupingManager.instance.CheckPagIsFull(1)) {
			LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
			return;
		}
		// Nothing changes when the pack is full. Otherwise the frog is reset before the item is
		// added, so it is ready for BeActive.
		buttons.SetActive(false);
		this.gameObject.SetActive(false);
		anim.SetBool(Anim.DoDie, false);
		isDie = false;
		ifDanger = false;
		speed = speedNormal;
		this.transform.position = homePosition;

		HandWupingManager.instance.AddHandThing(Wuping.FrogObject, 1);
		LookDetailNewManager.instance.GetOneWuping(Wuping.FrogObject, 1);
		TaskManager.instance.CheckGetSomeThing(Wuping.FrogObject, 1);
		PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
	}

	//再生后调用
	public override void BeActive(Vector3 homePos) {
		buttons.SetActive(false);
		speed = speedNormal;
		// Calling OutWater first means a respawned frog starts with land sorting, even if it was
		// caught in water.
		OutWater();
		anim.SetBool(Anim.DoDie, false);
		anim.SetFloat(Anim.Speed, 0);
		homePosition = homePos;
		this.transform.position = homePosition;
		isDie = false;
		ifDanger = false;
		this.gameObject.SetActive(true);
	}

	public override void BeHidden() {
		this.gameObject.SetActive(false);
	}
}
