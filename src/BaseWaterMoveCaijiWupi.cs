/*
 * Pushes a gatherable item across the water when a swimming player bumps into it, and shows its
 * gather buttons while the player stays inside its trigger. OnTriggerEnter picks a push direction
 * and starts a one-second drift, and Update plays the drift out. The base class's isCanCaiji gates
 * both trigger handlers.
 */
using System;
using UnityEngine;
using Kit;

public class BaseWaterMoveCaijiWupi : BaseCaijiWupi {
    bool shakeStart = false;
    float toX;
    float toY;
    float shakeTime = .5F;
    float maxSpeed = .5F;

    void Update () {
        if (shakeStart) {
            shakeTime -= Time.deltaTime;
            // Speed shrinks with shakeTime, so the drift eases out; over its one second it covers
            // roughly maxSpeed / 2, about 0.25 units.
            transform.position += new Vector3(toX * Time.deltaTime * shakeTime, 0F, toY * Time.deltaTime * shakeTime);
            if (shakeTime <= 0) {
                shakeStart = false;
                toX = 0F;
                toY = 0F;
            }
        }
    }

    // 碰撞触发事件
    void OnTriggerEnter (Collider collider) {
        if (!isCanCaiji) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            // A new drift cannot start until the current one ends; touching the item again
            // mid-drift only shows the buttons.
            if (collider.GetComponent <PeoplePlayer>().intoWater && !shakeStart) {
                float cx = transform.position.x - collider.transform.position.x;
                float cz = transform.position.z - collider.transform.position.z;
                // Only the XZ distance counts. With the item at (3,0,4) and the player at the
                // origin, length is 5, toX .3 and toY .4.
                float length = (float)Math.Sqrt(cx*cx + cz*cz);
                if (length > 0) {
                    toX = maxSpeed * cx / length;
                    toY = maxSpeed * cz / length;
                    shakeStart = true;
                    shakeTime = 1F;
                }
            }
            buttons.SetActive(true);
        }
    }

    void OnTriggerExit (Collider collider) {
        if (!isCanCaiji) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            buttons.SetActive(false);
        }
    }
}
