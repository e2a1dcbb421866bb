/*
 * Shows an object in one of two states, notOpenObj or openObj. Its buttons appear only while a
 * Player-tagged collider is inside its trigger and notOpenObj is active, and they hide when that
 * collider leaves. OpenBaoxiang passes the object to BaoxiangManager.instance, and
 * OpenBaoxiangAfter switches it to the opened state and reports the change to PlaceManager.
 */
using UnityEngine;

public class BaoxiangWupi : BaseWupi {
    public GameObject notOpenObj;
    public GameObject openObj;
    void OnTriggerEnter(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            if (notOpenObj.activeSelf)
            {
                buttons.SetActive(true);
            }
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(false);
        }
    }
    public void OpenBaoxiang()
    {
        BaoxiangManager.instance.OpenBaoxiang(this);
    }
    public void OpenBaoxiangAfter()
    {
        openObj.SetActive(true);
        notOpenObj.SetActive(false);
        buttons.SetActive(false);
        // Passes 1 as the status; BeShow treats any non-zero status as already opened, so a
        // rebuilt object comes back open.
        PlaceManager.instance.AddChangeObj(this.nameTag, 1, wpType);
    }
    public override void BeShow(Vector3 pos, float scal, string tag,int status,bool isFirstBuild)
    {
        nameTag = tag;
        this.transform.position = pos;
        if (scal > 0f)
        {
            this.transform.localScale = new Vector3(scal, scal, scal);
            if (buttons != null)
            {
                buttons.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else if (scal < 0f)
        {
            // A negative scale mirrors only X: scal -2 gives (-2, 2, 2). The buttons get X -1 so
            // the parent's flip is cancelled for them and they are not shown mirrored. With scal
            // 0, buttons keep whatever scale they had.
            this.transform.localScale = new Vector3(scal, -scal, -scal);
            if (buttons != null)
            {
                buttons.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
        else
        {
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        
        if (status == 0)
        {
            // Random.Range with int arguments excludes 100, so only 86 to 99 pass: a 14 in 100
            // chance of showing unopened, otherwise the object is hidden.
            if (Random.Range(0, 100) > 85)
            {
                notOpenObj.SetActive(true);
                openObj.SetActive(false);
                this.gameObject.SetActive(true);
            }
            else
            {
                BeHidden();
            }
        }
        else 
        {
            notOpenObj.SetActive(false);
            openObj.SetActive(true);
            this.gameObject.SetActive(true);
        }
        isShow = true;
    }
}
