/*
 * Runs a campfire built through the camp-building flow. lifeTime counts down and selects one of
 * four flame levels, each with its own particle settings, flame object and sound volume.
 * FixedUpdate drains lifeTime, shows the flames only near the player and calls SetFireScale when
 * the band changes; SetFireScale informs DayManager, and HideFires applies the visuals. Players
 * can add wood, build a shelter that slows the drain and can be reclaimed, and cook over it. The
 * fire saves its remaining life and shelter flag, and FastPlayFire advances it when time is
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using Kit;

public class FireWupi : BaseYingdiWupi {

    // 火焰的状态
    public GameObject fireBigObj;
    public GameObject fireMidObj;
    public GameObject fireSmallObj;
    public GameObject fireNoObj;
    public Transform sitPoint;
    public GameObject fireHidden;
    // 火焰的维护状态
    private bool isUpdateFire = false;
    public GameObject otherButtons;
    /// <summary>
    /// Seconds of burning left. Above 300 is a big fire, above 200 medium, above 0 small, and 0 or
    /// below is out.
    /// </summary>
    public float lifeTime = 400F;
    public FireCicleEnity fireCicleEnity;
    public EllipsoidParticleEmitter fireParticle;
    public GameObject fireObj;
    public GameObject hideFireBtn;
    public GameObject addWoodBtn;

    private float fireScale = 2.5F;

    /// <summary>
    /// Each array holds the particle minSize, maxSize, minEnergy and maxEnergy, in that order, for
    /// one flame level.
    /// </summary>
    private float[] bigFireParam = {1.5F, 2F, 1F, 1.2F};
    private float[] midFireParam = {1.2F, 1.6F, .8F, 1F};
    private float[] litFireParam = {.5F, 1F, .4F, .8F};

    // 检查周围没多远有玩家，有的话把火焰显示，否则隐藏
    private float checkPeopleTime = 2F;

    private AudioSource audioSource;

    public Transform cookThingObj;
    private Vector3 cookBigFirePos = new Vector3(0f, .289f, .259f);
    private Vector3 cookSmallFirePos = new Vector3(0f, .164f, .134f);

    /// <summary>
    /// Runs in place of the base Awake, so it fetches the colliders itself. The hash code gives
    /// each fire its own nameTag, which is its key in DayManager.
    /// </summary>
    void Awake () {
        colliders = GetComponents<Collider>();
        nameTag = "Fire_" + gameObject.GetHashCode();
        audioSource = GetComponent<AudioSource>();
	}

    void Start() {
        PlaceManager.instance.mySaveData.Add(this);
    }

    void FixedUpdate() {
        BaseUpdate();
        if (doBuild) {
            // Once lifeTime is below zero nothing more runs; the tick that crossed zero already
            // applied scale 0 further down.
            if (lifeTime < 0F) {
                return;
            }
            // Only levels above 0 drain the fire. A sheltered fire loses exactly the elapsed time,
            // and an unsheltered one loses WeatherManager's level times it, so at level 2 it burns
            // two seconds of life per second.
            if (GameData.gameLevel > 0) {
                if (isUpdateFire) {
                    lifeTime -= Time.deltaTime;
                }else {
                    lifeTime -= WeatherManager.instance.level * Time.deltaTime;
                }
            }
            if (lifeTime > 0F) {
                checkPeopleTime -= Time.deltaTime;
                // Every 2 seconds the flames are switched off when the player is beyond 10 units
                // and back on when within 10.
                if (checkPeopleTime <= 0f) {
                    if (fireObj.activeSelf) {
                        if (Vector3.Distance(transform.position, PeoplePlayer.instance.transform.position) > 10.0F) {
                            fireObj.SetActive(false);
                        }
                    }else {
                        if (Vector3.Distance(transform.position, PeoplePlayer.instance.transform.position) <= 10.0F) {
                            fireObj.SetActive(true);
                        }
                    }
                    checkPeopleTime = 2f;
                }
            }
            if (lifeTime > 300F) {
                // The inequality checks call SetFireScale only when lifeTime enters a new band.
                // Falling from 300.01 to 299.99 switches 2.5 to 1.75 once.
                if (fireScale != 2.5F) {
                    SetFireScale(2.5F);
                }
            }else if (lifeTime > 200F) {
                if (fireScale != 1.75F) {
                    SetFireScale(1.75F);
                }
            }else if (lifeTime > 0f) {
                if (fireScale != 1F) {
                    SetFireScale(1F);
                }
            }else if (lifeTime <= 0f) {
                SetFireScale(0f);
            }
        }
	}

    public void SetFireScale(float scal) {
        fireScale = scal;
        DayManager.instance.ChangeFireScale(nameTag, fireScale);
        HideFires();
    }

    public void HideFires() {
        fireBigObj.SetActive(false);
        fireMidObj.SetActive(false);
        fireSmallObj.SetActive(false);
        fireNoObj.SetActive(false);
        // Callers pass 2.5, 1.75, 1 or 0, so these exact float comparisons match those literal
        // values.
        if (fireScale == 2.5F) {
            fireParticle.minSize = bigFireParam[0];
            fireParticle.maxSize = bigFireParam[1];
            fireParticle.minEnergy = bigFireParam[2];
            fireParticle.maxEnergy = bigFireParam[3];
            fireBigObj.SetActive(true);
            audioSource.volume = 1F;
        }else if (fireScale == 1.75F) {
            fireParticle.minSize = midFireParam[0];
            fireParticle.maxSize = midFireParam[1];
            fireParticle.minEnergy = midFireParam[2];
            fireParticle.maxEnergy = midFireParam[3];
            fireMidObj.SetActive(true);
            audioSource.volume = .75F;
        }else if (fireScale == 1F) {
            fireParticle.minSize = litFireParam[0];
            fireParticle.maxSize = litFireParam[1];
            fireParticle.minEnergy = litFireParam[2];
            fireParticle.maxEnergy = litFireParam[3];
            fireSmallObj.SetActive(true);
            audioSource.volume = .5F;
        }else {
            // Scale 0 means the fire has gone out. The player's last-used fire is cleared if it is
            // this one, the fire point is removed, the buttons close and the sound stops.
            if (PeoplePlayer.instance.lastMyFireHashCode == transform.GetHashCode()) {
                PeoplePlayer.instance.lastMyFireHashCode = 0;
                PeoplePlayer.instance.lastMyFire = null;
                /*统计一下*/BuildManager.instance.ReCountCailiaoIconsByKnife();
            }
            fireObj.SetActive(false);
            fireNoObj.SetActive(true);
            DayManager.instance.RemoveFirePoint(nameTag);
            // A sheltered fire keeps its colliders, so the player can still enter its trigger and
            // use otherButtons to take the shelter back.
            if (!isUpdateFire) {
                for (int i = 0; i < colliders.Length; i++) {
                    colliders[i].enabled = false;
                }
            }
            buttons.SetActive(false);
            SoundUtil.Stop(audioSource);
        }
    }

    public override void NotToPut() {
        base.NotToPut();
    }

    public override void FinishToBuild() {
        for (int i = 0; i < allSprites.Length; i++) {
            allSprites[i].color = new Color(1f, 1f, 1f, 1f);
        }
        if (treeHidden != null) {
            treeHidden.buildOk = true;
        }
        SoundUtil.PlayLoop(audioSource);
        audioSource.volume = 1F;
        fireObj.SetActive(true);
        DayManager.instance.BuildFirePoint(transform, nameTag);
        FireManager.instance.AddNewFire(this);
        fireCicleEnity.EnterFireCircle();
        PlaceManager.instance.awayFromHereVe3.Add(transform.position);
        PlaceManager.instance.awayFromTrapVe3.Add(transform.position);
        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 14) {
            TrainManager.instance.FinishTheTask();
        }
    }

    public bool HaveSideFire() {
        if (lifeTime <= 0F) {
            return false;
        }
        return true;
    }

    void OnTriggerEnter (Collider collider) {
        if (!buildFinished) {
            return;
        }
        // In the tutorial level the fire reacts only at training step 18, and then without the
        // add-wood and shelter buttons.
        if (GameData.gameLevel == 0) {
            if (TrainManager.instance.trainStart != 18) {
                return;
            }
            else {
                addWoodBtn.SetActive(false);
                hideFireBtn.SetActive(false);
            }
        }
        if (Tags.Player.Equals (collider.tag)) {
            // 如果玩家正在睡觉 砍树 不能添加柴火
            if (PeoplePlayer.instance.willDoneAction == PeopleAction.FenjieStart || PeoplePlayer.instance.willDoneAction == PeopleAction.FenjieIng) {
                return;
            }
            // An out fire offers only the reclaim buttons, and only if it is sheltered; a lit fire
            // offers the normal buttons.
            if (lifeTime <= 0F) {
                if (isUpdateFire) {
                    otherButtons.SetActive(true);
                }
            }else {
                buttons.SetActive(true);
            }
        }
    }

    void OnTriggerExit (Collider collider) {
        if (!buildFinished) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            buttons.SetActive(false);
            otherButtons.SetActive(false);
        }
    }

    public void ToBigFire() {
        if (fireScale == 2.5F) {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.FireIsBig));
            return;
        }
        if (lifeTime < 0F) {
            return;
        }
        Dictionary<Wuping, int> dict = new Dictionary<Wuping, int>{{Wuping.FireWood, 1}};
        // Goes ahead only when the wood is at hand. One FireWood raises the fire one level and
        // resets lifeTime to the top of the new band: small becomes medium at 300, and medium
        // becomes big at 400.
        if (!HandWupingManager.instance.CheckIfLoseCailiao(dict)) {
            HandWupingManager.instance.RemoveHandAndYingdiCailiao(dict);
            if (fireScale == 1.75F) {
                SetFireScale(2.5F);
                lifeTime = 400F;
            }else if (fireScale == 1F) {
                SetFireScale(1.75F);
                lifeTime = 300F;
            }
            LookDetailNewManager.instance.CostWuping(dict);
            TaskManager.instance.CheckAddFireWood(1);
            PeoplePlayer.instance.lastMyFireHashCode = transform.GetHashCode();
            PeoplePlayer.instance.lastMyFire = this;
        }
    }

    public void SetButtonsHide() {
        buttons.SetActive(false);
    }

    // 检查火焰是否能进行烧烤
    public bool CanCook() {
        if (!buildFinished) {
            return false;
        }
        // Small, medium and big fires can cook; an out fire, at scale 0, cannot.
        if (fireScale >= 1F) {
            return true;
        }
        return false;
    }

    public void UpdateFire() {
        if (isUpdateFire) {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.IHaveOne));
            return;
        }
        // A shelter needs at least 20 stamina and costs 2 HardLittleWood and 4 BigLeaf, and a fire
        // can have only one.
        if (HealthManager.instance.myTiliNum < 20F) {
            LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
            return;
        }
        Dictionary<Wuping, int> dict = new Dictionary<Wuping, int>{{Wuping.HardLittleWood, 2}, {Wuping.BigLeaf, 4}};
        if (!HandWupingManager.instance.CheckIfLoseCailiao(dict)) {
            HealthManager.instance.CostTineng(2, 15F, false);
            LookDetailNewManager.instance.CostWuping(dict);
            HandWupingManager.instance.RemoveHandAndYingdiCailiao(dict);
            fireHidden.SetActive(true);
            isUpdateFire = true;
            TaskManager.instance.CheckBuildSomeThing(BuildThing.ProtectFire, 1);
        }
    }

    public void ReGet() {
        if (!isUpdateFire) {
            return;
        }
        // Reclaiming needs a shelter and hands back the same 4 BigLeaf and 2 HardLittleWood, six
        // items in all, which is the count passed to the package check. The fire is then destroyed
        // and removed from the save list.
        if (HandWupingManager.instance.CheckPagIsFull(6)) {
            LookImageManager.instance.ShowLookImage (ImageMsg.PackageFull);
            return;
        }
        HandWupingManager.instance.AddHandThing(Wuping.BigLeaf, 4);
        HandWupingManager.instance.AddHandThing(Wuping.HardLittleWood, 2);
        LookDetailNewManager.instance.GetSomeWuping(new Dictionary<Wuping, int>{{Wuping.BigLeaf, 4}, {Wuping.HardLittleWood, 2}});
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
        Destroy(this.gameObject);
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++) {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode()) {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
    }

    public override PlaceSave GetPlaceSave() {
        // An out, unsheltered fire is not saved, so it is gone after loading.
        if (!isUpdateFire && lifeTime <= 0F) {
            return null;
        }
        PlaceSave ps = new PlaceSave();
        ps.wpName = buildThing.ToString();
        ps.x = transform.position.x;
        ps.y = transform.position.y;
        ps.z = transform.position.z;
        // The save format is "lifeTime,sheltered", for example "250.5,1", with a decimal point
        // whatever the device's culture.
        string temp = lifeTime.ToString(CultureInfo.InvariantCulture) + ",";
        if (isUpdateFire) {
            temp += "1";
        } else {
            temp += "0";
        }
        ps.saveData = temp;
        ps.lastPutDay = 0;
        ps.checkPutDay = 0;
        ps.isEnd = 0;
        return ps;
    }

    public override void RebuildSaveData(PlaceSave data) {
        Vector3 pos = new Vector3(data.x, data.y, data.z);
        transform.position = pos;
        PlaceManager.instance.awayFromHereVe3.Add(pos);
        PlaceManager.instance.awayFromTrapVe3.Add(pos);
        doBuild = true;
        buttons.SetActive(false);
        otherButtons.SetActive(false);
        // The new object has a different hash code, so its tag and DayManager fire point are made
        // fresh.
        nameTag = "Fire_" + gameObject.GetHashCode();
        DayManager.instance.BuildFirePoint(transform, nameTag);
        if (data.saveData != null && !String.Empty.Equals(data.saveData)) {
            string[] array = data.saveData.Split(',');
            // With fewer than two fields the load ends before FireManager registration. An empty
            // save string skips parsing but still registers the fire.
            if (array.Length < 2) {
                return;
            }
            if ("1".Equals(array[1])) {
                isUpdateFire = true;
                fireHidden.SetActive(true);
            }else {
                isUpdateFire = false;
                fireHidden.SetActive(false);
            }
            lifeTime = Convert.ToSingle(array[0], CultureInfo.InvariantCulture);
            // The same bands as in FixedUpdate restore the flame level, sound and volume. A loaded
            // out fire gets scale 0, which removes the fire point that was just built.
            if (lifeTime > 300F) {
                SetFireScale(2.5F);
                fireObj.SetActive(true);
                SoundUtil.PlayLoop(audioSource);
                audioSource.volume = 1F;
            }else if (lifeTime > 200F) {
                SetFireScale(1.75F);
                fireObj.SetActive(true);
                SoundUtil.PlayLoop(audioSource);
                audioSource.volume = .75F;
            }else if (lifeTime > 0f) {
                SetFireScale(1);
                fireObj.SetActive(true);
                SoundUtil.PlayLoop(audioSource);
                audioSource.volume = .5F;
            }else if (lifeTime <= 0f) {
                SetFireScale(0);
                fireObj.SetActive(false);
            }
        }
        FireManager.instance.AddNewFire(this);
    }

    // 随着地址时间快进
    public void FastPlayFire(float time) {
        // Skipped time never puts a lit fire out because lifeTime is floored at 30. From 250 with
        // 500 seconds skipped, it ends at 30, a small fire.
        if (lifeTime <= 0F) {
            return;
        }
        lifeTime -= time;
        if (lifeTime < 30F) {
            lifeTime = 30F;
        }
        if (lifeTime > 300F) {
            SetFireScale(2.5F);
        }else if (lifeTime > 200F) {
            SetFireScale(1.75F);
        }else if (lifeTime > 0f) {
            SetFireScale(1F);
        }
    }

    public void ShowCookThing(Wuping wp) {
        buttons.SetActive(false);
        cookThingObj.GetComponent<SpriteRenderer>().sprite = BuildUtil.GetWupingSprite(wp);
        // The food scale is the first entry of Constants.foodParam for the item, or .5 when the
        // item has none.
        float food_Scal = .5F;
        if (Constants.foodParam.ContainsKey(wp)) {
            food_Scal = Constants.foodParam[wp][0];
        }
        cookThingObj.localScale = new Vector3(food_Scal, food_Scal, food_Scal);
        // Big and medium fires, both above 1.5, use the higher cooking position.
        if (fireScale > 1.5F) {
            cookThingObj.localPosition = cookBigFirePos;
        }else {
            cookThingObj.localPosition = cookSmallFirePos;
        }
        cookThingObj.gameObject.SetActive(true);
    }

    public void HideCookThing() {
        if (cookThingObj.gameObject.activeSelf) {
            cookThingObj.gameObject.SetActive(false);
        }
    }
}
