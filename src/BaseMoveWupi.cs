/*
 * When the player leaves the trigger, the attached TweenRotation is enabled, and Update switches
 * it off again 0.5 seconds later. Leaving again during a shake restarts the timer.
 */
using System;
using UnityEngine;

public class BaseMoveWupi : BaseWupi {
    public TweenRotation tweenRotation;
    private bool shakeStart;
    private float shakeTime = 0.5f;

 /// <summary>
 /// Does nothing unless a shake is running.
 /// </summary>
 private void Update() {
        if (!this.shakeStart) {
            return;
        }
        this.shakeTime -= Time.deltaTime;
        if (this.shakeTime <= 0f) {
            if (this.tweenRotation != null) {
                this.tweenRotation.enabled = false;
            }
            this.shakeStart = false;
        }
    }

    private void OnTriggerExit(Collider collider) {
        if (Tags.Player.Equals(collider.tag)) {
            if (this.tweenRotation != null) {
                this.tweenRotation.enabled = true;
                this.shakeStart = true;
                this.shakeTime = 0.5f;
            }
        }
    }
}
