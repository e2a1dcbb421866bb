/*
 * Gives items without buttons the same water drift as the gatherable version. A swimming player
 * who touches the item pushes it away on the XZ plane for one second, and Update moves it at a
 * speed that decays to zero.
 */
using UnityEngine;

public class BaseWaterMoveWupi : BaseWupi {
    bool shakeStart = false;
    float toX;
    float toY;
    float shakeTime = .5F;
    float maxSpeed = .5F;

    void Update () {
        if (shakeStart) {
            shakeTime -= Time.deltaTime;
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
        // Any touch during a drift is ignored, including touches from non-player colliders.
        if (shakeStart) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            if (collider.GetComponent <PeoplePlayer>().intoWater) {
                float cx = transform.position.x - collider.transform.position.x;
                float cz = transform.position.z - collider.transform.position.z;
                float length = Mathf.Sqrt(cx*cx + cz*cz);
                // A zero length means the player is at the item's exact XZ spot, so there is no
                // direction and no drift starts.
                if (length > 0) {
                    toX = maxSpeed * cx / length;
                    toY = maxSpeed * cz / length;
                    shakeStart = true;
                    shakeTime = 1F;
                }
            }
        }
    }
}
