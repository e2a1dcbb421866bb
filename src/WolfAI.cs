/*
 * Drives a wolf that chases the player once the player enters its trigger. It retreats home after
 * it is hurt enough, strays too far, chases too long or the player is talking. FixedUpdate does
 * nothing until followPeople is set. It then re-decides through ThinkWhatToDo whenever betTime
 * runs out, choosing idle, walk or run, and moves each frame through ToMove. OutOfDanger turns the
 * chase into a one-way retreat, and BeActive clears the chase state for the next spawn.
 */
using UnityEngine;

public class WolfAI : BaseAI
{
    private float speed = Speed.wolfSpeed;
    private float speedNormal = Speed.wolfSpeed;
    private float speedFast = Speed.wolfSpeed * 4;
    public Animator anim;
    public Rigidbody rigidBody;
    public Vector3 homePosition;
    private bool faceRight = true;
    public float preMoveX;
    public float preMoveY;
    public float moveX;
    public float moveY;

    /// <summary>
    /// Seconds until the next decision: 4.5 s on spawn, then 1–3 s after each decision and 3–5 s
    /// after a non-fatal hit.
    /// </summary>
    private float betTime = 4.5f;
    private bool isGiveUp;
    /// <summary>
    /// 0 is idle, 1 is walk and 2 is run; ToMove runs only above 0, and only a running wolf hurts
    /// the player on contact.
    /// </summary>
    private int walkType;
    private int damage;
    private int damageMax = 5;
    private float dangeTime;
    public string wolfName;
    public CapsuleCollider capsuleColl;
    public AudioSource audioSource;

    private void Awake()
    {
    }

    private void FixedUpdate()
    {
        if (!followPeople)
        {
            return;
        }
        if (!isGiveUp)
        {
            // The chase timer stops once the wolf is retreating, so the way home is not counted
            // toward the 100 s limit.
            dangeTime += Time.deltaTime;
        }
        if (betTime > 0)
        {
            betTime -= Time.deltaTime;
            if (betTime <= 0)
            {
                if (isGiveUp)
                {
                    // A retreating wolf vanishes only when it is more than 25 units from the
                    // player; otherwise betTime is reset below and this check repeats every 1–3 s.
                    if (Vector3.Distance(PeoplePlayer.instance.transform.position, transform.position) > 25)
                    {
                        if (PlaceManager.instance.followObjs.Contains(homeTag))
                        {
                            PlaceManager.instance.followObjs.Remove(homeTag);
                        }
                        BeHidden();
                    }
                }
                else
                {
                    ThinkWhatToDo();
                }
                betTime = Random.Range(1f, 3f);
            }
        }

        if (walkType > 0)
        {
            ToMove();
        }
    }

    /// <summary>
    /// Gives up beyond 60 units from home, while the player talks, or after 100 s of chase.
    /// Otherwise it decides by distance. Under 2 it runs. Under 4 it runs 4 times in 10
    /// (Random.Range(0, 10) &gt; 5 means 6–9) when lastMyFire is null and IfHuobaFire is false,
    /// else it idles. Under 8 it idles 3 in 10 and walks 2 in 10; otherwise it applies that same
    /// fire rule, but walks instead of idling when fire is present. Farther away it runs 9 in 10.
    /// </summary>
    private void ThinkWhatToDo()
    {
        if (Vector3.Distance(transform.position, homePosition) > 60)
        {
            OutOfDanger();
            return;
        }
        if (PeoplePlayer.instance.isTalking)
        {
            OutOfDanger();
            return;
        }
        if (dangeTime > 100)
        {
            OutOfDanger();
            return;
        }
        var dis = Vector3.Distance(PeoplePlayer.instance.transform.position, transform.position);
        if (dis < 2)
        {
            ToRun();
        }
        else if (dis < 4)
        {
            if (PeoplePlayer.instance.lastMyFire == null && !ToolManager.instance.toolHuoba.IfHuobaFire())
            {
                if (Random.Range(0, 10) > 5)
                {
                    ToRun();
                }
                else
                {
                    ToIdle();
                }
            }
            else
            {
                ToIdle();
            }
        }
        else if (dis < 8)
        {
            int rd = Random.Range(0, 10);
            if (rd > 6)
            {
                ToIdle();
            }
            else if (rd > 4)
            {
                ToWalk();
            }
            else
            {
                if (PeoplePlayer.instance.lastMyFire == null && !ToolManager.instance.toolHuoba.IfHuobaFire())
                {
                    if (Random.Range(0, 10) > 5)
                    {
                        ToRun();
                    }
                    else
                    {
                        ToIdle();
                    }
                }
                else
                {
                    ToWalk();
                }
            }
        }
        else
        {
            // 追
            if (Random.Range(0, 10) > 8)
            {
                ToWalk();
            }
            else
            {
                ToRun();
            }
        }

        // The aim is a snapshot of the direction to the player on X and Z; ToMove follows it
        // unchanged until the next decision, so the wolf does not track the player in between.
        if (walkType == 0)
        {
            preMoveX = 0;
            preMoveY = 0;
        }
        else
        {
            preMoveX = PeoplePlayer.instance.transform.position.x - transform.position.x;
            preMoveY = PeoplePlayer.instance.transform.position.z - transform.position.z;
        }
    }

    public void ToIdle()
    {
        anim.SetFloat(Anim.Speed, 0);
        walkType = 0;
        speed = speedNormal;
        if (PeoplePlayer.instance.transform.position.x > transform.position.x)
        {
            SetFaceRight(true);
        }
        else
        {
            SetFaceRight(false);
        }
    }

    public void ToWalk()
    {
        anim.SetFloat(Anim.Speed, 1);
        walkType = 1;
        speed = speedNormal;
    }

    private void ToRun()
    {
        anim.SetFloat(Anim.Speed, 2);
        walkType = 2;
        speed = speedFast;
        SoundUtil.Play(audioSource);
    }

    /// <summary>
    /// Normalises the stored aim and steps speed × deltaTime along it; aim (3, 4) has length 5, so
    /// each frame moves 0.6 and 0.8 of the step on X and Z. A zero animator speed is bumped to run
    /// here.
    /// </summary>
    private void ToMove()
    {
        if (preMoveX == 0 && preMoveY == 0)
        {
            return;
        }
        var dis = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
        if (dis > 0)
        {
            moveX = speed * Time.deltaTime * preMoveX / dis;
            moveY = speed * Time.deltaTime * preMoveY / dis;
            if (moveX > 0 && !faceRight)
            {
                SetFaceRight(true);
            }
            else if (moveX < 0 && faceRight)
            {
                SetFaceRight(false);
            }
            if (anim.GetFloat(Anim.Speed) == 0)
            {
                ToRun();
            }
            transform.position += new Vector3(moveX, 0, moveY);
        }
    }

    public void SetFaceRight(bool right)
    {
        faceRight = right;
        if (faceRight)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (walkType < 2)
        {
            return;
        }
        if (isGiveUp)
        {
            return;
        }
        if (collision.transform.tag.Equals(Tags.Player))
        {
            PeoplePlayer.instance.ToBeHurt(transform.position);
            SoundUtil.Play(audioSource);
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        // The followPeople check makes this act once per spawn, so inDangerNum and followObjs are
        // not counted twice.
        if (collider.tag.Equals(Tags.Player) && !followPeople)
        {
            followPeople = true;
            PeoplePlayer.instance.inDangerNum++;
            if (!PlaceManager.instance.followObjs.Contains(homeTag))
            {
                PlaceManager.instance.followObjs.Add(homeTag);
            }
        }
    }

    private void OutOfDanger()
    {
        isGiveUp = true;
        // capsuleColl stays off for the whole retreat and is switched back on only in BeActive.
        capsuleColl.enabled = false;
        // Aims from the current position toward home; ToMove keeps running along this aim because
        // ThinkWhatToDo is no longer called.
        preMoveX = homePosition.x - transform.position.x;
        preMoveY = homePosition.z - transform.position.z;
        ToRun();
        // isGiveUp is set above and checked by every caller, so this runs at most once per chase.
        // A wolf hurt before it noticed the player never counted in inDangerNum; it is marked as
        // following so that FixedUpdate takes it home.
        if (followPeople)
        {
            PeoplePlayer.instance.inDangerNum--;
        }
        followPeople = true;
    }

    /// <summary>
    /// Ignored during retreat. Damage adds up until damageMax (5); hits of 2 give 2, 4, then 6, so
    /// the third hit makes the wolf retreat and reports it to PlaceManager and TaskManager.
    /// </summary>
    public override void SetWolfDamage(int num, Vector3 hitPoint)
    {
        if (isGiveUp)
        {
            return;
        }
        SoundUtil.Play(audioSource);
        damage += num;
        if (damage >= damageMax)
        {
            OutOfDanger();
            PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
            TaskManager.instance.CheckFightSomeThing(Wuping.WolfObj, 1);
        }
        else
        {
            // A smaller hit knocks the wolf one impulse unit along X away from the hit point,
            // stops it, and delays its next decision by 3–5 s.
            if ((transform.position - hitPoint).x > 0)
            {
                rigidBody.AddForce(new Vector3(1, 0, 0), ForceMode.Impulse);
            }
            else
            {
                rigidBody.AddForce(new Vector3(-1, 0, 0), ForceMode.Impulse);
            }
            ToIdle();
            betTime = Random.Range(3f, 5);
        }
    }

    /// <summary>
    /// Respawns at homePos with chase, damage, timers and aim cleared; needed before another chase,
    /// since OutOfDanger leaves isGiveUp set.
    /// </summary>
    public override void BeActive(Vector3 homePos)
    {
        speed = speedNormal;
        anim.SetBool(Anim.DoDie, false);
        anim.SetFloat(Anim.Speed, 0);
        homePosition = homePos;
        transform.position = homePosition;
        // 改变状态
        isDie = false;
        isGiveUp = false;
        followPeople = false;
        damage = 0;
        dangeTime = 0;
        betTime = 4.5f;
        walkType = 0;
        preMoveX = 0;
        preMoveY = 0;
        capsuleColl.enabled = true;
        gameObject.SetActive(true);
        PeoplePlayer.instance.other2DSound.PlayWolfStart();
    }

    /// <summary>
    /// Hides the wolf and tells the parent's BaseHomeWupi, so the parent object must carry that
    /// component.
    /// </summary>
    public override void BeHidden()
    {
        gameObject.SetActive(false);
        followPeople = false;
        transform.parent.GetComponent<BaseHomeWupi>().BeHidden();
    }
}
