/*
 * Implements a placeable box that goes from a preview to a placed object. ReadyToPut shows a
 * translucent preview with colliders off, and CheckIfCanPut defers to boxInput. SureToPut or
 * RebuildSaveData then run CommInit, which restores the box and marks it placed. Once placed,
 * Update adjusts currentNum from the weather level every 10 seconds and swaps boxType between a
 * key and its value in Constants.boxMap, toggling boxBefore and boxAfter. The box adds itself to
 * PlaceManager.mySaveData in Start, round-trips its state through GetPlaceSave and
 * RebuildSaveData, and leaves that list in NotToPut or GetBoxUp.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseBoxWupi : BaseWupi {
    public Wuping boxType;
    private float currentNum;
    private float currentFullNum = 10;
    private float currentMaxNum = 20;
    private float countTime = 10;

    protected Collider[] colliders;
    public SpriteRenderer[] allSprites;
    public GameObject boxBefore;
    public GameObject boxAfter;

    public BoxInput boxInput;

    private bool putFinish;

    void Awake()
    {
        colliders = this.GetComponents<Collider>();
    }
    void Start()
    {
        // Registration happens as soon as the object starts, even as a preview, so a cancelled
        // preview must be taken out again; NotToPut does this before destroying it.
        PlaceManager.instance.mySaveData.Add(this);
    }
    void Update()
    {
        if (!putFinish)
        {
            return;
        }
        // One step runs every 10 seconds of play after placement. A weather level above 1 adds the
        // level, otherwise 1 is taken, then the result is clamped to 0..20; for example, level 3
        // moves 8 to 11.
        if (countTime > 0)
        {
            countTime -= Time.deltaTime;
            if (countTime <= 0)
            {
                if (WeatherManager.instance.level > 1f)
                {
                    currentNum += WeatherManager.instance.level;
                }
                else
                {
                    currentNum -= 1;
                }
                if (currentNum > currentMaxNum)
                {
                    currentNum = currentMaxNum;
                }
                else if (currentNum <= 0)
                {
                    currentNum = 0;
                }
                // At 10 or more, a boxMap key becomes its mapped value and the after object shows.
                // Below 10, a value is turned back into the first key that maps to it and the
                // before object shows.
                if (Constants.boxMap.ContainsKey(boxType) && currentNum >= currentFullNum)
                {
                    boxType = Constants.boxMap[boxType];
                    boxAfter.SetActive(true);
                    boxBefore.SetActive(false);
                }
                else if (Constants.boxMap.ContainsValue(boxType) && currentNum < currentFullNum)
                {
                    foreach (KeyValuePair<Wuping, Wuping> kv in Constants.boxMap)
                    {
                        if (kv.Value.Equals(boxType))
                        {
                            boxType = kv.Key;
                            break;
                        }
                    }
                    boxAfter.SetActive(false);
                    boxBefore.SetActive(true);
                }
                countTime = 10;
            }
        }
    }
    #region for create
    /// <summary>
    /// Preview state: sprites drop to 0.75 alpha and colliders are disabled so the trigger handlers
    /// stay silent; boxInput is shown and set to not-in-water to judge placement.
    /// </summary>
    public override void ReadyToPut()
    {
        for (int i = 0; i < allSprites.Length; i++)
        {
            allSprites[i].color = new Color(1f, 1f, 1f, 0.75f);
        }
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }
        this.gameObject.SetActive(true);
        if (boxInput != null)
        {
            boxInput.gameObject.SetActive(true);
            boxInput.SetIfInWater(false);
        }
    }
    public override void NotToPut()
    {
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
        {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
            {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Without a boxInput the box can never be placed.
    /// </summary>
    public override bool CheckIfCanPut()
    {
        if (boxInput != null)
        {
            return boxInput.CanPut();
        }
        return false;
    } 
    public override void SureToPut()
    {
        PeoplePlayer.instance.SetPositionFaceRight(this.transform.position);
        CommInit();
        PeoplePlayer.instance.ToFinishBuild();
        HandWupingManager.instance.PutTrapThing();
        // The icon key is built from the transform's hash code; GetBoxUp removes the icon with the
        // same key, so both places must build it identically.
        MapManager.instance.BuildNewItemShowIcon("box_"+ transform.GetHashCode(), this.transform.position, 1, BuildUtil.GetWupingSprite(boxType));
    }
    #endregion

    /// <summary>
    /// This is the only place putFinish becomes true, so Update and both trigger handlers do
    /// nothing until the box is placed or rebuilt from a save.
    /// </summary>
    void CommInit()//创建成功后初始化
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
        for (int i = 0; i < allSprites.Length; i++)
        {
            allSprites[i].color = new Color(1f, 1f, 1f, 1f);
        }

        if (boxInput != null)
        {
            boxInput.gameObject.SetActive(false);
        }

        putFinish = true;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!putFinish)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(true);
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (!putFinish)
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
        PlaceSave save = new PlaceSave();
        save.wpName = boxType.ToString();
        save.x = this.transform.position.x;
        save.y = this.transform.position.y;
        save.z = this.transform.position.z;
        // currentNum is stored as text and parsed back with Convert.ToSingle in RebuildSaveData;
        // isEnd records whether the after object was showing.
        save.saveData = "" + currentNum;

        if (boxAfter != null && boxAfter.activeSelf)
        {
            save.isEnd = 1;
        }
        else {
            save.isEnd = 0;
        }
        return save;
    }
    /// <summary>
    /// CheckPagIsFull returning true here is treated as a full package, and the box stays in
    /// place.
    /// </summary>
    public void GetBoxUp()
    {
        if (HandWupingManager.instance.CheckPagIsFull(1))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }
        LookDetailNewManager.instance.GetOneWuping(boxType, 1);
        HandWupingManager.instance.AddHandThing(boxType, 1);
        // Uses the same hash-based key given to BuildNewItemShowIcon so the map icon is found and
        // removed.
        MapManager.instance.RemoveShowIcon("box_" + transform.GetHashCode());
        GameObject.Destroy(this.gameObject);
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
        {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
            {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
    }

    public override void RebuildSaveData(PlaceSave data)
    {
        Vector3 ve3=new Vector3(data.x,data.y,data.z);
        this.transform.position = ve3;
        PlaceManager.instance.awayFromHereVe3.Add(ve3);
        
        this.currentNum = System.Convert.ToSingle(data.saveData);

        CommInit();

        if (data.isEnd == 1)
        {
            if (boxAfter != null)
            {
                boxAfter.SetActive(true);
            }
            if (boxBefore != null)
            {
                boxBefore.SetActive(false);
            }
            // Advances boxType only when it is still a boxMap key, giving the same type Update
            // sets when the box reaches its after state.
            if (Constants.boxMap.ContainsKey(boxType))
            {
                boxType = Constants.boxMap[boxType];
            }
        }
        else
        {
            if (boxAfter != null)
            {
                boxAfter.SetActive(false);
            }
            if (boxBefore != null)
            {
                boxBefore.SetActive(true);
            }
        }
        MapManager.instance.BuildNewItemShowIcon("box_" + transform.GetHashCode(), this.transform.position, 1, BuildUtil.GetWupingSprite(boxType));
    }
    public override float GetBuildDistance()
    {
        return 1;
    }
    
}
