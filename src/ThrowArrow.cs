/*
 * Flies one thrown arrow. SetArrowEnable turns an aim direction into a launch velocity, and
 * FixedUpdate then applies gravity each physics step, moving the object, its projected sprite and
 * a shadow that fades with height. OnTriggerEnter can kill one small animal per throw, carry it
 * along and halve the remaining velocity. On landing the arrow deactivates and either spawns a
 * broken arrow or hands the landing spot, facing and any carried animal to ThrowManager.ShowArrow.
 * EnterWater and OutWater, called from WaterEnter, set the inWater flag, which blocks catching and
 * breaking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThrowArrow : MonoBehaviour
{
	public Transform childSprite;
	public Transform shadowSprite;
	public SpriteRenderer shadowSr;
    public List<int> lastSeaEnterHashCode = new List<int>();     //上个让自己入海的生物
    /// <summary>
    /// Launch speed is 1.5 times Constants.MyPower, so an arrow starts faster than a stone or a
    /// zuzi, which use the base value.
    /// </summary>
    private float myPower = Constants.MyPower*1.5f;
    private float stoneSpeed = Speed.StoneSpeed;
    private float xPower = 0;
    private float yPower = 0;
    /// <summary>
    /// Set once per throw from the launch angle. It decides whether the sprite spins and whether
    /// the arrow lands at height 0 or height 1.
    /// </summary>
    private bool toHigh = false;
    private float angle;    //当前投掷物体的角度
    private bool inWater = false;   //是否在海中
    private GameObject targetObj = null;    //抓到的动物
    private Vector3 initLocalPos = new Vector3(0, 0, 0); //初始化的本地位置
    public Transform shootThing;    //射击持有的东西

    /// <summary>
    /// Counts landings over the component's lifetime and is never reset. Breaking needs a value
    /// above 2, so it is first possible on the fourth landing.
    /// </summary>
    private int throwNum = 0;   //投掷的次数
    private bool beTarget = false;  //是否被对准了
    private bool canHurt = true;  //攻击欲望
    
    // Use this for initialization
    void Awake()
	{

	}

    void FixedUpdate()
    {
        // Gravity changes yPower before the move, so the new vertical speed is already used in
        // this step. Both components are scaled by stoneSpeed and the frame time.
        yPower -= Constants.Gravity * Time.deltaTime;
        Vector3 newPos = new Vector3(stoneSpeed * xPower * Time.deltaTime, stoneSpeed * yPower * Time.deltaTime, 0);
        transform.position += newPos;
        childSprite.position = ToTruePos();
        if (toHigh)
        {
            // Only throws that are not aimed steeply down spin, turning 90 degrees per second.
            // Down throws keep their launch rotation.
            angle -= Time.deltaTime * 90;
            childSprite.localRotation = Quaternion.Euler(new Vector3(45, 0, angle));
        }
        shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
        // Shadow alpha is 1 - y * 0.25, so y = 0 gives 1, y = 2 gives 0.5 and y = 4 gives 0. Above
        // 4 it is held at 0 rather than going negative.
        if (transform.position.y > 4)
        {
            shadowSr.color = new Color(1, 1, 1, 0f);
        }
        else
        {
            shadowSr.color = new Color(1, 1, 1, 1 - transform.position.y * 0.25f);
        }

        if (targetObj != null)
        {
            // A caught animal is dragged to the holding point every step until landing.
            targetObj.transform.position = shootThing.position;
        }


        // Upward throws end at ground height 0. The two landing blocks cannot both run in one step
        // because each needs the opposite toHigh.
        if (transform.position.y <= 0 && toHigh)
        {
            // Random.Range with ints returns 0 to 99, so "> 95" breaks on 96 to 99 (4%), and ">
            // 75" after a catch breaks on 76 to 99 (24%). Arrows never break in water.
            int noHurtNum = 95;
            if (beTarget)
            {
                noHurtNum = 75;
            }
            if (!inWater && throwNum > 2 && UnityEngine.Random.Range(0, 100) > noHurtNum)
            {
                //破碎了
                GameObject brokenIronPrefab = PrefabUtil.ProducePrefab("Prefab/Build/BrokenJian");
                brokenIronPrefab.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ArrowIsBroken));
            }
            else
            {
                // A zero xPower counts as facing right.
                if (xPower >= 0)
                {
                    ThrowManager.instance.ShowArrow(new Vector3(transform.position.x, 0, transform.position.z), true, inWater, targetObj);
                }
                else
                {
                    ThrowManager.instance.ShowArrow(new Vector3(transform.position.x, 0, transform.position.z), false, inWater, targetObj);
                }
            }
            if (targetObj != null)
            {
                // The carried animal is dropped to ground level where the arrow lands.
                targetObj.transform.position = new Vector3(targetObj.transform.position.x, 0, targetObj.transform.position.z);
            }
            gameObject.SetActive(false);
            transform.localPosition = initLocalPos;
            throwNum++;
            PeoplePlayer.instance.ToResetShootFaceRight();
        }
        // Down throws end at height 1, before reaching the ground. They go through the same break,
        // handoff and reset steps as upward throws.
        if (transform.position.y <= 1 && !toHigh)
        {
            int noHurtNum = 95;
            if (beTarget)
            {
                noHurtNum = 75;
            }
            if (!inWater && throwNum > 2 && UnityEngine.Random.Range(0, 100) > noHurtNum)
            {
                //破碎了
                GameObject brokenIronPrefab = PrefabUtil.ProducePrefab("Prefab/Build/BrokenJian");
                brokenIronPrefab.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ArrowIsBroken));
            }
            else
            {
                if (xPower >= 0)
                {
                    ThrowManager.instance.ShowArrow(new Vector3(transform.position.x, 0, transform.position.z), true, inWater, targetObj);
                }
                else
                {
                    ThrowManager.instance.ShowArrow(new Vector3(transform.position.x, 0, transform.position.z), false, inWater, targetObj);
                }
            }
            if (targetObj != null)
            {
                targetObj.transform.position = new Vector3(targetObj.transform.position.x, 0, targetObj.transform.position.z);
            }
            gameObject.SetActive(false);
            transform.localPosition = initLocalPos;
            throwNum++;
            PeoplePlayer.instance.ToResetShootFaceRight();
        }
    }

    private Vector3 ToTruePos()
    {
        // Splits height evenly between screen y and depth z. For example, position (3, 2, 0) draws
        // at (3, 1, 1), while the shadow stays at y = 0.
        return new Vector3(transform.position.x, transform.position.y / 2f, transform.position.z + transform.position.y / 2f);
    }

    /// <summary>
    /// 奖能射出去的箭设置位置激活
    /// </summary>
    public void SetArrowEnable(float x, float y)
    {
        this.lastSeaEnterHashCode.Clear();
        // Only the direction of (x, y) matters. For example, (3, 4) has length 5, so xPower =
        // myPower * 0.6 and yPower = myPower * 0.8. The input must not be (0, 0).
        float distance = Mathf.Sqrt(x * x + y * y);
        xPower = myPower * x / distance;
        yPower = myPower * y / distance;
        transform.localPosition = initLocalPos;
        shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
        childSprite.position = ToTruePos();
        angle = Angle360(new Vector3(xPower, yPower, 0));
        // Angle360 returns 180 plus the angle above the horizontal, or less the angle below it.
        // Below 150 means the throw points more than 30 degrees downward.
        if (angle < 150)
        {
            toHigh = false;  //是飞下去了
        }
        else
        {
            toHigh = true;
        }
        // All per-throw state is reset here, so a reused arrow can catch again and starts with
        // normal break odds and out of water.
        canHurt = true;
        beTarget = false;
        childSprite.localRotation = Quaternion.Euler(new Vector3(45, 0, angle));
        OutWater();
        targetObj = null;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Vector3.Angle is unsigned (0 to 180), so each half-plane is measured against its own
    /// horizontal. This makes mirrored throws equal: (1, 1) and (-1, 1) both give 225, (1, 0) gives
    /// 180, and (0, 1) falls to the second branch and gives 270.
    /// </summary>
    private float Angle360(Vector3 to)
    {
		if (to.x > 0)
		{
			if (to.y < 0)
			{
				return -Vector3.Angle(new Vector3(1, 0, 0), to) + 180;
			}
			return Vector3.Angle(new Vector3(1, 0, 0), to) + 180;
		}
		else
		{
			if (to.y < 0)
			{
				return -Vector3.Angle(new Vector3(-1, 0, 0), to) + 180;
			}

			return Vector3.Angle(new Vector3(-1, 0, 0), to) + 180;

		}
    }

    /// <summary>
    /// 下海
    /// </summary>
    public void EnterWater()
    {
		// The shadow sort order drops to -4 in water, and OutWater raises it back to 5.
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

    /// <summary>
    /// A wolf or DaEyu hit on its solid collider takes 3 damage from the arrow's position. Trigger
    /// colliders on them are ignored.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
		//先有狼碰撞自己再说
        if (Tags.Wolf.Equals(collider.tag) || Tags.DaEyu.Equals(collider.tag))
        {
            if (!collider.isTrigger)
            {
                collider.GetComponent<BaseAI>().SetWolfDamage(3,transform.position);
            }
        }

        if (Tags.Frog.Equals(collider.tag) || Tags.Bird.Equals(collider.tag) || Tags.Fish.Equals(collider.tag)|| Tags.Tuzi.Equals(collider.tag) || Tags.Sijiaoshe.Equals(collider.tag) || Tags.Yeya.Equals(collider.tag))
        {
            // A trigger collider on one of these animals only gets BeDanger. Only a solid collider
            // can be caught.
            if (collider.isTrigger)
            {
                collider.GetComponent<BaseAI>().BeDanger();
            }
            else
            {
                // canHurt allows one catch per throw. Frog, Bird and Tuzi are caught only on land.
                // Fish are listed above but only ever get BeDanger from an arrow.
                if (canHurt && !inWater)
                {
                    if (Tags.Frog.Equals(collider.tag) || Tags.Bird.Equals(collider.tag) || Tags.Tuzi.Equals(collider.tag))
                    {
                        targetObj = collider.gameObject;
                        collider.GetComponent<BaseAI>().BeDie(2);
                        DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.ToolCatchAnimal);
                        canHurt = false;
                        beTarget = true;
                        // After a catch the arrow keeps flying at half speed. For example, an
                        // xPower of 6 becomes 3.
                        xPower /= 2;
                        yPower /= 2;
                    }
                    if (Tags.Sijiaoshe.Equals(collider.tag))
                    {
                        LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.TheAnimalCantUseArrow));
                    }
                }
                // This check has no inWater condition, so a Yeya can be caught in water too.
                if (canHurt && Tags.Yeya.Equals(collider.tag))
                {
                    targetObj = collider.gameObject;
                    collider.GetComponent<BaseAI>().BeDie(2);
                    DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.ToolCatchAnimal);
                    canHurt = false;
                    beTarget = true;
                    xPower /= 2;
                    yPower /= 2;
                }
            }
        }
    }
}
