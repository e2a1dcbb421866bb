/*
 * Shows a water spot as full or empty depending on SecretWater hidden-task progress. Start
 * registers it with HideTaskManager, then after 1.5 seconds shows the full object and a map icon
 * if progress is at least 2, otherwise the empty object, and finally calls
 * CheckTheWaterSignStatus. FinishTheTask switches to full, records progress 2 and starts a fade in
 * Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RavingBots.Water2D;

public class HideTaskWaterWupi : BaseWupi {

    public Transform[] fourPoints;
    public GameObject fullWaterObj, emptyWaterObj;
    public Water2DMaterialScaler waterMesh;
    private bool comeWater = false;
    /// <summary>
    /// Seconds the fade lasts; it is never reset, so the fade runs once per instance.
    /// </summary>
    private float comeWaterTime = 4;

	void Start () {
        HideTaskManager.instance.waterSignPoint = this;
        StartCoroutine(CheckSignStoneStatus());
	}
	
	void Update () {
        if (comeWater)
        {
            comeWaterTime -= Time.deltaTime;
            // At 0.1 per second for four seconds, transparency climbs from 0 to about 0.4, the
            // value set when the fade ends.
            waterMesh.Transparency += Time.deltaTime * 0.1f;

            if (comeWaterTime <= 0)
            {
                waterMesh.Transparency = 0.4f;
                waterMesh.enabled = false;
                comeWater = false;
            }
        }
	}

    public void FinishTheTask()
    {
        comeWater = true;
        waterMesh.Transparency = 0;
        fullWaterObj.SetActive(true);
        emptyWaterObj.SetActive(false);
        HideTaskManager.instance.SetTaskToEnd(HideTask.SecretWater, 2);
        if (PlaceConstants.mapTag.ContainsKey(5f))
        {
            MapManager.instance.BuildNewItemShowIcon(this.tag, this.transform.position, 1, BuildUtil.GetMapSprite(PlaceConstants.mapTag[5f]));
        }
    }

    IEnumerator CheckSignStoneStatus()
    {
        yield return new WaitForSeconds(1.5f);
        if (HideTaskManager.instance.GetTaskEnd(HideTask.SecretWater) >= 2)
        {
            if (PlaceConstants.mapTag.ContainsKey(5f))
            {
                MapManager.instance.BuildNewItemShowIcon(this.tag, this.transform.position, 1, BuildUtil.GetMapSprite(PlaceConstants.mapTag[5f]));
            }

            fullWaterObj.SetActive(true);
            // The scaler is switched off only after a 0.2-second wait instead of at once.
            StartCoroutine(LazyHideWaterScaler());
            emptyWaterObj.SetActive(false);
        }
        else
        {
            fullWaterObj.SetActive(false);
            emptyWaterObj.SetActive(true);
        }
        HideTaskManager.instance.CheckTheWaterSignStatus();
    }

    IEnumerator LazyHideWaterScaler()
    {
        yield return new WaitForSeconds(0.2f);
        waterMesh.enabled = false;
    }
}
