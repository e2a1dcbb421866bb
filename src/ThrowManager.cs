/*
 * Places landed throws and water splashes from small pools that grow on demand and never shrink.
 * ShowThing reuses the first inactive object in the matching list, or else creates one from the
 * prefab and adds it. It then resets the pickup's type, floor flag, position and facing before
 * EndThrow and SetThrowTarget run. Splashes follow the same reuse rule and hide themselves after
 * one second through a coroutine on this manager. Every sound goes through one AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Turns landed stones, forks and arrows into pick-ups (BaseThrowWupi, not from a floor, so picking
/// one up only hides it and it is reused), and plays the landing thud and the water splash.
/// </summary>
public class ThrowManager : MonoBehaviour
{
	public static ThrowManager instance;

	// 落地后可以捡起的物品
	public GameObject stonePrefab;
	public GameObject zuziPrefab;
	public GameObject arrowPrefab;
	// 水花
	public GameObject waterSlashPrefab;
	private const float WaterSlashTime = 1f;

	// 音效
	private AudioSource audioSource;
	public AudioClip throwDownClip;
	public AudioClip waterSlashClip;

	private List<BaseThrowWupi> stones = new List<BaseThrowWupi>();
	private List<BaseThrowWupi> zuzis = new List<BaseThrowWupi>();
	private List<BaseThrowWupi> arrows = new List<BaseThrowWupi>();
	private List<GameObject> waterSlashes = new List<GameObject>();

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		audioSource = GetComponent<AudioSource>();
	}

	/**
	 * 石头落地（水里的直接沉下去）
	 **/
	public void ShowStone(Vector3 pos, bool inWater)
	{
		ShowThing(stones, stonePrefab, ThrowThing.ThrowStone, pos, true, inWater, null);
	}

	/**
	 * 竹叉落地，叉到的动物挂在竹叉上
	 **/
	public void ShowZuzi(Vector3 pos, bool faceRight, bool inWater, GameObject target)
	{
		ShowThing(zuzis, zuziPrefab, ThrowThing.ThrowZuzi, pos, faceRight, inWater, target);
	}

	/**
	 * 箭落地，射中的动物挂在箭上
	 **/
	public void ShowArrow(Vector3 pos, bool faceRight, bool inWater, GameObject target)
	{
		ShowThing(arrows, arrowPrefab, ThrowThing.ThrowArrow, pos, faceRight, inWater, target);
	}

	public void ShowThrowDownSound(Vector3 pos)
	{
		PlaySound(throwDownClip);
	}

	public void ShowWaterSlash(Vector3 pos)
	{
		GameObject slash = null;
		for (int i = 0; i < waterSlashes.Count; i++) {
			// A splash counts as free only when it is itself switched off, as checked by
			// activeSelf.
			if (!waterSlashes[i].activeSelf) {
				slash = waterSlashes[i];
				break;
			}
		}
		if (slash == null) {
			slash = Object.Instantiate(waterSlashPrefab, pos, Quaternion.identity) as GameObject;
			waterSlashes.Add(slash);
		}
		slash.transform.position = pos;
		slash.SetActive(true);
		// Each use starts its own one-second timer. The coroutine runs on this manager, not on the
		// splash.
		StartCoroutine(HideWaterSlash(slash));
		PlaySound(waterSlashClip);
	}

	IEnumerator HideWaterSlash(GameObject slash)
	{
		yield return new WaitForSeconds(WaterSlashTime);
		slash.SetActive(false);
	}

	/**
	 * 取一个收起的物品重用，没有就新建
	 **/
	private void ShowThing(List<BaseThrowWupi> pool, GameObject prefab, ThrowThing tt, Vector3 pos, bool faceRight, bool inWater, GameObject target)
	{
		BaseThrowWupi thing = null;
		for (int i = 0; i < pool.Count; i++) {
			// The first hidden entry is reused, so each call creates at most one new object.
			if (!pool[i].gameObject.activeSelf) {
				thing = pool[i];
				break;
			}
		}
		if (thing == null) {
			GameObject obj = Object.Instantiate(prefab, pos, Quaternion.identity) as GameObject;
			thing = obj.GetComponent<BaseThrowWupi>();
			pool.Add(thing);
		}
		thing.throwThing = tt;
		// Reset on every call, because a reused object still carries the values from its last
		// throw.
		thing.inFloor = false;
		thing.transform.position = pos;
		// 朝左的翻转，按钮翻回来保持正向
		float dir = faceRight ? 1f : -1f;
		thing.transform.localScale = new Vector3(dir, 1f, 1f);
		thing.buttons.transform.localScale = new Vector3(dir, 1f, 1f);
		// Buttons start hidden on every landing.
		thing.buttons.SetActive(false);
		thing.gameObject.SetActive(true);
		// Position, scale and active state are all set before EndThrow runs, and the target is
		// attached last.
		thing.EndThrow(inWater);
		thing.SetThrowTarget(target);
	}

	private void PlaySound(AudioClip clip)
	{
		audioSource.clip = clip;
		SoundUtil.Play(audioSource);
	}
}
