/*
 * An on-screen aim pad for throwing. A press inside the pad starts aiming: it enters shooting
 * camera mode, draws the trajectory preview through PeopleActionTail and puts the player into the
 * ready pose. Drags update the aim from the offset between the pointer and the pad origin, and an
 * arrow rotates toward it. Releasing within 0.5 seconds of pressing, or leaving the pad, cancels
 * the aim. A longer hold followed by a release throws the current tool for ids 2, 3 and 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnShootStayPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    public static OnShootStayPressed instance;
    public bool isDown = false;
    private Vector2 lastPressPointer;
    /// <summary>
    /// The pad's anchoredPosition, taken in Awake and used as the aim origin for every offset.
    /// </summary>
    private Vector2 centerPressPointer;
    public RectTransform moveArrow;
    private RectTransform rect;
    /// <summary>
    /// Hold-time countdown. While it is above zero, a release counts as a tap and cancels the aim.
    /// It is reset to 0.5 after every release or exit.
    /// </summary>
    private float downTime = 0.5f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        rect = GetComponent<RectTransform>();
        centerPressPointer = rect.anchoredPosition;
    }

    void OnEnable()
    {
        moveArrow.gameObject.SetActive(false);
        isDown = false;
    }

    void FixedUpdate()
    {
        if (isDown)
        {
            // Counts down only while the pad is held.
            if (downTime > 0)
            {
                downTime -= Time.deltaTime;
            }
            // The arrow appears only once the pointer has moved off the origin.
            if (lastPressPointer != centerPressPointer)
            {
                float deltaX = lastPressPointer.x - centerPressPointer.x;
                // For example, an offset of (1,1) gives 45 and a rotation of -45, while (-1,1)
                // also gives 45 but a rotation of +45. A zero deltaX leaves the rotation at 0.
                float angle = Angle360(new Vector3((lastPressPointer.x - centerPressPointer.x), (lastPressPointer.y - centerPressPointer.y), 0));
                if (deltaX > 0)
                {
                    moveArrow.localRotation = Quaternion.Euler(0f, 0f, angle - 90f);
                }
                else if (deltaX < 0)
                {
                    moveArrow.localRotation = Quaternion.Euler(0f, 0f, 90f - angle);
                }
                else
                {
                    moveArrow.localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
                if (!moveArrow.gameObject.activeSelf)
                {
                    moveArrow.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns the unsigned angle between the vector and the horizontal axis on its x side, negated
    /// when y is negative, so the result lies between -90 and 90. An x of 0 is measured against the
    /// negative axis.
    /// </summary>
    private float Angle360(Vector3 to)
    {
        if (to.x > 0)
        {
            if (to.y < 0)
            {
                return -Vector3.Angle(new Vector3(1, 0, 0), to);
            }
            else
            {
                return Vector3.Angle(new Vector3(1, 0, 0), to);
            }
        }
        else
        {
            if (to.y < 0)
            {
                return -Vector3.Angle(new Vector3(-1, 0, 0), to);
            }
            else
            {
                return Vector3.Angle(new Vector3(-1, 0, 0), to);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drags are ignored unless a press has started aiming.
        if (!isDown)
        {
            return;
        }
        Vector2 pointVector = new Vector2();//接收返回的坐标
        // 这么长是因为东西太多了，我们通过eventData能够获取场景、摄像机等UI相关的东西
        bool rectResult = RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, eventData.enterEventCamera, out pointVector);
        // If the conversion into the pad's local space fails, the previous aim is kept.
        if (rectResult)
        {
            lastPressPointer = pointVector;
            PeopleActionTail.instance.MoveShoot(lastPressPointer.x - centerPressPointer.x, lastPressPointer.y - centerPressPointer.y);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // No aiming starts while the player has a pending action or the pad is already held.
        if (PeoplePlayer.instance.willDoneAction > 0)
        {
            return;
        }
        if (isDown)
        {
            return;
        }
        Vector2 pointVector = new Vector2();
        // 这么长是因为东西太多了，我们通过eventData能够获取场景、摄像机等UI相关的东西
        bool rectResult = RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, eventData.enterEventCamera, out pointVector);
        if (rectResult)
        {
            lastPressPointer = pointVector;
            isDown = true;
            CameraMove.instance.isShooting = true;
            PeopleActionTail.instance.ReadyShoot(lastPressPointer.x - centerPressPointer.x, lastPressPointer.y - centerPressPointer.y);

            PeoplePlayer.instance.ToReadyShoot();
            // Tool 4 also plays a start sound when aiming begins.
            if (ToolManager.instance.GetToolId() == 4)
            {
                PeoplePlayer.instance.toolSound.PlayGongStartAudio();
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release before the hold timer runs out is handled as a cancel: the same teardown as
        // OnPointerExit, with no throw.
        if (isDown && downTime > 0)
        {
            moveArrow.gameObject.SetActive(false);
            isDown = false;
            CameraMove.instance.isShooting = false;
            PeopleActionTail.instance.ResetShoot();

            PeoplePlayer.instance.ToResetShoot();//先切换回原来的状态

            PeoplePlayer.instance.ToResetShootFaceRight();
            downTime = 0.5f;
            return;
        }

        if (isDown)
        {
            Vector2 pointVector = new Vector2();
            // 这么长是因为东西太多了，我们通过eventData能够获取场景、摄像机等UI相关的东西
            bool rectResult = RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, eventData.enterEventCamera, out pointVector);
            if (rectResult)
            {
                lastPressPointer = pointVector;
            }
            moveArrow.gameObject.SetActive(false);
            isDown = false;
            // The camera keeps its shooting offset for a moment after the throw, and CameraMove
            // clears it later unless the pad is pressed again.
            CameraMove.instance.ResetCameraLate();

            // Tools other than 2, 3 and 4 release without throwing.
            if (ToolManager.instance.GetToolId() == 2)
            {
                PeoplePlayer.instance.ToThrow(2);//开始投掷石头
            }
            else if (ToolManager.instance.GetToolId() == 3)
            {
                PeoplePlayer.instance.ToThrow(3);//开始投掷粽子
            }
            else if (ToolManager.instance.GetToolId() == 4)
            {
                PeoplePlayer.instance.ToThrow(4);//开始投掷箭
            }
        }
        downTime = 0.5f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the pad while it is held cancels the aim instead of throwing.
        if (isDown)
        {
            moveArrow.gameObject.SetActive(false);
            isDown = false;
            CameraMove.instance.isShooting = false;
            PeopleActionTail.instance.ResetShoot();

            PeoplePlayer.instance.ToResetShoot();

            PeoplePlayer.instance.ToResetShootFaceRight();
            downTime = 0.5f;
        }
    }
}
