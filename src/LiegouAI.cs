/*
 * Drives a chasing dog. The player's first touch sets followPeople and raises the player's danger
 * count. From then on, FixedUpdate reruns ThinkWhatToDo every 1 to 3 seconds to pick idle, walk or
 * run and to aim at the player, and ToMove steps along that aim each tick. Enough damage, distance
 * from home, chase time or a talking player sends it home through OutOfDanger. Once it is more
 * than 25 units from the player, it hides along with its home. BeActive resets all of this for a
 * new spawn.
 */
using UnityEngine;

public class LiegouAI : BaseAI {
	//内部引用
	public Animator anim;
	public Rigidbody rigidBody;
	//家
	public Vector3 homePosition;

	//预移动位置
	public float preMoveX;
	public float preMoveY;
	//移动位置
	public float moveX;
	public float moveY;

	//是否放弃追击，做返回处理
	private bool isGiveUp =false;
	/// <summary>
	/// 0 is idle, 1 walk, 2 run; ToMove runs only above 0, and only a running dog hurts the player
	/// on contact.
	/// </summary>
	private int walkType = 0;
	public string wolfName;

	public CapsuleCollider capsuleColl;
	
	//受击
	private int damage = 0;
	//追人时间
	private float dangeTime = 0;

	//声音
	public AudioSource audioSource;

	void Awake()
	{
	}

	void FixedUpdate () {
		if (!followPeople) {
			return;		
		}

		if (!isGiveUp) {
			dangeTime += Time.deltaTime;
		}
		if (betTime > 0) {
			betTime -= Time.deltaTime;
			if(betTime <=0){
				// While retreating, the timer only checks whether the player is far enough away to
				// despawn; at 25 units or less the dog keeps running home and checks again after
				// the next 1 to 3 seconds.
				if(isGiveUp)
				{
					float distance = Vector3.Distance (PeoplePlayer.instance.transform.position, this.transform.position);
					if(distance>25)//回到巢穴，并且回归正常
					{
						if(PlaceManager.instance.followObjs.Contains(homeTag))
						{
							PlaceManager.instance.followObjs.Remove(homeTag);
						}
						BeHidden();
					}
				}else{
					ThinkWhatToDo();	
				}
				betTime = Random.Range(1f,3f);
			}
		}

		//检测是否可以移动
		if (walkType > 0) {
			ToMove();
		}
	}

	//思考如何行动
	private void ThinkWhatToDo()
	{
		// Any of these three ends the chase: being more than 60 units from home, the player
		// talking, or over 100 seconds of chasing.
		if (Vector3.Distance (this.transform.position, homePosition) > 60) {
			OutOfDanger();	
			return;
		}
		if (PeoplePlayer.instance.isTalking) {
			OutOfDanger();
			return;
		}

		if (dangeTime > 100) {
			//时间够长了
			OutOfDanger();	
			return;
		}

		float distance = Vector3.Distance (PeoplePlayer.instance.transform.position, this.transform.position);
		if(distance <2)
		{
			ToRun();
		}else if(distance < 4)
		{
			// Random.Range(0,10) gives 0 to 9, so ">5" holds 4 times in 10: when lastMyFire is
			// null and IfHuobaFire() is false, the dog runs 40% of the time and otherwise idles.
			if(PeoplePlayer.instance.lastMyFire==null && !ToolManager.instance.toolHuoba.IfHuobaFire())
			{
				if(Random.Range (0,10)>5)
				{
					ToRun();	
				}else{
					ToIdle();
				}
			}else{
				ToIdle();
			}
		}else if(distance < 8)
		{
			// Values 7 to 9 idle (30%) and 5 to 6 walk (20%); 0 to 4 (50%) run or idle as above,
			// or walk when either fire check holds.
			int ran = Random.Range (0,10);
			if(ran >6)
			{
				ToIdle();
			}else if(ran >4)
			{
				ToWalk();
			}else{
				if(PeoplePlayer.instance.lastMyFire==null && !ToolManager.instance.toolHuoba.IfHuobaFire())
				{
					if(Random.Range (0,10)>5)
					{
						ToRun();
					}else{
						ToIdle();
					}
				}else{
					ToWalk();
				}
			}
		}else{
			// Only 9 walks, so beyond 8 units the dog runs 90% of the time.
			if(Random.Range (0,10)>8)
			{
				ToWalk();	
			}else{
				ToRun();
			}
		}
		// The heading is refreshed only here, so between thinks ToMove keeps the old aim even as
		// the player moves.
		if (walkType == 0) {
			preMoveX = 0;
			preMoveY = 0;		
		} else {
			preMoveX = PeoplePlayer.instance.transform.position.x - this.transform.position.x;
			preMoveY = PeoplePlayer.instance.transform.position.z - this.transform.position.z;
		}
	}

	public void ToIdle()
	{
		anim.SetFloat (Anim.Speed, 0);
		walkType = 0;
		speed = speedNormal;
		if (PeoplePlayer.instance.transform.position.x > this.transform.position.x) {
			SetFaceRight (true);	
		} else {
			SetFaceRight(false);
		}
	}
	
	public void ToWalk()
	{
		anim.SetFloat (Anim.Speed, 1);
		walkType = 1;
		speed = speedNormal;
	}
	
	private void ToRun()
	{
		anim.SetFloat (Anim.Speed, 2);
		walkType = 2;
		speed = speedFast;
		SoundUtil.Play (audioSource);		
	}

	private float speed = Speed.wolfSpeed;
	private float speedNormal =Speed.wolfSpeed;
	private float speedFast = Speed.wolfSpeed*4;
	private bool faceRight = true;
	private float betTime = 4.5f;

	private int damageMax = 5;

	//移动
	private void ToMove()
	{
		if (preMoveX == 0 && preMoveY == 0)
			return;
		// The heading is normalised, so only its direction matters: preMove (3,4) has length 5 and
		// gives a step of (0.6, 0.8) times speed times deltaTime.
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

	//物体碰撞
	void OnCollisionEnter(Collision collision)
	{
		if (walkType < 2) {
			return;	
		}
		if (isGiveUp) {
			return;
		}
		if (collision.transform.tag.Equals (Tags.Player)) {
			PeoplePlayer.instance.ToBeHurt(transform.position);
			SoundUtil.Play (audioSource);
		}
	}
	void OnTriggerEnter(Collider collider)
	{
		if (collider.isTrigger) {
			return;		
		}
		// followPeople guards this block, so the danger count and the followObjs entry are added
		// once per chase; OutOfDanger lowers the count, and FixedUpdate removes the entry on
		// despawn.
		if (collider.tag.Equals (Tags.Player) && followPeople==false) {
			followPeople = true;
			PeoplePlayer.instance.inDangerNum++;
			if(!PlaceManager.instance.followObjs.Contains(homeTag))
			{
				PlaceManager.instance.followObjs.Add(homeTag);
			}
		}
	}

	/// <summary>
	/// This runs at most once per chase, because both callers skip it once isGiveUp is set. The
	/// danger count goes down only for a dog that counted in it (OnTriggerEnter); one hurt before it
	/// noticed the player is marked as following, so that FixedUpdate takes it home. The heading is
	/// fixed toward home, since thinking stops once retreating.
	/// </summary>
	private void OutOfDanger()
	{
		isGiveUp = true;
		capsuleColl.enabled = false;
		preMoveX = homePosition.x - this.transform.position.x;
		preMoveY = homePosition.z - this.transform.position.z;
		ToRun ();
		if (followPeople) {
			PeoplePlayer.instance.inDangerNum--;
		}
		followPeople = true;
	}


	public override void SetWolfDamage (int num,Vector3 hitPoint)
	{
		if (isGiveUp) {
			return;	
		}

		SoundUtil.Play (audioSource);
		// Damage adds up across hits against damageMax 5; for example, three hits of 2 reach 6,
		// end the chase, and record the change at the home and the fight task.
		damage += num;
		if (damage >= damageMax) {
			OutOfDanger();
			PlaceManager.instance.AddChangeObj(homeTag,1,wpType);
			TaskManager.instance.CheckFightSomeThing(Wuping.LiegouObj, 1);
		}else{
			// Below the limit, the dog gets an impulse of 1 along x, away from the hit point. It
			// then stands idle and waits 3 to 5 seconds before thinking again.
			if((transform.position - hitPoint).x >0)
			{
				rigidBody.AddForce(new Vector3(1,0,0), ForceMode.Impulse);
			}else{
				rigidBody.AddForce(new Vector3(-1,0,0), ForceMode.Impulse);
			}
			ToIdle();
			betTime = Random.Range (3f, 5f);
		}
	}
	public override void BeActive(Vector3 homePos)
	{
		speed = speedNormal;
		anim.SetBool (Anim.DoDie, false);
		anim.SetFloat (Anim.Speed, 0);
		homePosition = homePos;
		this.transform.position = homePosition;
		isDie = false;
		isGiveUp = false;
		followPeople = false;		
		damage = 0;
		dangeTime =0;
		
		betTime = 4.5f;  //怪物开始思考行动
		walkType = 0;
		preMoveX = 0;
		preMoveY = 0;
		capsuleColl.enabled = true;
		this.gameObject.SetActive (true);
		PeoplePlayer.instance.other2DSound.PlayLiegouStart ();
	}
	public override void BeHidden()
	{
		this.gameObject.SetActive (false);	
		followPeople = false;
		// Needs a parent carrying BaseHomeWupi, which is hidden together with the dog.
		this.transform.parent.GetComponent<BaseHomeWupi> ().BeHidden ();
	}
}
