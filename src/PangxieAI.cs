/*
 * Drives a crab that wanders near home until the player touches it, then flees home at double
 * speed; its home hides it on arrival through SetGone. Each tick, FixedUpdate picks a heading by
 * state (IdleWalk or DangerWalk), and ToMove steps along it, so all movement goes through preMoveX
 * and preMoveY. Death stops movement and lets a nearby player pick the crab up through buttons;
 * BeCatch and BeActive reset it for reuse.
 */
using UnityEngine;

public class PangxieAI : BaseAI {

	public Animator anim;
	public SpriteRenderer[] spriteRenders;
	private Vector3 homePosition;
	
	public float preMoveX;
	public float preMoveY;
	private float idleWalkTime =0;
	public float moveX;
	public float moveY;

	public SpriteRenderer frogShadow;
	public Vector3 stayPosition;
	//移动
	public float speed = Speed.PangxieSpeed;
	private float speedNormal =Speed.PangxieSpeed;
	private float speedDanger = Speed.PangxieSpeed*2;
	private bool faceRight = true;
		
	void Awake()
	{
	}

	void FixedUpdate () {
		if (isDie) {
			return;		
		}
		if (ifDanger) {
			DangerWalk();		
		} else {
			IdleWalk();		
		}
		
		//检测是否可以移动
		ToMove ();
	}

	public void ToIdle()
	{
		anim.SetFloat (Anim.Speed, 0);
	}

	private void ToRun()
	{
		anim.SetFloat (Anim.Speed, 1);
	}

	private void DangerWalk()
	{
		// The heading home is recomputed every 2 seconds, so it follows home as the crab moves.
		if (idleWalkTime > 0) {
			idleWalkTime -= Time.deltaTime;		
		} else {
			preMoveX = homePosition.x - this.transform.position.x;
			preMoveY = homePosition.z - this.transform.position.z;
			idleWalkTime = 2;
		}
	}


	private void IdleWalk()
	{
		if (idleWalkTime > 0) {
			idleWalkTime -= Time.deltaTime;		
		} else {
			//边界判定，出边界x和y都要跑回来
			if (Random.Range (0, 10) > 5) {
				preMoveX = 0;
			}else if(this.transform.position.x - homePosition.x >5)
			{
				preMoveX = -10;
			}else if(this.transform.position.x - homePosition.x <-5)
			{
				preMoveX = 10;
			}else{
				preMoveX = Random.Range(-10f,10f);
			}
			if (Random.Range (0, 10) > 5) {
				preMoveY = 0;
			}else if(this.transform.position.z - homePosition.z >5)
			{
				preMoveY = -10;
			}else if(this.transform.position.z - homePosition.z <-5)
			{
				preMoveY = 10;
			}else{
				preMoveY = Random.Range(-10f,10f);
			}

			moveX = preMoveX;
			moveY = preMoveY;
			// Both axes are zero about 16% of the time (0.4 × 0.4), which rests the crab for 10
			// seconds; any move lasts 1 second before the next choice.
			if (preMoveX == 0 && preMoveY == 0) {
				//值全为0不动  
				idleWalkTime = 10;
				ToIdle();
			} else {
				idleWalkTime = 1;						
			}
		}
	}
	
	//移动
	private void ToMove()
	{
		if (preMoveX == 0 && preMoveY == 0)
			return;
		float allMove = Mathf.Sqrt (preMoveX * preMoveX + preMoveY * preMoveY);
		if (allMove > 0) {
			// Example: preMove (10, 0) gives allMove 10 and a step of speed × deltaTime along +x,
			// which turns the crab to face right.
			moveX = speed * Time.deltaTime * preMoveX / allMove;
			moveY = speed * Time.deltaTime * preMoveY / allMove;
			
			if (moveX > 0 && !faceRight) {
				SetFaceRight(true);		
			} else if (moveX < 0 && faceRight) {
				SetFaceRight(false);				
			}
			if(anim.GetFloat(Anim.Speed) == 0){
				ToRun();
			}
			this.transform.position = this.transform.position + new Vector3 (moveX, 0, moveY);
		}
	}
	
	public void SetFaceRight(bool right)
	{
		faceRight = right;		
		if (faceRight) {
			this.transform.localScale = new Vector3(1,1,1);
		} else {
			this.transform.localScale = new Vector3(-1,1,1);			
		}
	}

	public override void SetGone()
	{
		// Only a fleeing crab is sent home; it stays inactive until PangxieHome re-enables it
		// after its countdown.
		if (ifDanger) {
			ifDanger = false;
			speed = speedNormal;
			this.gameObject.SetActive(false);
			//回到家的位置
			this.transform.position = homePosition;
		}
	}
	//进入海水中
	public override void EnterWater()
	{
		// In water, the sprites move to the Ground layer at order -4 and the shadow to -5;
		// OutWater restores Default at 0 and the shadow at 5.
		frogShadow.sortingOrder = -5;
		for (int i = 0; i < spriteRenders.Length; i++) {
			spriteRenders[i].sortingLayerName = SortingLayers.Ground.ToString();
			spriteRenders[i].sortingOrder = -4;
		}
	}
	public override void OutWater()
	{
		frogShadow.sortingOrder = 5;
		for (int i = 0; i < spriteRenders.Length; i++) {
			spriteRenders[i].sortingLayerName = SortingLayers.Default.ToString();
			spriteRenders[i].sortingOrder =0;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		if (collider.tag.Equals (Tags.Player)) {
			// A dead crab shows its buttons for pickup while the player is inside, and
			// OnTriggerExit hides them again; a live crab flees instead.
			if(isDie)
			{
				buttons.SetActive(true);
			}else{
				BeDanger();
			}
		
		}
	}
	void OnTriggerExit(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		if (collider.tag.Equals (Tags.Player) && isDie) {
				buttons.SetActive(false);
		}
	}

	//跟人的距离一段时间逃跑
	public override void BeDanger()
	{
		// Zeroing the timer makes DangerWalk aim for home on the very next tick.
		idleWalkTime = 0;
		ifDanger = true;
		speed = speedDanger;
	}
	
	//最后被杀死
	public override void BeDie (int dieType)
	{
		//死亡
		anim.SetBool (Anim.DoDie, true);
		// isDie stops FixedUpdate, so the body stays where it died.
		isDie = true;
		PlaceManager.instance.AddChangeObj(homeTag,1,wpType);
		CheckCatchDieType (dieType, Wuping.PangxieFresh);
	}
	//被catch
	public override void BeCatch ()
	{
		//应该先判背包里还能不能装东西了在去执行
		if (HandWupingManager.instance.CheckPagIsFull (1)) {
			LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
			return;
		}
		buttons.SetActive (false);
		// After a catch, the crab is reset but left inactive; this method does not re-enable it.
		this.gameObject.SetActive (false);
		anim.SetBool (Anim.DoDie, false);
		//开始重新生长	
		isDie = false;
		ifDanger = false;
		speed = speedNormal;
		//回到家的位置
		this.transform.position = homePosition;

		HandWupingManager.instance.AddHandThing (Wuping.PangxieFresh, 1);
		LookDetailNewManager.instance.GetOneWuping (Wuping.PangxieFresh,1);
		TaskManager.instance.CheckGetSomeThing (Wuping.PangxieFresh, 1);
		PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop ();

	}

	//再生后调用
	public override void BeActive(Vector3 homePos)
	{
		buttons.SetActive (false);
		speed = speedNormal;
		// Restores the normal sorting in case the crab was left in water.
		OutWater ();
		anim.SetBool (Anim.DoDie, false);
		anim.SetFloat (Anim.Speed, 0);
		homePosition = homePos;
		this.transform.position = homePosition;
		isDie = false;
		ifDanger = false;
		this.gameObject.SetActive (true);
	}
	public override void BeHidden()
	{
		this.gameObject.SetActive (false);	
	}

}
