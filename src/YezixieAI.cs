/*
 * Drives an animal that wanders near homePosition. Once the player touches it, it runs back toward
 * home at double speed until SetGone removes it. FixedUpdate picks the aim through IdleWalk or
 * DangerWalk, then steps along it with ToMove each frame, switching the animation between idle and
 * run. A killed one shows pick-up buttons, and BeCatch turns it into one YezixieFresh item.
 * BeCatch and SetGone reset the flee state before deactivating, so a later reactivation starts
 * calm.
 */
using UnityEngine;

public class YezixieAI : BaseAI
{
    public Animator anim;
    public Vector3 homePosition;
    public float speed = Speed.YezixieSpeed;
    private float speedNormal = Speed.YezixieSpeed;
    private float speedDanger = Speed.YezixieSpeed * 2;
    private bool faceRight = true;
    public float preMoveX;
    public float preMoveY;
    private float idleWalkTime;
    public float moveX;
    public float moveY;

    private void Awake()
    {
    }

    private void FixedUpdate()
    {
        if (isDie)
        {
            return;
        }
        if (!ifDanger)
        {
            IdleWalk();
        }
        else
        {
            DangerWalk();
        }
        ToMove();
    }

    public void ToIdle()
    {
        anim.SetFloat(Anim.Speed, 0);
    }

    private void ToRun()
    {
        anim.SetFloat(Anim.Speed, 1);
    }

    /// <summary>
    /// Re-aims from the current position toward homePosition every 2 s; BeDanger zeroes the timer,
    /// so the first aim is taken at once.
    /// </summary>
    private void DangerWalk()
    {
        if (idleWalkTime > 0)
        {
            idleWalkTime -= Time.deltaTime;
        }
        else
        {
            preMoveX = homePosition.x - transform.position.x;
            preMoveY = homePosition.z - transform.position.z;
            idleWalkTime = 2;
        }
    }

    /// <summary>
    /// 发呆和随机动
    /// </summary>
    private void IdleWalk()
    {
        if (idleWalkTime > 0)
        {
            idleWalkTime -= Time.deltaTime;
        }
        else
        {
            if (Random.Range(0, 10) > 5)
            {
                preMoveX = 0;
            }
            else if (transform.position.x - homePosition.x > 5)
            {
                preMoveX = -10;
            }
            else if (transform.position.x - homePosition.x < -5)
            {
                preMoveX = 10;
            }
            else
            {
                preMoveX = Random.Range(-10f, 10f);
            }
            if (Random.Range(0, 10) > 5)
            {
                preMoveY = 0;
            }
            else if (transform.position.z - homePosition.z > 5)
            {
                preMoveY = -10;
            }
            else if (transform.position.z - homePosition.z < -5)
            {
                preMoveY = 10;
            }
            else
            {
                preMoveY = Random.Range(-10f, 10f);
            }
            moveX = preMoveX;
            moveY = preMoveY;
            if (preMoveX == 0 && preMoveY == 0)
            {
                idleWalkTime = 10;
                ToIdle();
            }
            else
            {
                idleWalkTime = 1f;
            }
        }
    }

    /// <summary>
    /// Steps speed × deltaTime along the normalised aim on X and Z, so aim (10, 0) moves the full
    /// step on X. A zero animator speed is switched to run here, and only a full stop in IdleWalk
    /// or BeActive sets it back to idle.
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

    /// <summary>
    /// Only a fleeing animal is removed. It is sent back to homePosition and calmed while inactive,
    /// so reactivating the object starts it wandering from home.
    /// </summary>
    public override void SetGone()
    {
        if (ifDanger)
        {
            ifDanger = false;
            speed = speedNormal;
            gameObject.SetActive(false);
            transform.position = homePosition;
        }
    }

    /// <summary>
    ///被玩家碰到 进入范围或者被抓到
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        // Contact with a dead body shows its pick-up buttons; contact with a live one starts the
        // flight home at once.
        if (collider.tag.Equals(Tags.Player))
        {
            if (isDie)
            {
                buttons.SetActive(true);
            }
            else
            {
                BeDanger();
            }
        }
    }

    /// <summary>
    /// 玩家离开
    /// </summary>
    /// <param name="collider"></param>
    private void OnTriggerExit(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        if (collider.tag.Equals(Tags.Player))
        {
            if (isDie)
            {
                buttons.SetActive(false);
            }
        }
    }

    public override void BeDanger()
    {
        idleWalkTime = 0;
        ifDanger = true;
        speed = speedDanger;
    }

    /// <summary>
    /// The buttons are not shown here; they appear on the player's next trigger entry. The item
    /// reported is fixed to YezixieFresh.
    /// </summary>
    public override void BeDie(int dieType)
    {
        anim.SetBool(Anim.DoDie, true);
        isDie = true;
        PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
        CheckCatchDieType(dieType, Wuping.YezixieFresh);
    }

    /// <summary>
    /// Refuses with PackageFull if one more item does not fit. Otherwise it resets death, flee,
    /// speed and position before deactivating, then hands one YezixieFresh to the hand, the detail
    /// view and the task tracker.
    /// </summary>
    public override void BeCatch()
    {
        if (HandWupingManager.instance.CheckPagIsFull(1))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }
        buttons.SetActive(false);
        gameObject.SetActive(false);
        anim.SetBool(Anim.DoDie, false);
        isDie = false;
        ifDanger = false;
        speed = speedNormal;
        transform.position = homePosition;
        HandWupingManager.instance.AddHandThing(Wuping.YezixieFresh, 1);
        LookDetailNewManager.instance.GetOneWuping(Wuping.YezixieFresh, 1);
        TaskManager.instance.CheckGetSomeThing(Wuping.YezixieFresh, 1);
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
    }

    /// <summary>
    /// Respawns at homePos, alive and calm, with the idle animation.
    /// </summary>
    public override void BeActive(Vector3 homePos)
    {
        buttons.SetActive(false);
        speed = speedNormal;
        anim.SetBool(Anim.DoDie, false);
        anim.SetFloat(Anim.Speed, 0);
        homePosition = homePos;
        transform.position = homePosition;
        isDie = false;
        ifDanger = false;
        gameObject.SetActive(true);
    }

    public override void BeHidden()
    {
        gameObject.SetActive(false);
    }
}
