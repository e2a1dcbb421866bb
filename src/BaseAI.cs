/*
 * Holds the state every animal shares and the default ways to place, route and hide it. The death,
 * fright, capture, damage and water hooks do nothing unless a subclass overrides them. SetHomeTag
 * stores the home's tag and type so a subclass can report a death against that home.
 * CheckCatchDieType credits a kill to the task counter that matches the tool used.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 所有动物AI的基类。家(BaseHomeWupi)通过它激活、隐藏动物，投掷物通过它惊吓、杀死动物。
/// 子类各自实现Awake/FixedUpdate/OnTrigger*，这里只放共用的状态和默认行为。
/// </summary>
public class BaseAI : MonoBehaviour {
	//已被杀死，等待被捡起
	public bool isDie;
	//受惊逃跑中
	public bool ifDanger;
	//正在追人（狼、猎狗），家不会随区域隐藏
	public bool followPeople;
	//与窝配对的名字：窝的hash_动物名
	public string animName;
	//当前所在的水域（每个水域的transform hash）
	public List<int> lastSeaEnterHashCode = new List<int>();
	//死后显示的CatchBtn
	public GameObject buttons;

	//家在地图上的标识和类型，死亡时记入PlaceManager
	protected string homeTag;
	protected float wpType;

	/** 家显示时告诉动物自己的标识和类型 **/
	public void SetHomeTag(string tag, float wpType) {
		homeTag = tag;
		this.wpType = wpType;
	}

	/** 在家的位置出现 **/
	public virtual void BeActive(Vector3 homePos) {
		transform.position = homePos;
		isDie = false;
		ifDanger = false;
		gameObject.SetActive(true);
	}

	/** 按飞行路线出现（鸟），默认在路线的起点出现 **/
	public virtual void BeActiveFlyPoint(Vector3[] points) {
		// A null or empty route hides the animal instead of placing it.
		if (points != null && points.Length > 0) {
			BeActive(points[0]);
		} else {
			BeHidden();
		}
	}

	public virtual void BeHidden() {
		gameObject.SetActive(false);
	}

	/** 逃回窝里 **/
	public virtual void SetGone() {
	}

	/** 受到惊吓 **/
	public virtual void BeDanger() {
	}

	/** 被杀死 dieType：0 石头，1 竹叉，2 弓箭 **/
	public virtual void BeDie(int dieType) {
	}

	/** 捡起尸体 **/
	public virtual void BeCatch() {
	}

	/** 狼、猎狗、大鳄鱼受到攻击 **/
	public virtual void SetWolfDamage(int num, Vector3 hitPoint) {
	}

	public virtual void EnterWater() {
	}

	public virtual void OutWater() {
	}

	/** 按杀死的工具计入捕捉任务 **/
	protected void CheckCatchDieType(int dieType, Wuping wp) {
		// A dieType other than 0, 1 or 2 credits no task.
		if (dieType == 0) {
			TaskManager.instance.CheckCatchThingByStone(wp, 1);
		} else if (dieType == 1) {
			TaskManager.instance.CheckCatchThingByZhucha(wp, 1);
		} else if (dieType == 2) {
			TaskManager.instance.CheckCatchThingByGong(wp, 1);
		}
	}
}
