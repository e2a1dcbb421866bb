/*
 * A floor object that can be picked up, placed again or broken down. An object whose name is a key
 * of Constants.floorAnimal is handled as an animal: it is kept in PlaceManager.mySaveData and
 * saved through GetPlaceSave and RebuildSaveData. Any other object is registered with
 * HandWupingManager, and its placements are sent to AddMoveData. Placement follows ReadyToPut,
 * then either SureToPut or NotToPut. FenjieToMucai runs the breakdown checks and starts FenjieEnd,
 * which hands out the yield after 5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseFloorWupi : BaseWupi {
    /// <summary>
    /// Filled in Start for non-animals and in StartPick for animals. The put methods loop over it,
    /// so it must be set before ReadyToPut.
    /// </summary>
    protected Collider[] colliders;
    public GameObject lookBtn;
    public GameObject fenjieBtn;
    public GameObject pickBtn;
    public BoxInput boxInput;
    public SpriteRenderer[] allSprites;
    public SpriteRenderer pickSprite;
    public Wuping wupingName;

    private void Start() {
        if (!Constants.floorAnimal.ContainsKey(this.wupingName)) {
            this.colliders = GetComponents<Collider>();
            HandWupingManager.instance.RegisterFloorThing(this.wupingName, base.transform);
        } else {
            PlaceManager.instance.mySaveData.Add(this);
        }
    }

    public override void LookDetail() {
        LookTextManager.instance.ShowLookText(BuildUtil.GetWupingMsg(this.wupingName));
    }

    /// <summary>
    /// Animals are carried at 0.6 scale and other objects at 1. In level 0, picking up during
    /// training step 3 completes that step.
    /// </summary>
    public override void StartPick() {
        float pickScal = 1f;
        if (Constants.floorAnimal.ContainsKey(this.wupingName)) {
            this.colliders = GetComponents<Collider>();
            pickScal = 0.6f;
        }
        MapManager.instance.RemoveShowIcon(this.nameTag);
        PeoplePlayer.instance.ToPickUp(this.gameObject, this.pickSprite, pickScal);
        this.buttons.SetActive(false);
        if (GameData.gameLevel == 0) {
            TrainManager.instance.RemoveTranPoint(base.transform.GetHashCode());
            if (TrainManager.instance.trainStart == 3) {
                TrainManager.instance.FinishTheTask();
            }
        }
    }

    /// <summary>
    /// Placement preview: sprites are drawn at 75% alpha and colliders are disabled so the preview
    /// does not collide. The boxInput is shown so CheckIfCanPut can test the spot.
    /// </summary>
    public override void ReadyToPut() {
        for (int a = 0; a < this.allSprites.Length; a++) {
            this.allSprites[a].color = new Color(1f, 1f, 1f, 0.75f);
        }
        for (int b = 0; b < this.colliders.Length; b++) {
            this.colliders[b].enabled = false;
        }
        base.gameObject.SetActive(true);
        if (this.boxInput != null) {
            this.boxInput.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Confirms the placement by restoring full opacity and colliders. In level 0 the object is
    /// frozen, and in training step 4 the step completes if TrainManager accepts the tree's
    /// position.
    /// </summary>
    public override void SureToPut() {
        for (int a = 0; a < this.allSprites.Length; a++) {
            this.allSprites[a].color = new Color(1f, 1f, 1f, 1f);
        }
        for (int b = 0; b < this.colliders.Length; b++) {
            this.colliders[b].enabled = true;
        }
        if (this.boxInput != null) {
            this.boxInput.gameObject.SetActive(false);
        }
        if (GameData.gameLevel == 0) {
            this.isFrozen = true;
            if (TrainManager.instance.trainStart == 4) {
                if (TrainManager.instance.CheckTheFloorTreeIsRightPos()) {
                    TrainManager.instance.FinishTheTask();
                }
            }
        }
        if (!Constants.floorAnimal.ContainsKey(this.wupingName)) {
            PlaceManager.instance.AddMoveData(this);
        }
    }

    /// <summary>
    /// Cancels the placement by clearing the box check, restoring the sprites and colliders, and
    /// hiding the object again.
    /// </summary>
    public override void NotToPut() {
        if (this.boxInput != null) {
            this.boxInput.Clean();
            this.boxInput.gameObject.SetActive(false);
        }
        for (int a = 0; a < this.allSprites.Length; a++) {
            this.allSprites[a].color = new Color(1f, 1f, 1f, 1f);
        }
        for (int b = 0; b < this.colliders.Length; b++) {
            this.colliders[b].enabled = true;
        }
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Without a boxInput, placement is always refused.
    /// </summary>
    public override bool CheckIfCanPut() {
        if (this.boxInput != null) {
            return this.boxInput.CanPut();
        }
        return false;
    }

    /// <summary>
    /// In level 0, buttons appear only for frozen objects during training steps 3 and 4, and the
    /// look and breakdown buttons are hidden then.
    /// </summary>
    private void OnTriggerEnter(Collider collider) {
        if (GameData.gameLevel == 0) {
            if (!this.isFrozen) {
                return;
            }
            if (TrainManager.instance.trainStart < 3 || TrainManager.instance.trainStart > 4) {
                return;
            }
            this.fenjieBtn.SetActive(false);
            this.lookBtn.SetActive(false);
        }
        if (Tags.Player.Equals(collider.tag)) {
            this.buttons.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider collider) {
        if (Tags.Player.Equals(collider.tag)) {
            this.buttons.SetActive(false);
        }
    }

    /// <summary>
    /// Only validates and starts the action. Stamina, tool use and yields are applied later in
    /// FenjieEnd.
    /// </summary>
    public void FenjieToMucai() {
        if (Constants.floorAnimal.ContainsKey(this.wupingName)) {
            if (!ToolDefaultManager.instance.knife.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedStoneKnife);
                return;
            }
            if (PeoplePlayer.instance.lastMyYingdi == null) {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.BetterToYingdiKill));
                return;
            }
            // An animal also needs a knife, a set lastMyYingdi and at least 150 stamina.
            if (HealthManager.instance.myTiliNum < 150.0f) {
                LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                return;
            }
            // The pack check uses the total yield. For example, a needKill entry of {A: 2, B: 3}
            // checks for 5.
            if (Constants.needKill.ContainsKey(this.wupingName)) {
                int num = 0;
                foreach (KeyValuePair<Wuping, int> kvp in Constants.needKill[this.wupingName]) {
                    num += kvp.Value;
                }
                if (HandWupingManager.instance.CheckPagIsFull(num)) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                    return;
                }
            }
            this.buttons.SetActive(false);
            PeoplePlayer.instance.ToCaiji();
            PeoplePlayer.instance.peopleSound.PlayCaijiAudio();
            PeoplePlayer.instance.ShowDefaultTool(1);
        } else {
            // Tree and stone check for their own yields, 5 and 3. Any other name skips the pack
            // check.
            if (HandWupingManager.instance.CheckPagIsFull(5)) {
                if (Wuping.FloorTree.Equals(this.wupingName)) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                    return;
                }
            }
            if (HandWupingManager.instance.CheckPagIsFull(3)) {
                if (Wuping.FloorStone.Equals(this.wupingName)) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                    return;
                }
            }
            if (!ToolDefaultManager.instance.ax.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedStoneAx);
                return;
            }
            if (HealthManager.instance.myTiliNum < 70.0f) {
                LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                return;
            }
            this.buttons.SetActive(false);
            PeoplePlayer.instance.ToCaiji();
            PeoplePlayer.instance.ShowDefaultTool(2);
            if (Wuping.FloorTree.Equals(this.wupingName)) {
                PeoplePlayer.instance.peopleSound.PlayCaijiAxAudio();
            } else if (Wuping.FloorStone.Equals(this.wupingName)) {
                PeoplePlayer.instance.peopleSound.PlayCaijiDuanzaoAudio();
            }
        }
        // The buttons are already hidden, so the action cannot be triggered again through them
        // while the coroutine waits.
        StartCoroutine(FenjieEnd());
    }

    /// <summary>
    /// After 5 seconds, an animal costs 130 stamina, gives its needKill yield, is removed from the
    /// save list and is destroyed. A tree or stone costs 60 stamina, gives 5 firewood or 3 shiban,
    /// is recorded as changed with status 1 and is deactivated.
    /// </summary>
    private IEnumerator FenjieEnd() {
        yield return new WaitForSeconds(5f);
        if (Constants.floorAnimal.ContainsKey(this.wupingName)) {
            ToolDefaultManager.instance.knife.CutStone(15);
            HealthManager.instance.CostTineng(2, 130f, false);
            if (Constants.needKill.ContainsKey(this.wupingName)) {
                foreach (KeyValuePair<Wuping, int> kvp in Constants.needKill[this.wupingName]) {
                    HandWupingManager.instance.AddHandThing(kvp.Key, kvp.Value);
                    TaskManager.instance.CheckGetSomeThing(kvp.Key, kvp.Value);
                }
                LookDetailNewManager.instance.GetSomeWuping(Constants.needKill[this.wupingName]);
            }
            // Removes this instance from mySaveData so the destroyed animal is not written out
            // with the saves.
            for (int a = 0; a < PlaceManager.instance.mySaveData.Count; a++) {
                if (PlaceManager.instance.mySaveData[a].GetHashCode().Equals(base.GetHashCode())) {
                    PlaceManager.instance.mySaveData.Remove(this);
                }
            }
            GameObject.Destroy(this.gameObject);
        } else {
            ToolDefaultManager.instance.ax.CutStone(8);
            HealthManager.instance.CostTineng(2, 60f, false);
            if (Wuping.FloorTree.Equals(this.wupingName)) {
                HandWupingManager.instance.AddHandThing(Wuping.FireWood, 5);
                LookDetailNewManager.instance.GetOneWuping(Wuping.FireWood, 5);
                TaskManager.instance.CheckGetSomeThing(Wuping.FireWood, 5);
                TaskManager.instance.CheckSlideFloorWood(1);
            } else if (Wuping.FloorStone.Equals(this.wupingName)) {
                HandWupingManager.instance.AddHandThing(Wuping.Shiban, 3);
                LookDetailNewManager.instance.GetOneWuping(Wuping.Shiban, 3);
                TaskManager.instance.CheckGetSomeThing(Wuping.Shiban, 3);
                TaskManager.instance.CheckSlideFloorStone(1);
            }
            PlaceManager.instance.AddChangeObj(this.nameTag, (1), this.wpType);
            MapManager.instance.RemoveShowIcon(this.nameTag);
            this.gameObject.SetActive(false);
        }
        // Both paths return the player to idle and put the tool away.
        PeoplePlayer.instance.HideDefaultTool();
        PeoplePlayer.instance.ToIdle();
    }

    /// <summary>
    /// Only the name and position are stored. The other fields are written as empty or zero.
    /// </summary>
    public override PlaceSave GetPlaceSave() {
        return new PlaceSave {
            wpName = this.wupingName.ToString(),
            x = this.transform.position.x,
            y = this.transform.position.y,
            z = this.transform.position.z,
            saveData = string.Empty,
            lastPutDay = 0,
            checkPutDay = 0,
            isEnd = 0
        };
    }

    /// <summary>
    /// Only the position is restored, from the saved x, y and z.
    /// </summary>
    public override void RebuildSaveData(PlaceSave data) {
        this.transform.position = new Vector3(data.x, data.y, data.z);
    }
}
