/*
 * Drives an animal that wanders around its spawn point until the player comes near; after a short
 * delay it flies up and away and disappears. Once killed it can be picked up into the player's
 * hand. FixedUpdate switches between the wander and the flight. In the wander, IdleWalk sets a
 * direction and ToMove steps along it on X and Z. The flight moves on X and Y for two seconds
 * before BeHidden. BeActive undoes the changes that BeDie and BeDanger make.
 */
using UnityEngine;

public class YeyaAI : BaseAI
{
    private float speed = Speed.YeyaSpeed;
    private float speedNormal = Speed.YeyaSpeed;
    /// <summary>
    /// Ten times the wander speed, used only for the flight away.
    /// </summary>
    private float speedDanger = Speed.YeyaSpeed * 10;
    public Animator anim;
    private Vector3 centerPos;
    /// <summary>
    /// Wander half-width around centerPos on X and Z; once the animal is past it, the next pick
    /// steers back.
    /// </summary>
    public float distance = 1;
    private bool faceRight = true;

    /// <summary>
    /// Delay of 0.1–0.5 s before BeDanger after the player enters; it is counted down even while
    /// the animal is already flying.
    /// </summary>
    private float dangerTime;
    private float dangerLastTime;
    private float preMoveX;
    private float preMoveY;
    private float idleWalkTime;
    public float moveX;
    public float moveY;
    public SpriteRenderer[] body;
    public SpriteRenderer shadow;
    private SphereCollider spCollider;
    private CapsuleCollider caCollider;
    public Wuping fishType;
    public AudioClip yeyaIdleClip;
    public AudioClip yeyaFlyClip;
    private AudioSource audioSource;

    private void Awake()
    {
        centerPos = transform.position;
        spCollider = GetComponent<SphereCollider>();
        caCollider = GetComponent<CapsuleCollider>();
        audioSource = GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        if (isDie)
        {
            return;
        }
        if (dangerTime > 0)
        {
            dangerTime -= Time.deltaTime;
            if (dangerTime <= 0)
            {
                BeDanger();
            }
        }
        if (ifDanger)
        {
            if (faceRight)
            {
                // The flight goes in the facing direction and climbs on Y at half the horizontal
                // rate, ignoring preMove.
                transform.position += new Vector3(speed * Time.deltaTime, speed * Time.deltaTime / 2, 0);
            }
            else
            {
                transform.position += new Vector3(-speed * Time.deltaTime, speed * Time.deltaTime / 2, 0);
            }
            if (dangerLastTime > 0)
            {
                dangerLastTime -= Time.deltaTime;
                if (dangerLastTime <= 0)
                {
                    BeHidden();
                    dangerLastTime = 0;
                }
            }
        }
        else
        {
            IdleWalk();
            ToMove();
        }
    }

    /// <summary>
    /// Moves speed × deltaTime along the normalised aim on X and Z and flips facing by the sign of
    /// X; aim (−6, 8) has length 10, so the step splits into −0.6 and 0.8.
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
            transform.position += new Vector3(moveX, 0, moveY);
        }
    }

    /// <summary>
    /// Every 1 s it picks a new aim for each axis. The aim is 0 with 4-in-10 odds (Random.Range(0,
    /// 10) &gt; 5 means 6–9). It is a fixed 10 back toward centerPos when the animal is beyond
    /// distance, and otherwise random in −10..10. If both axes come out zero, it stands for 3 s and
    /// plays the idle clip.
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
            else if (transform.position.x - centerPos.x > distance)
            {
                preMoveX = -10;
            }
            else if (transform.position.x - centerPos.x < -distance)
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
            else if (transform.position.z - centerPos.z > distance)
            {
                preMoveY = -10;
            }
            else if (transform.position.z - centerPos.z < -distance)
            {
                preMoveY = 10;
            }
            else
            {
                preMoveY = Random.Range(-10f, 10f);
            }
            moveX = preMoveX;
            moveY = preMoveY;
            if (preMoveX == 0 && preMoveY == 0 && !ifDanger)
            {
                idleWalkTime = 3;
                audioSource.clip = yeyaIdleClip;
                SoundUtil.Play(audioSource);
            }
            else
            {
                idleWalkTime = 1f;
            }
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
    /// A dead body only shows its pick-up buttons. A live one gets a fresh wander pick at once and
    /// is scheduled to fly after 0.1–0.5 s. Re-entry during flight schedules BeDanger again, which
    /// restarts the 2 s flight.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        if (collider.tag.Equals(Tags.Player))
        {
            if (isDie)
            {
                buttons.SetActive(true);
            }
            else
            {
                idleWalkTime = 0;
                dangerTime = Random.Range(0.1f, 0.5f);
            }
        }
    }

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

    /// <summary>
    /// Switches to the flight: fast speed, 2 s lifetime, no shadow, fly animation, looping fly
    /// sound, and a water slash at the starting point.
    /// </summary>
    public override void BeDanger()
    {
        speed = speedDanger;
        ifDanger = true;
        dangerTime = 0;
        dangerLastTime = 2;
        shadow.gameObject.SetActive(false);
        anim.SetBool(Anim.DoFly, true);
        audioSource.clip = yeyaFlyClip;
        SoundUtil.PlayLoop(audioSource);
        ThrowManager.instance.ShowWaterSlash(transform.position);
    }

    public override void BeDie(int dieType)
    {
        isDie = true;
        anim.SetBool(Anim.DoDie, true);
        // spCollider shrinks from its live radius of 2.4 to 0.4 and the body sprites move to the
        // Ground layer at order −4; BeActive restores both.
        spCollider.radius = 0.4f;
        for (int i = 0; i < body.Length; i++)
        {
            body[i].sortingLayerName = SortingLayers.Ground.ToString();
            body[i].sortingOrder = -4;
        }
        SoundUtil.Stop(audioSource);
        PlaceManager.instance.AddChangeObj(homeTag, 1, wpType);
        CheckCatchDieType(dieType, fishType);
    }

    /// <summary>
    /// Refuses and shows PackageFull when the package cannot take one more item. Otherwise it gives
    /// one fishType to the hand, the detail view and the task tracker, then deactivates. isDie
    /// stays set until BeActive.
    /// </summary>
    public override void BeCatch()
    {
        if (HandWupingManager.instance.CheckPagIsFull(1))
        {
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

    /// <summary>
    /// Respawns at homePos, which also becomes the new wander centre.
    /// </summary>
    public override void BeActive(Vector3 homePos)
    {
        buttons.SetActive(false);
        speed = speedNormal;
        centerPos = homePos;
        isDie = false;
        ifDanger = false;
        transform.position = centerPos;
        dangerTime = 0;
        dangerLastTime = 0;
        anim.SetBool(Anim.DoFly, false);
        anim.SetBool(Anim.DoDie, false);
        for (int i = 0; i < body.Length; i++)
        {
            body[i].sortingLayerName = SortingLayers.Default.ToString();
            body[i].sortingOrder = 0;
        }
        shadow.gameObject.SetActive(true);
        spCollider.radius = 2.4f;
        gameObject.SetActive(true);
        audioSource.clip = yeyaIdleClip;
        SoundUtil.Play(audioSource);
    }

    public override void BeHidden()
    {
        gameObject.SetActive(false);
    }
}
