/*
 * Drives a creature that wanders near home and flees home at double speed when the player, or
 * anything tagged Wolf or DaEyu, touches it; its home hides it on arrival through SetGone.
 * FixedUpdate picks a heading by state, and ToMove steps along it. When dead, it can be picked up
 * through buttons; BeCatch and BeActive reset it.
 */
using UnityEngine;

public class SijiaosheAI : BaseAI {

	public Animator anim;
	
	public Vector3 homePosition;
	
	public float preMoveX;
	public float preMoveY;
	private float idleWalkTime =0;
	public float moveX;
	public float moveY;
	//移动
	public float speed = Speed.SijiaosheSpeed;
	private float speedNormal = Speed.SijiaosheSpeed;
	private float speedDanger = Speed.SijiaosheSpeed*2;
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
		// While fleeing, it re-aims at home every 2 seconds.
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
			// With both axes zero, it idles for 10 seconds; otherwise it chooses again after 1
			// second.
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
		// Example: preMove (-3, 4) gives allMove 5 and a step of (-0.6, 0.8) × speed × deltaTime,
		// turning it to face left.
		float allMove = Mathf.Sqrt (preMoveX * preMoveX + preMoveY * preMoveY);
		if (allMove > 0) {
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
		// A call made while not fleeing does nothing; a fleeing creature is hidden and parked at
		// home for SijiaosheHome to re-enable.
		if (ifDanger) {
			ifDanger = false;
			speed = speedNormal;
			this.gameObject.SetActive(false);
			//回到家的位置
			this.transform.position = homePosition;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		if (collider.tag.Equals (Tags.Player)) {
			if(isDie)
			{
				buttons.SetActive(true);
			}else{
				BeDanger();
			}
		} else if(collider.tag.Equals(Tags.Wolf) || collider.tag.Equals(Tags.DaEyu))
		{
			BeDanger();		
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
		// Zeroing the timer makes DangerWalk aim for home on the next tick.
		idleWalkTime = 0;
		ifDanger = true;
		speed = speedDanger;
	}
	
	//最后被杀死
	public override void BeDie (int dieType)
	{
		//死亡
		anim.SetBool (Anim.DoDie, true);
		// isDie freezes movement where it died.
		isDie = true;
		PlaceManager.instance.AddChangeObj(homeTag,1,wpType);
		CheckCatchDieType (dieType, Wuping.SijiaosheObj);
	}
	//被catch	
	public override void BeCatch ()
	{
		//应该先判背包里还能不能装东西了在去执行
		if (HandWupingManager.instance.CheckPagIsFull (1)) {
			LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
			return;
		}
		// Past the full-package check, the creature is reset alive at home but left inactive.
		buttons.SetActive (false);
		this.gameObject.SetActive (false);
		anim.SetBool (Anim.DoDie, false);

		//开始重新生长	
		isDie = false;
		ifDanger = false;
		speed = speedNormal;
		//回到家的位置
		this.transform.position = homePosition;
		
		HandWupingManager.instance.AddHandThing (Wuping.SijiaosheObj, 1);
		LookDetailNewManager.instance.GetOneWuping (Wuping.SijiaosheObj,1);
		TaskManager.instance.CheckGetSomeThing (Wuping.SijiaosheObj, 1);
		PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop ();

	}

	//再生后调用
	public override void BeActive(Vector3 homePos)
	{
		// Reactivates it at the new home with all its flags cleared.
		buttons.SetActive (false);
		speed = speedNormal;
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
