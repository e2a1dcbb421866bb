/*
 * Drives player movement from an on-screen stick or from keyboard axes. Pointer handlers map
 * touches into this control's local space and set isDown. FixedUpdate picks the path chosen in
 * Start. PhoneMove and PcMove write a direction into peoplePlayer.preMoveX/Y, turn the map
 * position icon and ease the knob toward its rim. When input stops, they put the player into idle
 * once and ease the knob back to center. Start must find PeoplePlayer.instance set, because
 * FixedUpdate dereferences peoplePlayer every step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    /// <summary>
    /// The first instance to run Awake keeps this slot, and later ones do not replace it.
    /// </summary>
    public static MoveControl instance;
    private bool isDown;
    public RectTransform basePointer;
    public RectTransform movePointer;
    private PeoplePlayer peoplePlayer;
    private Vector2 lastPressPointer;
    /// <summary>
    /// Anchored position of the knob base taken in Awake; PhoneMove subtracts it from the touch
    /// point to get a direction.
    /// </summary>
    private Vector2 centerPressPointer;
    private RectTransform rect;
    private Vector2 movePos;
    public Image[] moveImages;
    /// <summary>
    /// Radius in UI units the knob aims for, however far the stick is pushed.
    /// </summary>
    private float iconFar = 58;
    /// <summary>
    /// Lerp rate: at a 0.02 s step, t is 0.2, so the knob covers a fifth of its remaining distance
    /// each step.
    /// </summary>
    private float moveSpeed = 10f;
    private bool isPhone = true;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        centerPressPointer = basePointer.anchoredPosition;
        for (int i = 0; i < moveImages.Length; i++)
        {
            // Idle transparency, raised to 0.8 while pressed and restored on release or exit.
            moveImages[i].color = new Color(1, 1, 1, 0.3f);
        }


        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // Only the Windows player and the macOS editor or player use keys; every other platform,
        // including the Windows editor, uses the touch path.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            isPhone = false;
        }
        else
        {
            isPhone = true;
        }

        peoplePlayer = PeoplePlayer.instance;
    }

    void FixedUpdate()
    {
        // Nothing runs while movement is blocked, not even the knob's return to center.
        if (!peoplePlayer.canMove) return;

        if (isPhone)
        {
            PhoneMove();
        }
        else
        {
            PcMove();
        }
    }

    void PcMove()
    {
        // Recomputed from the axes every step, so on PC this overwrites whatever the pointer
        // handlers set.
        isDown = false;
        if (Input.GetAxis("Horizontal") != 0)
        {
            isDown = true;
        }

        if (Input.GetAxis("Vertical") != 0)
        {
            isDown = true;
        }

        if (isDown && !peoplePlayer.isLookWuping)
        {
            if (peoplePlayer.canMove)
            {
                peoplePlayer.preMoveX = Input.GetAxis("Horizontal");
                peoplePlayer.preMoveY = Input.GetAxis("Vertical");
                movePos = new Vector3(peoplePlayer.preMoveX, peoplePlayer.preMoveY);
                MapManager.instance.SetMyPosIconRotation(movePos.x, movePos.y);
                SetIconMove();
            }
            else
            {
                SetIconStop();
            }
        }
        else
        {
            // While an action is pending, skip both the reset and the knob's return.
            if (peoplePlayer.willDoneAction > 0) return;
            // After the values are zeroed, later idle steps skip this block, so ToIdle runs once
            // per stop.
            if (peoplePlayer.preMoveX != 0 || peoplePlayer.preMoveY != 0)
            {
                peoplePlayer.ToIdle();
                peoplePlayer.preMoveX = 0;
                peoplePlayer.preMoveY = 0;
                if (peoplePlayer.GetFaceRight())
                {
                    MapManager.instance.SetMyPosIconRotation(1, 0);
                }
                else
                {
                    MapManager.instance.SetMyPosIconRotation(-1, 0);
                }
            }

            SetIconStop();
        }
    }

    void PhoneMove()
    {
        // This path also blocks on isLookBaoxiang, which PcMove does not check.
        if (isDown && !peoplePlayer.isLookWuping && !peoplePlayer.isLookBaoxiang)
        {
            if (peoplePlayer.canMove)
            {
                // Unnormalized offset: a touch at (30,40) with the center at (0,0) sends (30,40)
                // to the player.
                movePos = lastPressPointer - centerPressPointer;
                peoplePlayer.preMoveX = movePos.x;
                peoplePlayer.preMoveY = movePos.y;
                MapManager.instance.SetMyPosIconRotation(movePos.x, movePos.y);
                SetIconMove();
            }
            else
            {
                SetIconStop();
            }
        }
        else
        {
            if (peoplePlayer.willDoneAction > 0) return;
            if (peoplePlayer.preMoveX != 0 || peoplePlayer.preMoveY != 0)
            {
                peoplePlayer.ToIdle();
                peoplePlayer.preMoveX = 0;
                peoplePlayer.preMoveY = 0;
                if (peoplePlayer.GetFaceRight())
                {
                    MapManager.instance.SetMyPosIconRotation(1, 0);
                }
                else
                {
                    MapManager.instance.SetMyPosIconRotation(-1, 0);
                }
            }

            SetIconStop();
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 tcMovePos = new Vector2();
        var mapped =
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position,
                eventData.enterEventCamera,
                out tcMovePos);
        // If the point can't be mapped, the previous position and press state stay.
        if (mapped)
        {
            lastPressPointer = tcMovePos;
            isDown = true;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // On gameLevel 0 with trainStart 1, any press hides the tip.
        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 1)
        {
            PointTipNewManager.instance.SetDisable();
        }

        Vector2 tcMovePos = new Vector2();
        var mapped =
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position,
                eventData.enterEventCamera,
                out tcMovePos);
        if (mapped)
        {
            lastPressPointer = tcMovePos;
            isDown = true;
        }

        for (int i = 0; i < moveImages.Length; i++)
        {
            moveImages[i].color = new Color(1, 1, 1, 0.8f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        for (int i = 0; i < moveImages.Length; i++)
        {
            moveImages[i].color = new Color(1, 1, 1, 0.3f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
        for (int i = 0; i < moveImages.Length; i++)
        {
            moveImages[i].color = new Color(1, 1, 1, 0.3f);
        }
    }

    private void SetIconMove()
    {
        // movePos (30,40) gives d = 50, so the target is (34.8, 46.4), which is 58 along the same
        // direction. A zero vector is skipped, which avoids dividing by zero.
        float d = Mathf.Sqrt(movePos.x * movePos.x + movePos.y * movePos.y);
        if (d > 0)
        {
            float moveX = movePos.x * iconFar / d;
            float moveY = movePos.y * iconFar / d;
            float x = Mathf.Lerp(movePointer.anchoredPosition.x, moveX, Time.deltaTime * moveSpeed);
            float y = Mathf.Lerp(movePointer.anchoredPosition.y, moveY, Time.deltaTime * moveSpeed);
            movePointer.anchoredPosition = new Vector2(x, y);
        }
    }

    private void SetIconStop()
    {
        // Eases toward zero rather than snapping, so the knob only approaches center over several
        // steps.
        float x = Mathf.Lerp(movePointer.anchoredPosition.x, 0, Time.deltaTime * moveSpeed);
        float y = Mathf.Lerp(movePointer.anchoredPosition.y, 0, Time.deltaTime * moveSpeed);
        movePointer.anchoredPosition = new Vector3(x, y);
    }

    public void Active()
    {
        this.gameObject.SetActive(true);
    }


    public void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
