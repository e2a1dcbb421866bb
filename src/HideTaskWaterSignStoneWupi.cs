/*
 * Movable stone that registers itself in HideTaskManager.waterSignStones under a per-instance key
 * while it sits on the floor. Picking it up hides its sign and removes it from the registry.
 * Putting it down adds it back and asks HideTaskManager to re-check the signs. Once SecretWater
 * reaches 2, the stone can no longer be picked up or offer buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideTaskWaterSignStoneWupi : BaseFloorWupi
{
    public GameObject signObj;
    private string key;

    // Start is called before the first frame update
    void Start()
    {
        // The colliders field is filled before any pick or put can happen.
        colliders = GetComponents<Collider>();
        // The key depends only on this instance, so all register and remove calls use the same
        // entry.
        key = "signStone_" + GetHashCode();
        // The ContainsKey checks here and below keep Add from receiving a key twice and Remove
        // from looking up a missing one.
        if (!HideTaskManager.instance.waterSignStones.ContainsKey(key))
        {
            HideTaskManager.instance.waterSignStones.Add(key, this);
        }
    }

    public void SetSignEnable()
    {
        signObj.SetActive(true);
    }

    /// <summary>
    /// While carried, the stone stays out of the registry until SureToPut adds it back.
    /// </summary>
    public override void StartPick()
    {
        if (HideTaskManager.instance.GetTaskEnd(HideTask.SecretWater) >= 2)
        {
            return;
        }
        signObj.SetActive(false);
        if (HideTaskManager.instance.waterSignStones.ContainsKey(key))
        {
            HideTaskManager.instance.waterSignStones.Remove(key);
        }
        base.StartPick();
    }

    public override void SureToPut()
    {
        if (!HideTaskManager.instance.waterSignStones.ContainsKey(key))
        {
            HideTaskManager.instance.waterSignStones.Add(key, this);
        }
        base.SureToPut();
        // The check runs after base.SureToPut, with this stone already back in the registry.
        HideTaskManager.instance.CheckTheWaterSignStatus();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (HideTaskManager.instance.GetTaskEnd(HideTask.SecretWater) >= 2)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(true);
        }
    }

    /// <summary>
    /// A negative scal mirrors the stone on x and flips the buttons on x. For example, -2 gives
    /// (-2, 2, 2) and buttons at (-1, 1, 1). A scal of 0 falls back to scale 1 and leaves the
    /// buttons unchanged.
    /// </summary>
    public override void BeShow(Vector3 pos, float scal, string tag,int status
            , bool isFirstBuild)
    {
        nameTag = tag;
        transform.position = pos;
        if (scal > 0)
        {
            transform.localScale = new Vector3(scal, scal, scal);
            if (buttons != null)
            {
                buttons.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (scal < 0)
        {
            transform.localScale = new Vector3(scal, -scal, -scal);
            if (buttons != null)
            {
                buttons.transform.localScale = new Vector3(-1, 1, 1);
            }
            
        }
        else
        {
            transform.localScale = new Vector3(1,1,1);
        }
        // Only status 0 shows the stone. Otherwise it stays inactive, so Start does not run and it
        // does not register.
        if (status == 0)
        {
            signObj.SetActive(false);
            this.gameObject.SetActive(true);
            // Start runs before the 1 s wait ends, so the stone is registered by the time
            // CheckTheWaterSignStatus is called.
            StartCoroutine(WaitCheckStatus());
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        isShow = true;
    }

    IEnumerator WaitCheckStatus()
    {
        yield return new WaitForSeconds(1f);
        HideTaskManager.instance.CheckTheWaterSignStatus();
    }
}
