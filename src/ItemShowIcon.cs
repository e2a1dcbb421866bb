/*
 * Map marker that places a world target on a minimap relative to the player. SetIconActive stores
 * the map half-size and the scale factors. SetIconPosition, called with the player position, turns
 * the X/Z offset into an anchored position. It hides type 1 markers outside the map and pins other
 * types to the map's edge. Type 2 markers live thirty seconds, blinking during the last ten, then
 * ask MapManager to remove them by tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShowIcon : MonoBehaviour {

    private string myTag;
    private int showType; //0普通展示 1最大活动范围展示 2野生动物专用
    private float wBili, hBili, myWHbili;
    private float maxWidth, maxHeight;
    private float trueMaxWidth = 40, trueMaxHeight = 20;

    public Vector3 myPosition;

    private RectTransform myRect;
    public Text distanceText;
    public Image iconImage;

    private float totalShowTime;
    private bool isShow = true;
    private bool showStartDown = true;

    private void Update() {
        if (showType == 2) {
            totalShowTime = totalShowTime - Time.deltaTime;
            if (totalShowTime < 10 && totalShowTime > 0) {
                // Blink: alpha drops at 2 per second down to 0, then climbs back to 0.8, repeating
                // until the time is up.
                if (showStartDown) {
                    iconImage.color = new Color(iconImage.color.r, iconImage.color.g, iconImage.color.b, iconImage.color.a - 2f * Time.deltaTime);
                    if (iconImage.color.a <= 0) {
                        showStartDown = false;
                    }
                }
                else {
                    iconImage.color = new Color(iconImage.color.r, iconImage.color.g, iconImage.color.b, iconImage.color.a + 2f * Time.deltaTime);

                    if (iconImage.color.a >= 0.8f) {
                        showStartDown = true;
                    }
                }
            }
            if (totalShowTime <= 0) {
                MapManager.instance.RemoveShowIcon(myTag);
            }
        }
    }

    public void SetIconActive(string tag, float width, float height, Vector3 target, int type, Sprite sprite) {
        myTag = tag;
        showType = type;
        if (showType == 2) {
            totalShowTime = 30.0f;
        }
        if (type > 0) {
            distanceText.text = string.Empty;
        }

        iconImage.sprite = sprite;
        // Scale comes from the fixed 40 by 20 box. With width 200, maxWidth is 100 and wBili is
        // 0.4, so a world X offset of 20 becomes 50 map units. The aspect ratio compared against
        // later is always 2.
        myWHbili = trueMaxWidth / trueMaxHeight;//宽高比
        maxWidth = width / 2;
        maxHeight = height / 2;
        wBili = trueMaxWidth / maxWidth;
        hBili = trueMaxHeight / maxHeight;
        myPosition = target;
        myRect = GetComponent<RectTransform>();
    }

    public void SetIconPosition(Vector3 playerPosition) {
        float gapW = myPosition.x - playerPosition.x;
        float gapH = myPosition.z - playerPosition.z;
        Vector2 gapPos = new Vector2(gapW / wBili, gapH / hBili);
        if (showType == 1) {//最大活动范围图标
            if (Mathf.Abs(gapPos.x) > maxWidth || Mathf.Abs(gapPos.y) > maxHeight) {//超出地图
                if (isShow) {
                    isShow = false;
                    distanceText.enabled = false;
                    iconImage.enabled = false;
                }
            }
            else {
                if (isShow == false) {
                    isShow = true;
                    distanceText.enabled = true;
                    iconImage.enabled = true;
                }
            }
        }
        else {
            // Outside the map, the point is slid back along the line from the centre. When |x/y|
            // exceeds 2 it is pinned to the side edge, otherwise to the top or bottom edge. With
            // maxWidth 100, an offset of (300, 60) becomes (100, 20).
            if (Mathf.Abs(gapPos.x) > maxWidth || Mathf.Abs(gapPos.y) > maxHeight) {//超出地图
                if (Mathf.Abs(gapPos.x / gapPos.y) > myWHbili) {
                    if (gapPos.x > 0) {
                        gapPos = new Vector2(maxWidth, maxWidth * gapPos.y / gapPos.x);
                    }
                    else {
                        gapPos = new Vector2(-maxWidth, -maxWidth * gapPos.y / gapPos.x);
                    }
                }
                else {
                    if (gapPos.y > 0) {
                        gapPos = new Vector2(maxHeight * gapPos.x / gapPos.y, maxHeight);
                    }
                    else {
                        gapPos = new Vector2(-maxHeight * gapPos.x / gapPos.y, -maxHeight);
                    }
                }
            }
            if (showType == 0) {
                // The shown distance is twice the world distance, truncated to whole metres and
                // hidden at 10 or less: a world distance of 7.6 shows "15m".
                float dis = Vector3.Distance(playerPosition, myPosition) * 2;//地图坐标与世界不一样
                if (dis > 10) {
                    distanceText.text = (int)dis + "m";
                }
                else {
                    distanceText.text = string.Empty;
                }
            }
        }
        myRect.anchoredPosition = gapPos;
    }

    /// <summary>
    /// Type 2 markers report no sprite.
    /// </summary>
    public Sprite GetIconSprite() {
        if (showType == 2) {
            return null;
        }
        return iconImage.sprite;
    }

}
