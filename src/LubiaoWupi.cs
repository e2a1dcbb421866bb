/*
 * A buildable signpost. Start adds it to PlaceManager's save list. Once built, FinishToBuild or
 * RebuildSaveData (for restored saves) makes its sprites opaque, adds its position to
 * awayFromHereVe3 and shows a map icon. Its buttons appear while the player stands in its trigger
 * after building, and HuishouLubiao dismantles it for two Shiban when the bag has room.
 */
using UnityEngine;
using System.Collections.Generic;

public class LubiaoWupi : BaseYingdiWupi {

    void Awake()
    {
        colliders = GetComponents<Collider>();
        // The hash code gives each instance its own tag.
        nameTag = "Lubiao_" + this.gameObject.GetHashCode();
    }

    void Start()
    {
        PlaceManager.instance.mySaveData.Add(this);
    }

    void FixedUpdate()
    {
        BaseUpdate();
    }

    public override void FinishToBuild()
    {
        for (int i = 0; i < allSprites.Length; i++)
        {
            allSprites[i].color = new Color(1, 1, 1, 1);
        }

        if (treeHidden != null)
        {
            treeHidden.buildOk = true;
        }
        PlaceManager.instance.awayFromHereVe3.Add(transform.position);
        // The icon key uses the transform's hash code; RebuildSaveData and HuishouLubiao build the
        // same key, so the icon can be found and removed later.
        MapManager.instance.BuildNewItemShowIcon("lubiao_" + transform.GetHashCode(), transform.position, 0, BuildUtil.GetMapSprite(MapThing.Lubiao));
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!buildFinished)
        {
            // Before building finishes, the player's presence never shows the buttons.
            return;
        }

        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(true);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (!buildFinished)
        {
            return;
        }

        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(false);
        }
    }

    public override PlaceSave GetPlaceSave()
    {
        // Only the build type and position are saved; every other field is zero or empty.
        return new PlaceSave()
        {
            wpName = buildThing.ToString(),
            x = this.transform.position.x,
            y = this.transform.position.y,
            z = this.transform.position.z,
            saveData = string.Empty,
            lastPutDay = 0,
            checkPutDay = 0,
            isEnd = 0
        };
    }

    public override void RebuildSaveData(PlaceSave data)
    {
        Vector3 pos = new Vector3(data.x, data.y, data.z);
        this.transform.position = pos;
        PlaceManager.instance.awayFromHereVe3.Add(pos);
        // A restored signpost is marked built directly, with colliders on and boxInput hidden,
        // instead of passing through FinishToBuild.
        doBuild = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
        for (int i = 0; i < allSprites.Length; i++)
        {
            allSprites[i].color = new Color(1, 1, 1, 1);
        }
        if (boxInput != null)
        {
            boxInput.gameObject.SetActive(false);
        }
        MapManager.instance.BuildNewItemShowIcon("lubiao_" + transform.GetHashCode(), pos, 0, BuildUtil.GetMapSprite(MapThing.Lubiao));
    }

    public void HuishouLubiao()
    {
        // Checked with the two slabs about to be added; when full, nothing is changed.
        if (HandWupingManager.instance.CheckPagIsFull(2))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
        }
        else
        {
            HandWupingManager.instance.AddHandThing(Wuping.Shiban, 2);

            LookDetailNewManager.instance.GetSomeWuping(new Dictionary<Wuping, int>() { { Wuping.Shiban, 2 } });
            PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
            MapManager.instance.RemoveShowIcon("lubiao_" + transform.GetHashCode());
            Destroy(this.gameObject);

            // Destroy takes effect at the end of the frame, so this reference is still valid for
            // the search; Remove drops the first matching entry.
            for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
            {
                if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
                {
                    PlaceManager.instance.mySaveData.Remove(this);
                }
            }
        }
    }
}
