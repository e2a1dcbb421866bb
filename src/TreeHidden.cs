/*
 * Fades a set of sprites toward 40% alpha while Hidden keeps being called. After 1 s without a
 * call, FixedUpdate fades them back toward full opacity. When buildOk is false, both the fading
 * and the timer stop.
 */
using UnityEngine;

public class TreeHidden : MonoBehaviour
{
    public SpriteRenderer[] render;
    public bool buildOk = true;

	float stopTime=1;
    // Update is called once per frame
    void FixedUpdate() {
      
		if (!buildOk) {
			return;
		}
		// Only the first renderer's alpha decides whether all of them need restoring, so the array
		// must not be empty.
		if (render [0].color.a < 1) {
			if (stopTime > 0) {
				stopTime -= Time.deltaTime;
			} else {
				for (int i = 0; i < render.Length; i++) {
					// Each step moves alpha a deltaTime fraction of the way to 1. For example, 0.4
					// with dt = 0.02 becomes 0.4 + 0.6 * 0.02 = 0.412.
					render [i].color = new Color (render [i].color.r, render [i].color.g, render [i].color.b, Mathf.Lerp (render [i].color.a, 1, Time.deltaTime));
				}
			}
		}
    }

    public void Hidden() {
		if (!buildOk) {
			return;
		}
		// Each call restarts the 1 s wait and moves alpha one deltaTime fraction toward 0.4, so it
		// fades only while calls keep coming.
		stopTime = 1;
		for (int i = 0;i<render.Length;i++)
		render[i].color = new Color(render[i].color.r, render[i].color.g, render[i].color.b, Mathf.Lerp(render[i].color.a, 0.4f, Time.deltaTime));
    }


}
