/*
 * Flies one thrown stone. SetStoneEnable sets a normalized launch velocity, and FixedUpdate
 * applies gravity until the stone reaches height 0. On land, the stone then snaps to the ground,
 * plays a landing sound and rolls with decaying horizontal speed (gunStart). When the roll ends it
 * deactivates, either spawning a broken stone or handing the spot to ThrowManager.ShowStone. In
 * water it is handed over at once, with no roll. Hits can kill a Frog or Sijiaoshe, and on level 0
 * they also drive tutorial steps through TrainManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowStone : MonoBehaviour
{
	public Transform childSprite;
	public Transform shadowSprite;
	public SpriteRenderer shadowSr;
    public List<int> lastSeaEnterHashCode = new List<int>();     //上个让自己入海的生物
    private float myPower = Constants.MyPower;
    private float stoneSpeed = Speed.StoneSpeed;
    private float xPower = 0;
    private float yPower = 0;
    private bool inWater = false;   //是否在海中
    /// <summary>
    /// True while the stone rolls on the ground. During that time OnTriggerEnter does nothing and
    /// gravity is not applied.
    /// </summary>
    private bool gunStart = false;   //开始聚落的动画效果
    private Vector3 initLocalPos = new Vector3(0, 0, 0); //初始化的本地位置
    private bool beTarget = false;  //是否被对准了

    private bool canHurt = true;  //攻击欲望

    // Use this for initialization
    void Awake()
	{

	}

    void FixedUpdate()
    {
        // Height 0 or below means the stone is on the ground, so the roll or the handoff runs.
        // Otherwise it is still in flight.
        if (transform.position.y <= 0)
        {
            if (gunStart)
            {
                if (xPower > 0)
                {
                    // Rolling speed decays at 10 units per second toward zero. The sign check ends
                    // the roll on overshoot, and at once for a stone that lands with none.
                    xPower -= Time.deltaTime * 10;
                    // For example, an xPower of 2 reaches 0 after 0.2 s of roll.
                    if (xPower <= 0)
                    {
                        gunStart = false;
                    }
                }
                else
                {
                    xPower += Time.deltaTime * 10;
                    if (xPower >= 0)
                    {
                        gunStart = false;
                    }
                }

                Vector3 newPos = new Vector3(stoneSpeed * xPower * Time.deltaTime, 0, 0);
                transform.position += newPos;

                if (!gunStart)
                {
                    // "> 85" breaks on rolls of 86 to 99 (14%). After a kill, "> 40" breaks on 41
                    // to 99 (59%). Stones never break on level 0 or in water.
                    int candit = 85;
                    if (beTarget)
                    {
                        candit = 40;
                    }

                    if (!inWater && UnityEngine.Random.Range(0, 100) > candit && GameData.gameLevel > 0)
                    {
                        //破碎了
                        GameObject brokenStonePrefab = PrefabUtil.ProducePrefab("Prefab/Build/BrokenStone");
                        brokenStonePrefab.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                        LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.StoneIsBroken));
                    }
                    else
                    {
                        ThrowManager.instance.ShowStone(new Vector3(transform.position.x, 0, transform.position.z), inWater);
                    }
                    PeoplePlayer.instance.ToResetShootFaceRight();
                    gameObject.SetActive(false);
                    transform.localPosition = initLocalPos;
                }
            }
            else
            {
                // This is the first ground step, since gunStart is still false.
                if (inWater)
                {
                    ThrowManager.instance.ShowStone(new Vector3(transform.position.x, 0, transform.position.z), inWater);
                    gameObject.SetActive(false);
                    transform.localPosition = initLocalPos;

                }
                else
                {
                    // The stone is pinned to the ground, and the sprite and shadow get fixed local
                    // offsets, because ToTruePos is not used during the roll.
                    transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                    shadowSprite.localPosition = new Vector3(0, 0, 0);
                    childSprite.localPosition = new Vector3(0, 0.03f, 0.03f);
                    ThrowManager.instance.ShowThrowDownSound(transform.position);
                    gunStart = true;
                }
            }

        }
        else
        {
            // This is flight: gravity, movement, the projected sprite and a fading shadow, the
            // same as the arrow's flight.
            yPower -= Constants.Gravity * Time.deltaTime;
            Vector3 newPos = new Vector3(stoneSpeed * xPower * Time.deltaTime, stoneSpeed * yPower * Time.deltaTime, 0);
            transform.position += newPos;
            childSprite.position = ToTruePos();
            shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
            if (transform.position.y > 4)
            {
                shadowSr.color = new Color(1, 1, 1, 0f);
            }
            else
            {
                shadowSr.color = new Color(1, 1, 1, 1 - transform.position.y * 0.25f);
            }
        }


    }

    private Vector3 ToTruePos()
    {
        return new Vector3(transform.position.x, transform.position.y / 2f, transform.position.z + transform.position.y / 2f);
    }

    /// <summary>
    /// 拿能射出去的石头
    /// </summary>
    public void SetStoneEnable(float x, float y)
    {
        this.lastSeaEnterHashCode.Clear();
        float distance = Mathf.Sqrt(x * x + y * y);
        // For example, (3, 4) gives xPower = myPower * 0.6 and yPower = myPower * 0.8. There is no
        // angle check, so a stone thrown steeply down flies like any other.
        xPower = myPower * x / distance;
        yPower = myPower * y / distance;
        transform.localPosition = initLocalPos;
        shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
        childSprite.position = ToTruePos();
        OutWater();
        canHurt = true;
        // Clearing gunStart makes the next ground contact start a new landing instead of
        // continuing an old roll.
        gunStart = false;
        beTarget = false;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 下海
    /// </summary>
    public void EnterWater()
    {
		shadowSr.sortingLayerName = SortingLayers.Ground.ToString();
		shadowSr.sortingOrder = -4;
        inWater = true;
    }

    /// <summary>
    /// 上岸
    /// </summary>
    public void OutWater()
    {
		shadowSr.sortingLayerName = SortingLayers.Ground.ToString();
        shadowSr.sortingOrder = 5;
        inWater = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (gunStart)   //聚落过程不产生任何效果
        {
            return;
        }
        //先有狼碰撞自己再说
        if (Tags.Wolf.Equals(collider.tag) || Tags.DaEyu.Equals(collider.tag))
        {
            if (!collider.isTrigger)
            {
                // A stone hit does 1 damage to a wolf or DaEyu, against 3 from an arrow or zuzi.
                collider.GetComponent<BaseAI>().SetWolfDamage(1, transform.position);
            }
        }

        if (Tags.Frog.Equals(collider.tag) || Tags.Bird.Equals(collider.tag) || Tags.Fish.Equals(collider.tag) || Tags.Tuzi.Equals(collider.tag) || Tags.Sijiaoshe.Equals(collider.tag) || Tags.Yeya.Equals(collider.tag))
        {
            if (collider.isTrigger)
            {
                collider.GetComponent<BaseAI>().BeDanger();
            }
            else
            {
                // Frog and Sijiaoshe are killed with BeDie(0) but not carried. The kill raises the
                // break odds and ends canHurt, so there is one kill per throw. A Tuzi only gets a
                // message.
                if (canHurt && !inWater)
                {
                    if (Tags.Frog.Equals(collider.tag) || Tags.Sijiaoshe.Equals(collider.tag))
                    {
                        DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.ToolCatchAnimal);
                        collider.GetComponent<BaseAI>().BeDie(0);
                        beTarget = true;
                        canHurt = false;
                    }
                    if (Tags.Tuzi.Equals(collider.tag))
                    {
                        LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.TheAnimalCantUseStone));
                    }
                }
                // This Yeya message has no inWater check. It repeats on each contact until a kill
                // clears canHurt.
                if (canHurt && Tags.Yeya.Equals(collider.tag))
                {
                    LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.TheAnimalCantUseStone));
                }
                // On level 0, these tutorial hooks fire on any solid hit, whatever canHurt or
                // inWater are. A bird hit during step 9 finishes the task and sends the bird
                // flying, and a frog hit during step 8 hides the tip image.
                if (GameData.gameLevel == 0)
                {
                    if (TrainManager.instance.trainStart == 9)
                    {
                        if (Tags.Bird.Equals(collider.tag))
                        {
                            TrainManager.instance.FinishTheTask();
                            collider.GetComponent<BirdAI>().SetTrainFlyRun();
                        }
                    }
                    if (TrainManager.instance.trainStart == 8)
                    {
                        if (Tags.Frog.Equals(collider.tag))
                        {
                            TrainTaskManager.instance.HideTipImage();

                        }
                    }
                }
            }
        }
    }
}
