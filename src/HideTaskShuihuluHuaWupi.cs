/*
 * Harvestable flower that drifts away from a player who touches it while in water, and shows its
 * buttons once TasteOfHoney has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideTaskShuihuluHuaWupi : BaseCaijiWupi
{
    private bool shakeStart;
    private float toX;
    private float toY;
    private float shakeTime = 0.5f;
    private float maxSpeed = 0.5f;

    /// <summary>
    /// The drift speed is scaled by shakeTime, which falls from 1 to 0. Total travel is about
    /// maxSpeed × 0.5, so 0.25 units along the push direction.
    /// </summary>
    void Update()
    {
        if(!shakeStart)
        {
            return;
        }
        shakeTime = shakeTime - Time.deltaTime;
        // toY is applied to the world z axis, so the drift stays horizontal.
        transform.position += new Vector3(toX * Time.deltaTime * shakeTime, 0, toY * Time.deltaTime * shakeTime);
        if (shakeTime <= 0)
        {
            shakeStart = false;
            toX = 0;
            toY = 0;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (!isCanCaiji)
        {
            return;
        }
        if (shakeStart)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            if (collider.GetComponent<PeoplePlayer>().intoWater)
            {
                float cax = transform.position.x - collider.transform.position.x;
                float cay = transform.position.z - collider.transform.position.z;
                float dist = Mathf.Sqrt(cax * cax + cay * cay);
                // When the player stands exactly on the flower's x and z, dist is 0 and no push
                // starts, which avoids a division by zero.
                if (dist > 0)
                {
                    // This gives a unit direction times maxSpeed. For example, cax 3 and cay 4
                    // give dist 5, toX 0.3 and toY 0.4.
                    toX = maxSpeed * cax / dist;
                    toY = maxSpeed * cay / dist;
                    shakeStart = true;
                    // The field starts at 0.5, but every push resets it to 1.
                    shakeTime = 1f;
                }
                
            }
            // The buttons depend only on the task status, whether or not the player is in water.
            int flowStatus = HideTaskManager.instance.GetTaskEnd(HideTask.TasteOfHoney);
            if (flowStatus > 0)
            {
                buttons.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (!isCanCaiji)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(false);
        }
    }
}
