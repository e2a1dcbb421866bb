/*
 * Moves an animal around a home point on each physics step and handles alarm, death, capture and
 * respawn. FixedUpdate chooses a heading through IdleWalk or DangerWalk. Those two methods only
 * set preMoveX, preMoveY and a countdown. ToMove then turns that heading into a per-step
 * displacement, flips the model and starts the run animation. Contacts from the player, or from
 * objects tagged Wolf or DaEyu, call BeDanger, which doubles speed. SetGone, BeCatch and BeActive
 * put the fields back to their calm values.
 */
using UnityEngine;

public class TuziAI : BaseAI
{
    public Animator anim;
    public float speed = Speed.TuziSpeed;
    public Vector3 homePosition;

    private float speedNormal = Speed.TuziSpeed;
    private float speedDanger = Speed.TuziSpeed * 2;

    public float preMoveX;
    public float preMoveY;
    /// <summary>
    /// Seconds left before a new heading is picked. Both walk modes share it, so BeDanger zeroes it
    /// to force an immediate re-aim.
    /// </summary>
    private float idleWalkTime = 0f;
    public float moveX;
    public float moveY;
    /// <summary>
    /// Holds the current facing so that SetFaceRight is called only when the sign of moveX changes.
    /// </summary>
    private bool faceRight = true;

    public SphereCollider yujingCircle;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (isDie)
        {
            return;
        }
        else if (!ifDanger)
        {
            IdleWalk();
        }
        else
        {
            DangerWalk();
        }
        // A dead animal returns earlier in this method, so it never moves.
        ToMove();
    }

    public void ToIdle()
    {
        SoundUtil.Play(audioSource);
        anim.SetFloat(Anim.Speed, 0);
    }

    void ToRun()
    { 
         anim.SetFloat(Anim.Speed,1);
    }

    void DangerWalk()
    {
        // While alarmed, the animal re-aims at home every 2 seconds. The raw offset is enough
        // because ToMove normalizes it.
        if (idleWalkTime > 0)
        {
            idleWalkTime -= Time.deltaTime;
        }
        else
        {
            preMoveX = homePosition.x - transform.position.x;
            preMoveY = homePosition.z - transform.position.z;
            idleWalkTime = 2f;
        }
    }

    void IdleWalk()
    {
        if (idleWalkTime > 0)
        {
            idleWalkTime -= Time.deltaTime;
        }
        else
        {
            // Range(0, 10) on ints gives 0 to 9, so values 6 to 9 give a 40% chance of no motion
            // on this axis. Otherwise, beyond 5 units from home the animal is pushed back with -10
            // or 10. Inside that distance the value is random in [-10, 10].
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

            // These raw values are overwritten by ToMove with the per-step displacement.
            moveX = preMoveX;
            moveY = preMoveY;
            // If both axes came out zero, the animal rests 10 seconds and plays the idle sound.
            // Any other heading is followed for 1 second.
            if (preMoveX == 0 && preMoveY == 0)//如果这次随机出来的数没动，接着歇
            {
                idleWalkTime = 10f;
                ToIdle();
            }
            else
            {
                idleWalkTime = 1f;
            }
        }
    }

    void ToMove()
    {
        // A zero heading means standing still. The animator speed is not reset here; ToIdle does
        // that.
        if (preMoveX == 0 && preMoveY == 0)
        {
            return;
        }
        float hyp = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
        if (hyp > 0)
        {
            // Dividing by hyp keeps the speed the same in every direction. For example, a heading
            // of (3, 4) has hyp 5, so the step is speed*dt*(0.6, 0.8).
            moveX = speed * Time.deltaTime * preMoveX / hyp;
            moveY = speed * Time.deltaTime * preMoveY / hyp;

            if (moveX > 0 && !faceRight)
            {
                SetFaceRight(true);
            }
            else if (moveX < 0 && faceRight)
            {
                SetFaceRight(false);
            }

            // The run animation is set only when the animator reads 0, not on every step.
            if (anim.GetFloat(Anim.Speed) == 0)
            {
                ToRun();
            }

            // moveY is applied to world z, so the height never changes.
            transform.position += new Vector3(moveX, 0, moveY);
        }
    }

    // 设置朝向
    public void SetFaceRight(bool right)
    {

        faceRight = right;
        if (faceRight)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // A negative x scale mirrors the model to face left.
            transform.localScale = new Vector3(-1, 1f, 1f);
        }
    }

    public override void SetGone()
    {
        // Acts only while alarmed. It clears the alarm, restores speed, hides the object and puts
        // it back at home.
        if (ifDanger)
        {
            ifDanger = false;
            speed = speedNormal;
            gameObject.SetActive(false);
            transform.position = homePosition;
        }
    }

    void OnTriggerEnter(Collider collider) // 触发式碰撞
    {
        // Trigger colliders are ignored, so only solid colliders count.
        if (collider.isTrigger)
        {
            return;
        }
        else
        {
            if (collider.tag.Equals(Tags.Player))
            {
                // A dead body touched by the player shows its buttons instead of raising an alarm.
                if (isDie)
                {
                    buttons.SetActive(true);
                }
                else
                {
                    BeDanger();
                }
            }
            else if (collider.tag.Equals(Tags.Wolf) || Tags.DaEyu.Equals(collider.tag))
            {
                BeDanger();
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        else
        {
            // Hides the buttons again when the player leaves a dead body.
            if (collider.tag.Equals(Tags.Player) && isDie)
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
        SoundUtil.Play(audioSource);
    }

    public override void BeDie(int dieType)
    {
        anim.SetBool(Anim.DoDie, true);
        isDie = true;
        PlaceManager.instance.AddChangeObj(homeTag, 1,wpType);
        CheckCatchDieType(dieType, Wuping.TuziObj);
        // Shrinks yujingCircle from the 1.8 set in BeActive down to 0.5.
        yujingCircle.radius = 0.5f;
    }

    public override void BeCatch()
    {
        // When the package is full, the method shows a message and leaves the animal untouched.
        if (HandWupingManager.instance.CheckPagIsFull(1))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }

        // Resets the animal to its alive, calm state at home before adding one item to the hand,
        // recording it and checking tasks.
        buttons.SetActive(false);
        gameObject.SetActive(false);
        anim.SetBool(Anim.DoDie, false);
        isDie = false;
        ifDanger = false;
        speed = speedNormal;
        transform.position = homePosition;
        HandWupingManager.instance.AddHandThing(Wuping.TuziObj, 1);
        LookDetailNewManager.instance.GetOneWuping(Wuping.TuziObj, 1);
        TaskManager.instance.CheckGetSomeThing(Wuping.TuziObj, 1);
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
    }

    /// <summary>
    /// Respawns at the given home position with all state reset and the larger circle radius.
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
        yujingCircle.radius = 1.8f;
        gameObject.SetActive(true);
    }
    public override void BeHidden()
    {
        // Unlike SetGone and BeCatch, this only hides the object and keeps its state.
        gameObject.SetActive(false);
    }
}
