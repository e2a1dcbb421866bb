/*
 * Moves a bird each physics step in one of three modes: lying shot down, fleeing diagonally upward
 * until a two-second timer hides it, or resting and flying between the points of its route.
 * BeActive and BeActiveFlyPoint both go through Stay, which resets every flag, timer and
 * animation, so a reused bird starts clean. A live bird touched by the player is frightened. A
 * dead one shows its pick-up button instead, and BeCatch then moves the bird into the bag.
 */
using UnityEngine;

/// <summary>
/// 小鸟：有家的鸟停在家附近；没有家的鸟沿地图给的飞行路线飞，在每个点上停一会儿。
/// 受惊后斜着飞走，2秒后消失。只有弓箭能射下来，落地后通过CatchBtn捡起。
/// </summary>
public class BirdAI : BaseAI {

	public Animator anim;
	public SpriteRenderer shadow;
	private float speed = Speed.BirdSpeed;
	private bool faceRight = true;

	//飞行路线
	private Vector3[] flyPoints;
	private int pointIndex;
	private bool flying;
	private float stayTime;
	private float dangerLastTime;

	void Awake() {
	}

	void FixedUpdate() {
		if (isDie) {
			return;
		}
		if (ifDanger) {
			//斜着往上飞，高度上升是横向的一半
			if (faceRight) {
				transform.position += new Vector3(speed * Time.deltaTime, speed * Time.deltaTime / 2, 0);
			} else {
				transform.position += new Vector3(-speed * Time.deltaTime, speed * Time.deltaTime / 2, 0);
			}
			// Only FlyAway sets this timer. Once it reaches 0 the bird is hidden, and the guard
			// stops any further counting.
			if (dangerLastTime > 0) {
				dangerLastTime -= Time.deltaTime;
				if (dangerLastTime <= 0) {
					dangerLastTime = 0;
					BeHidden();
				}
			}
			return;
		}
		// A bird placed at its home has no route, and a route of fewer than two points has nowhere
		// to go, so in both cases the bird stays where it is.
		if (flyPoints == null || flyPoints.Length < 2) {
			return;
		}
		if (flying) {
			Vector3 target = flyPoints[pointIndex];
			if (target.x > transform.position.x && !faceRight) {
				SetFaceRight(true);
			} else if (target.x < transform.position.x && faceRight) {
				SetFaceRight(false);
			}
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			//到了这个点，落下来歇一会儿
			if (Vector3.Distance(transform.position, target) < 0.01f) {
				flying = false;
				anim.SetBool(Anim.DoFly, false);
				shadow.gameObject.SetActive(true);
				// The bird rests 3 to 8 seconds on each point before the else branch sends it on.
				stayTime = Random.Range(3f, 8f);
			}
		} else {
			stayTime -= Time.deltaTime;
			if (stayTime <= 0) {
				// The index wraps back to the start. With three points, index 2 goes back to 0.
				pointIndex = (pointIndex + 1) % flyPoints.Length;
				flying = true;
				anim.SetBool(Anim.DoFly, true);
				shadow.gameObject.SetActive(false);
			}
		}
	}

	public void SetFaceRight(bool right) {
		faceRight = right;
		if (faceRight) {
			transform.localScale = new Vector3(1f, 1f, 1f);
		} else {
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	void OnTriggerEnter(Collider collider) {
		// Other trigger volumes are ignored, so only a solid collider tagged Player counts.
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

	/** 飞走，2秒后消失 **/
	private void FlyAway() {
		ifDanger = true;
		flying = false;
		dangerLastTime = 2;
		shadow.gameObject.SetActive(false);
		anim.SetBool(Anim.DoFly, true);
	}

	//受惊飞走；新手村里的鸟要等石头打中它（SetTrainFlyRun）才飞
	public override void BeDanger() {
		if (isDie || ifDanger) {
			return;
		}
		if (GameData.gameLevel == 0) {
			return;
		}
		FlyAway();
	}

	/** 新手教学第9步：石头碰到鸟，鸟飞走 **/
	public void SetTrainFlyRun() {
		FlyAway();
	}

	//被射下来
	public override void BeDie(int dieType) {
		isDie = true;
		ifDanger = false;
		flying = false;
		anim.SetBool(Anim.DoFly, false);
		anim.SetBool(Anim.DoDie, true);
		shadow.gameObject.SetActive(true);
		// Records the kill against the home tag and type given by SetHomeTag.
		PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
		CheckCatchDieType(dieType, Wuping.BirdObject);
	}

	public override void BeCatch() {
		// A full bag leaves the bird on the ground with its button still shown.
		if (HandWupingManager.instance.CheckPagIsFull(1)) {
			LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
			return;
		}
		HandWupingManager.instance.AddHandThing(Wuping.BirdObject, 1);
		LookDetailNewManager.instance.GetOneWuping(Wuping.BirdObject, 1);
		TaskManager.instance.CheckGetSomeThing(Wuping.BirdObject, 1);
		PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
		buttons.SetActive(false);
		gameObject.SetActive(false);
	}

	/** 停在家的位置 **/
	public override void BeActive(Vector3 homePos) {
		// With no route, the bird sits at its home position and never moves.
		flyPoints = null;
		Stay(homePos);
	}

	/** 从路线的第一个点出发 **/
	public override void BeActiveFlyPoint(Vector3[] points) {
		flyPoints = points;
		pointIndex = 0;
		// Set after Stay, so the bird rests 3 to 8 seconds on the first point before leaving it.
		Stay(points[0]);
		stayTime = Random.Range(3f, 8f);
	}

	private void Stay(Vector3 pos) {
		buttons.SetActive(false);
		transform.position = pos;
		isDie = false;
		ifDanger = false;
		flying = false;
		dangerLastTime = 0;
		anim.SetBool(Anim.DoFly, false);
		anim.SetBool(Anim.DoDie, false);
		shadow.gameObject.SetActive(true);
		gameObject.SetActive(true);
	}

	public override void BeHidden() {
		gameObject.SetActive(false);
	}
}
