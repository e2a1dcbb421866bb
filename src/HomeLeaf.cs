/*
 * Animates two falling leaves, each with a shadow, on the home background. Awake records every
 * start position and schedules each leaf's first fall after a random 3 to 25 seconds. FixedUpdate
 * moves a leaf only while its lifetime is positive and re-rolls its speed every half to one
 * second. When a lifetime runs out, the matching Init coroutine waits one second and then resets
 * the leaf and starts a new fall. Each leaf and its shadow get the same offsets, so the shadow
 * keeps its starting distance from the leaf.
 */
using UnityEngine;
using System.Collections;

/**
 *主页背景的落叶
 **/
public class HomeLeaf : MonoBehaviour {

	public RectTransform fengye;
	public RectTransform fengyeShadow;
	private float fengyeChangeTime;
	private float fengyeTotalTime;
	private float fengyeSpeedX;
	private float fengyeSpeedY;
	private float fengyeRotaSpeed;
	/// <summary>
	/// The start positions are captured once in Awake, and every new fall resets both the leaf and
	/// the shadow to them.
	/// </summary>
	private Vector2 fengyeInitPos;
	private Vector2 fengyeShadowInitPos;

	public RectTransform normalye;
	public RectTransform normalyeShadow;
	private float normalChangeTime;
	private float normalTotalTime;
	private float normalSpeedX;
	private float normalSpeedY;
	private float normalRotaSpeed;
	private Vector2 normalInitPos;
	private Vector2 normalShadowInitPos;

	void Awake () {
		fengyeInitPos = fengye.anchoredPosition;
		normalInitPos = normalye.anchoredPosition;
		fengyeShadowInitPos = fengyeShadow.anchoredPosition;
		normalShadowInitPos = normalyeShadow.anchoredPosition;
		// The two leaves get separate random delays, so they usually start falling at different
		// times.
		StartCoroutine (InitFengye (Random.Range(3f,25f)));
		StartCoroutine (InitNormalye (Random.Range(3f,25f)));
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so movement is per second of
	/// game time. For example, speedX 200 at 50 steps per second moves the leaf 4 units left each
	/// step.
	/// </summary>
	void FixedUpdate () {

		// After the lifetime reaches zero this block is skipped until the Init coroutine sets a
		// new lifetime. That stops the restart coroutine from being started again on every step
		// during the one-second wait.
		if (fengyeTotalTime > 0) {
			fengyeTotalTime -= Time.deltaTime;
			fengyeChangeTime -= Time.deltaTime;
			// Once the leaf is at or left of -1000 it stops moving, but its lifetime keeps
			// counting down until the reset.
			if(fengye.anchoredPosition.x > -1000){
				if(fengyeChangeTime <= 0){
					ChangeFengyeSpeed ();
				}
				fengye.anchoredPosition = new Vector2(fengye.anchoredPosition.x-Time.deltaTime*fengyeSpeedX,fengye.anchoredPosition.y-Time.deltaTime*fengyeSpeedY);
				// Subtracting a positive rotation speed turns the leaf clockwise, and a negative
				// one turns it anticlockwise. The range of -30 to 30 gives at most 30 degrees per
				// second either way.
				fengye.localRotation = Quaternion.Euler(new Vector3(0,0,fengye.localRotation.eulerAngles.z-fengyeRotaSpeed*Time.deltaTime));

				fengyeShadow.anchoredPosition = new Vector2(fengyeShadow.anchoredPosition.x-Time.deltaTime*fengyeSpeedX,fengyeShadow.anchoredPosition.y-Time.deltaTime*fengyeSpeedY);
				fengyeShadow.localRotation = Quaternion.Euler(new Vector3(0,0,fengyeShadow.localRotation.eulerAngles.z-fengyeRotaSpeed*Time.deltaTime));
			}
			if(fengyeTotalTime <=0){
				// After a delay of 1 second the leaf reappears at its start position with a new
				// scale, lifetime and speed.
				StartCoroutine (InitFengye(1));
			}
		}

		if (normalTotalTime > 0) {
			normalTotalTime -= Time.deltaTime;
			normalChangeTime -= Time.deltaTime;
			if(normalye.anchoredPosition.x > -1000){
				if(normalChangeTime <= 0){
					ChangeNormalyeSpeed ();
				}
				normalye.anchoredPosition = new Vector2(normalye.anchoredPosition.x-Time.deltaTime*normalSpeedX,normalye.anchoredPosition.y-Time.deltaTime*normalSpeedY);
				normalye.localRotation = Quaternion.Euler(new Vector3(0,0,normalye.localRotation.eulerAngles.z-normalRotaSpeed*Time.deltaTime));

				normalyeShadow.anchoredPosition = new Vector2(normalyeShadow.anchoredPosition.x-Time.deltaTime*normalSpeedX,normalyeShadow.anchoredPosition.y-Time.deltaTime*normalSpeedY);
				normalyeShadow.localRotation = Quaternion.Euler(new Vector3(0,0,normalyeShadow.localRotation.eulerAngles.z-normalRotaSpeed*Time.deltaTime));
			}
			if(normalTotalTime <=0){
				StartCoroutine (InitNormalye(1));
			}
		}
	}

	/// <summary>
	/// Only the leaf gets the random 0.75 to 1 scale; the shadow keeps its own scale. The new
	/// lifetime of 5 to 25 seconds is what makes FixedUpdate move this leaf again.
	/// </summary>
	IEnumerator InitFengye(float time){
		yield return new WaitForSeconds (time);
		float scal = Random.Range (0.75f, 1f);
		fengye.localScale = new Vector3 (scal, scal, scal);
		fengye.anchoredPosition = fengyeInitPos;
		fengyeShadow.anchoredPosition = fengyeShadowInitPos;
		fengye.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		fengyeShadow.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		fengyeTotalTime = Random.Range (5f,25f);
		ChangeFengyeSpeed ();
	}

	/// <summary>
	/// Each speed set lasts 0.5 to 1 second, which makes the fall drift unevenly. It always moves
	/// left (160 to 300 per second) and down (120 to 180 per second).
	/// </summary>
	void ChangeFengyeSpeed () {
		fengyeChangeTime = Random.Range (0.5f,1f);
		fengyeSpeedX = Random.Range (160f, 300f);
		fengyeSpeedY = Random.Range (120f, 180f);
		fengyeRotaSpeed = Random.Range (-30f, 30f);
	}
	
	/// <summary>
	/// Mirrors InitFengye for the second leaf and its shadow.
	/// </summary>
	IEnumerator InitNormalye(float time){
		yield return new WaitForSeconds (time);
		float scal = Random.Range (0.75f, 1f);
		normalye.localScale = new Vector3 (scal, scal, scal);
		normalye.anchoredPosition = normalInitPos;
		normalyeShadow.anchoredPosition = normalShadowInitPos;
		normalye.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		normalyeShadow.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		normalTotalTime = Random.Range (5f,25f);
		ChangeNormalyeSpeed ();
	}
	
	void ChangeNormalyeSpeed () {
		normalChangeTime = Random.Range (0.5f,1f);
		normalSpeedX = Random.Range (160f, 300f);
		normalSpeedY = Random.Range (120f, 180f);
		normalRotaSpeed = Random.Range (-30f, 30f);
	}

}
