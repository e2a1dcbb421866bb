/*
 * A thrown item (stone, zuzi or arrow) lying in the scene that the player can pick up. When the
 * player's solid collider enters its trigger, the buttons object is shown. PickUp then adds the
 * item to the matching tool in ToolManager, gives feedback, reports floor pickups to PlaceManager
 * and deactivates the object. EndThrow re-layers the sprites once the throw lands.
 */
using System;
using UnityEngine;

public class BaseThrowWupi : BaseWupi
{
    //初始化变量
    public SpriteRenderer[] bodySprites;
    public SpriteRenderer shadowSprite;

    public Transform targetPos;
    public ThrowThing throwThing;
    /// <summary>
    /// When true, picking up also reports this object to PlaceManager by nameTag and wpType with a
    /// count of 1.
    /// </summary>
    public bool inFloor = true;

    public override void LookDetail()
    {
        if (ThrowThing.ThrowStone.Equals(throwThing))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.StoneCanKillSmallAnimal));
        }
    }

    /// <summary>
    /// In water the body drops to the Ground layer at order -4 with the shadow below it at -5. On
    /// land the body returns to Default at 0 and the shadow stays on Ground at 5.
    /// </summary>
    public void EndThrow(bool inWater)
    {
        if (inWater)
        {
            for (int i = 0; i < bodySprites.Length; i++)
            {
                bodySprites[i].sortingLayerName = SortingLayers.Ground.ToString();
                bodySprites[i].sortingOrder = -4;
            }
            shadowSprite.sortingLayerName = SortingLayers.Ground.ToString();
            shadowSprite.sortingOrder = -5;
        }
        else
        {
            for (int i = 0; i < bodySprites.Length; i++)
            {
                bodySprites[i].sortingLayerName = SortingLayers.Default.ToString();
                bodySprites[i].sortingOrder = 0;
            }
            shadowSprite.sortingLayerName = SortingLayers.Ground.ToString();
            shadowSprite.sortingOrder = 5;
        }
    }

    /// <summary>
    /// Does nothing if either obj or targetPos is null.
    /// </summary>
    public void SetThrowTarget(GameObject obj)
    {
        if (obj != null && targetPos != null)
        {
            obj.transform.position = targetPos.position;
        }
    }

    public void PickUp()
    {
        if (ThrowThing.ThrowStone.Equals(throwThing))
        {
            bool needCreateAnother = ToolManager.instance.toolStone.AddStone();
            // A false result means the tool is full, so the method returns before the sound plays
            // and the object is hidden, leaving the item in place.
            if (!needCreateAnother)
            {

                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.MakeTooMuch));
                return;
            }
            ToolManager.instance.toolStone.SetToolStoneEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.HardStone);
            if (GameData.gameLevel == 0)
            {
                // In level 0, picking up a stone at training step 7 completes that step.
                if (TrainManager.instance.trainStart == 7)
                {
                    TrainManager.instance.FinishTheTask();
                }
            }
        }
        if (ThrowThing.ThrowZuzi.Equals(throwThing))
        {
            bool needCreateAnother = ToolManager.instance.toolZuzi.AddZuzi();
            if (!needCreateAnother)
            {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.MakeTooMuch));
                return;
            }
            ToolManager.instance.toolZuzi.SetToolZuziEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Zhucha);
        }
        if (ThrowThing.ThrowArrow.Equals(throwThing))
        {
            // Arrows can only be taken while the toolGong object is active; otherwise the NeedGong
            // image is shown and nothing changes.
            if (!ToolManager.instance.toolGong.gameObject.activeSelf)
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedGong);
                return;
            }
            bool needCreateAnother = ToolManager.instance.toolGong.AddArrow();
            if (!needCreateAnother)
            {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.MakeTooMuch));
                return;
            }
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Arrow);
        }
        // This is also reached when throwThing matches none of the three types, so the item is
        // hidden without being added to any tool.
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
        if (inFloor)
        {
            //如果是从处理物的地板上来的，需要通知处理物的地板已捡起
            PlaceManager.instance.AddChangeObj(this.nameTag, 1, this.wpType);
            this.gameObject.SetActive(false);
        }
        else
        {
            //如果不是从地板捡起来的，只需要关闭自己就OK
            this.gameObject.SetActive(false);
        }
        buttons.SetActive(false);
    }

    //玩家踏入手释放范围，显示图标（玩家会只靠一个装置，所以OK）
    void OnTriggerEnter(Collider collider)
    {
        // Other triggers are ignored so that only solid bodies open the buttons.
        if (collider.isTrigger)
        {
            return;
        }
        if (GameData.gameLevel == 0)
        {
            // In level 0 the buttons appear only during training steps 7 through 9; for example,
            // step 6 or 10 returns here.
            if (TrainManager.instance.trainStart < 7 || TrainManager.instance.trainStart > 9)
            {
                return;
            }
        }
        if (collider.tag.Equals(Tags.Player))
        {
            buttons.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike entry, exit has no training check, so leaving hides the buttons at any step.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (collider.isTrigger)
        {
            return;
        }
        if (collider.tag.Equals(Tags.Player))
        {
            buttons.SetActive(false);
        }
    }
}
