/*
 * Flies one thrown zuzi, using the same gravity flight, projected sprite and fading shadow as the
 * arrow. The launch angle decides canHurt: throws more than 30 degrees below horizontal show a
 * message, cannot catch, do not spin and end at height 1. OnTriggerEnter catches at most one
 * animal per throw, fish or frog in water and frog or tuzi on land. On landing the zuzi either
 * spawns a broken zuzi or goes to ThrowManager.ShowZuzi, and plays a landing sound when not in
 * water.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowZuzi : MonoBehaviour
{
	public Transform childSprite;
	public Transform shadowSprite;
	public SpriteRenderer shadowSr;
    public List<int> lastSeaEnterHashCode = new List<int>();     //上个让自己入海的生物
    private float myPower = Constants.MyPower;
    private float stoneSpeed = Speed.StoneSpeed;
    private float xPower = 0;
    private float yPower = 0;
    /// <summary>
    /// This is fixed by the launch angle for the whole throw. Unlike the arrow, a catch does not
    /// clear it; hasHurt limits catching instead.
    /// </summary>
    private bool canHurt = false;   //是否近战攻击
    private bool hasHurt = false;   //是否攻击过了
    private float angle;    //当前投掷物体的角度
    private bool inWater = false;   //是否在海中
    private GameObject targetObj = null;    //抓到的动物

    private Vector3 initLocalPos = new Vector3(0, 0, 0); //初始化的本地位置

    /// <summary>
    /// Never reset, so breaking first becomes possible on the fourth landing.
    /// </summary>
    private int throwNum = 0;   //投掷的次数
    private bool beTarget = false;  //是否被对准了

    
    // Use this for initialization
    void Awake()
	{

	}

    void FixedUpdate()
    {
        yPower -= Constants.Gravity * Time.deltaTime;
        Vector3 newPos = new Vector3(stoneSpeed * xPower * Time.deltaTime, stoneSpeed * yPower * Time.deltaTime, 0);
        transform.position += newPos;
        childSprite.position = ToTruePos();
        if (canHurt)
        {

            // Only throws that can hit spin, turning 90 degrees per second.
            angle -= Time.deltaTime * 90;
            childSprite.localRotation = Quaternion.Euler(new Vector3(45, 0, angle));
        }
        shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
        if (transform.position.y > 4)
        {
            shadowSr.color = new Color(1, 1, 1, 0f);
        }
        else
        {
            shadowSr.color = new Color(1, 1, 1, 1 - transform.position.y * 0.25f);
        }

        // The caught animal is only passed to ShowZuzi. This class never moves it and does not
        // slow the throw after a catch.
        if (transform.position.y <= 0 && canHurt)
        {
            int noHurtNum = 95;
            if (beTarget)
            {
                noHurtNum = 75;
            }
            // Same odds as the arrow: 4% normally, 24% after a catch, never in water and never
            // before the fourth landing.
            if (!inWater && throwNum > 2 && UnityEngine.Random.Range(0, 100) > noHurtNum)
            {
                //破碎了
                GameObject brokenIronPrefab = PrefabUtil.ProducePrefab("Prefab/Build/BrokenZuzi");
                brokenIronPrefab.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ZhuchaIsBroken));
            }
            else
            {
                if (xPower >= 0)
                {
                    ThrowManager.instance.ShowZuzi(new Vector3(transform.position.x, 0, transform.position.z), true,inWater, targetObj);
                }
                else
                {
                    ThrowManager.instance.ShowZuzi(new Vector3(transform.position.x, 0, transform.position.z), false, inWater, targetObj);
                }
            }
            // The landing sound is skipped in water.
            if (!inWater)
            {
                ThrowManager.instance.ShowThrowDownSound(transform.position);
            }
            gameObject.SetActive(false);
            transform.localPosition = initLocalPos;
            throwNum++;
            PeoplePlayer.instance.ToResetShootFaceRight();
        }
        // Low throws cannot catch, so null is passed instead of targetObj.
        if (transform.position.y <= 1 && !canHurt)
        {
            int noHurtNum = 95;
            if (beTarget)
            {
                noHurtNum = 75;
            }
            if (!inWater && throwNum > 2 && UnityEngine.Random.Range(0, 100) > noHurtNum)
            {
                //破碎了
                GameObject brokenIronPrefab = PrefabUtil.ProducePrefab("Prefab/Build/BrokenZuzi");
                brokenIronPrefab.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ZhuchaIsBroken));
            }
            else
            {
                if (xPower >= 0)
                {
                    ThrowManager.instance.ShowZuzi(new Vector3(transform.position.x, 0, transform.position.z), true, inWater, null);
                }
                else
                {
                    ThrowManager.instance.ShowZuzi(new Vector3(transform.position.x, 0, transform.position.z), false,inWater, null);
                }
            }
            if (!inWater)
            {
                ThrowManager.instance.ShowThrowDownSound(transform.position);
            }
            gameObject.SetActive(false);
            transform.localPosition = initLocalPos;
            throwNum++;
            PeoplePlayer.instance.ToResetShootFaceRight();
        }
    }

    private Vector3 ToTruePos()
    {
        return new Vector3(transform.position.x, transform.position.y / 2f, transform.position.z + transform.position.y / 2f);
    }

    /// <summary>
    /// Gives the same values as the arrow's version. Mirrored directions match, for example (1, 1)
    /// and (-1, 1) both give 225.
    /// </summary>
    private float Angle360(Vector3 to)
    {
		if (to.x > 0) {
			if (to.y < 0) {
				return -Vector3.Angle (new Vector3(1,0,0), to) + 180;
			} else
				return Vector3.Angle(new Vector3(1,0,0), to) + 180;
		} else {
			if (to.y < 0) {
				return -Vector3.Angle(new Vector3(-1,0,0), to) + 180;
			}
			
			return Vector3.Angle(new Vector3(-1,0,0), to) + 180;
			
		}
    }
	
    /// <summary>
    /// 拿能射出去的树枝设置
    /// </summary>
    public void SetZuziEnable(float x,float y)
    {
        this.lastSeaEnterHashCode.Clear();
        float distance = Mathf.Sqrt(x * x + y * y);
        // For example, (3, 4) has length 5, giving xPower = myPower * 0.6 and yPower = myPower *
        // 0.8. (0, 0) must not be passed.
        xPower = myPower * x / distance;
        yPower = myPower * y/ distance;
        transform.localPosition = initLocalPos;
        shadowSprite.position = new Vector3(transform.position.x, 0, transform.position.z);
        childSprite.position = ToTruePos();
        angle = Angle360(new Vector3(xPower, yPower, 0));
        // More than 30 degrees below the horizontal counts as a bad throw: Angle360 gives 180 less
        // the angle below it.
        if (angle < 150)
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ThrowsBadWay));
            canHurt = false;  //是飞下去了
        }
        else
        {
            canHurt = true;
        }
        // Resetting hasHurt and beTarget lets each new throw catch once, with normal break odds.
        hasHurt = false;
        beTarget = false;
        childSprite.localRotation= Quaternion.Euler(new Vector3(45,0, angle));
        OutWater();
        targetObj = null;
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
        //先有狼碰撞自己再说
        if (Tags.Wolf.Equals(collider.tag) || Tags.DaEyu.Equals(collider.tag))
        {
            if (!collider.isTrigger)
            {
                // A zuzi hit on a wolf's or DaEyu's solid collider does 3 damage, even on a low
                // throw.
                collider.GetComponent<BaseAI>().SetWolfDamage(3, transform.position);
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
                // After one catch, later solid hits produce neither catches nor messages.
                if (hasHurt)
                {
                    return;
                }
                if (canHurt)
                {
                    //鱼只能近战被织物叉到，而且不会被抓起来只能是一下子叉死，奇怪。。。烧烤专用·手动滑稽
                    if (inWater)
                    {
                        // In water only Fish and Frog can be caught, and on land only Frog and
                        // Tuzi. Birds are never caught by a zuzi.
                        if (Tags.Fish.Equals(collider.tag) || Tags.Frog.Equals(collider.tag))
                        {
                            targetObj = collider.gameObject;
                            hasHurt = true;
                            beTarget = true;
                            collider.GetComponent<BaseAI>().BeDie(1);
                            DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.ToolCatchAnimal);
                        }
                    }
                    else
                    {
                        //树枝攻击后要天啊哦动画 选中目标继续移动
                        if (Tags.Frog.Equals(collider.tag) || Tags.Tuzi.Equals(collider.tag))
                        {
                            targetObj = collider.gameObject;
                            hasHurt = true;
                            beTarget = true;
                            collider.GetComponent<BaseAI>().BeDie(1);
                            DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.ToolCatchAnimal);
                        }
                    }
                    // This message shows in or out of water, on each contact until a catch sets
                    // hasHurt.
                    if (Tags.Sijiaoshe.Equals(collider.tag) || Tags.Yeya.Equals(collider.tag))
                    {
                        LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.TheAnimalCantUseBabomFork));
                    }
                }
            }
        }
    }
}
