/*
 * Takes a camp building from placement to a finished structure and keeps the contents of its
 * storage box. ReadyToPut shows a translucent preview with colliders off, and SureToPut commits
 * it. BaseUpdate, ticked from FixedUpdate, then fades the sprites in one by one before
 * FinishToBuild adds a map icon and the position lists. Each instance joins PlaceManager's save
 * list in Start. GetPlaceSave and RebuildSaveData write and read storeThings as text, and the
 * store and meat display helpers read the same dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Kit;

public class BaseYingdiWupi : BaseWupi {

    public BuildThing buildThing;
    protected Collider[] colliders;
    public SpriteRenderer[] allSprites;
    public BoxInput boxInput;
    protected TreeHidden treeHidden;
    public GameObject storeObj;
    
    // 表示都建好，拖动到地面时预设点击确定放置
    protected bool doBuild = false;
    // 固定图片差异列表顺序
    protected int buildOrder = 0;
    // 固定建筑时间
    protected bool buildFinished = true;
    protected float buildTime = 2F;

    // 玩家睡眠时自动移动的两个点坐标
    public Transform sleepPointLeft;
    public Transform sleepPointRight;

    // 收纳箱的Map
    public Dictionary<Wuping, int> storeThings = new Dictionary<Wuping, int>();
    // 收纳箱的ID
    public string stroeId;
    // 可收容的最大值
    private int storeMax = 200;
    
    // 冰箱摆放肉的位置
    public HomeMeatEnity[] homeMeats;
    public int storeNum = 0;

    void Awake () {
        colliders = GetComponents<Collider>();
        treeHidden = GetComponent<TreeHidden>();
        stroeId = "yingdi" + gameObject.GetHashCode();
	}

    void Start() {
        PlaceManager.instance.mySaveData.Add(this);
    }

    void FixedUpdate() {
        BaseUpdate();
    }

    /// <summary>
    /// Each sprite gets two seconds: its alpha grows by the elapsed time and reaches full in about
    /// one second, then buildOrder moves on. Three sprites take about six seconds before
    /// FinishToBuild runs. Nothing happens until SureToPut or RebuildSaveData sets doBuild.
    /// </summary>
    protected void BaseUpdate () {
        if (!buildFinished && doBuild) {
            buildTime -= Time.deltaTime;
            if (allSprites[buildOrder].color.a < 1F) {
                if (buildOrder < allSprites.Length) {
                    allSprites[buildOrder].color = new Color(1f, 1f, 1f, allSprites[buildOrder].color.a + Time.deltaTime);
                }
            }
            if (buildTime <= 0F) {
                buildOrder ++;
                if (buildOrder >= allSprites.Length) {
                    buildFinished = true;
                    PeoplePlayer.instance.ToFinishBuild();
                    FinishToBuild();
                }
                buildTime = 2F;
            }
        }
	}

    public override void ReadyToPut() {
        // Colliders stay off while the preview is being positioned, and the .75 alpha marks it as
        // not yet placed.
        buildFinished = false;
        for (int i = 0; i < allSprites.Length; i++) {
            allSprites[i].color = new Color(1F, 1F, 1F, .75F);
        }
        for (int i = 0; i < colliders.Length; i++) {
            colliders[i].enabled = false;
        }
        this.gameObject.SetActive(true);
        if (boxInput != null) {
            boxInput.gameObject.SetActive(true);
        }
        if (treeHidden != null) {
            treeHidden.buildOk = false;
        }
    }

    public override void SureToPut() {
        // Sprites drop to alpha 0 so BaseUpdate can fade them back in, and the player is set at
        // the site facing right.
        doBuild = true;
        PeoplePlayer.instance.SetPositionFaceRight(transform.position);
        for (int i = 0; i < colliders.Length; i++) {
            colliders[i].enabled = true;
        }
        for (int i = 0; i < allSprites.Length; i++) {
            allSprites[i].color = new Color(1F, 1F, 1F, 0F);
        }
        if (boxInput != null) {
            boxInput.gameObject.SetActive(false);
        }
    }

    public override void NotToPut() {
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++) {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode()) {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
        Destroy(this.gameObject);
    }

    public override void FinishToBuild() {
        for (int i = 0; i < allSprites.Length; i++) {
            allSprites[i].color = new Color(1f, 1f, 1f, 1f);
        }
        if (treeHidden != null) {
            treeHidden.buildOk = true;
        }
        // The icon key is "yingdi_" plus the transform hash, the same key format RebuildSaveData
        // uses on load.
        MapManager.instance.BuildNewItemShowIcon("yingdi_" + transform.GetHashCode(), transform.position, 0, BuildUtil.GetMapSprite(MapThing.Home));
        PlaceManager.instance.awayFromHereVe3.Add(transform.position);
        PlaceManager.instance.awayFromTrapVe3.Add(transform.position);
        // In the tutorial level, finishing a greenhouse at training step 5 completes that task.
        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 5) {
            if (BuildThing.GreenHouse.Equals(buildThing)) {
                TrainManager.instance.FinishTheTask();
            }
        }
    }

    public override bool CheckIfCanPut() {
        if (boxInput != null) {
            return boxInput.CanPut();
        }
        return false;
    }

    /// <summary>
    /// Clamps the player's X between the two sleep points and uses the left point's Z at height 0.
    /// With the points at X -2 and 2 and the player at 5, the result has X 2.
    /// </summary>
    public Vector3 SetPointSleep() {
        Vector3 peoPos = PeoplePlayer.instance.transform.position;
        float x = peoPos.x;
        if (sleepPointLeft.position.x > x) {
            x = sleepPointLeft.position.x;
        }
        if (sleepPointRight.position.x < x) {
            x = sleepPointRight.position.x;
        }
        return new Vector3(x, 0f, sleepPointLeft.position.z);
    }

    public void SetStoreObjShow() {
        if (!storeObj.activeSelf) {
            storeObj.SetActive(true);
        }
    }

    /// <summary>
    /// The store object is hidden only when no stored item has a positive count, and an empty store
    /// counts.
    /// </summary>
    public void SetStoreObjHidden() {
        if (storeObj.activeSelf) {
            foreach (KeyValuePair<Wuping, int> pair in storeThings) {
                if (pair.Value > 0) {
                    return;
                }
            }
            storeObj.SetActive(false);
        }
    }

    // 碰撞触发事件
    void OnTriggerEnter (Collider collider) {
        if (!buildFinished) {
            return;
        }
        // In the tutorial level the buttons appear only at training step 20.
        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart != 20) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            buttons.SetActive(true);
        }
    }

    void OnTriggerExit (Collider collider) {
        if (!buildFinished) {
            return;
        }
        if (Tags.Player.Equals (collider.tag)) {
            buttons.SetActive(false);
        }
    }

    public void HideButtons() {
        buttons.SetActive(false);
    }

    /// <summary>
    /// Fills homeMeats slots in dictionary order, one slot per stored unit of each meat type in
    /// Constants.homeMeats, then disables the rest. With four slots and three of one meat, slots 0
    /// to 2 show it and slot 3 is disabled. The early return happens only when every slot is
    /// already filled.
    /// </summary>
    public void CheckShowHomeMeats() {
        int nowTemp = 0;
        foreach (KeyValuePair<Wuping, int> pair in storeThings) {
            if (Constants.homeMeats.Contains(pair.Key)) {
                if(pair.Value > 0) {
                    for (int i = 0; i < pair.Value; i++) {
                        homeMeats[nowTemp].SetMeat(pair.Key);
                        nowTemp++;
                        if (nowTemp >= homeMeats.Length) {
                            return;
                        }
                    }
                }
            }
        }
        for (int i = nowTemp; i < homeMeats.Length; i++) {
            homeMeats[i].Disable();
        }
    }

    public override PlaceSave GetPlaceSave() {
        PlaceSave ps = new PlaceSave();
        ps.wpName = buildThing.ToString();
        ps.x = transform.position.x;
        ps.y = transform.position.y;
        ps.z = transform.position.z;
        // Entries are written as Name:Count joined by commas, for example FireWood:3,BigLeaf:2,
        // which RebuildSaveData splits back apart.
        string temp = String.Empty;
        int wpCount = 0;
        foreach (KeyValuePair<Wuping, int> pair in storeThings) {
            wpCount ++;
            temp += pair.Key.ToString() + ":" + pair.Value;
            if (wpCount < storeThings.Count) {
                temp += ",";
            }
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
        // A loaded building skips the fade-in: doBuild is set and the sprites go straight to full
        // alpha, while buildFinished keeps its default of true.
        doBuild = true;
        for (int i = 0; i < colliders.Length; i++) {
            colliders[i].enabled = true;
        }
        for (int i = 0; i < allSprites.Length; i++) {
            allSprites[i].color = new Color(1F, 1F, 1F, 1F);
        }
        if (boxInput != null) {
            boxInput.gameObject.SetActive(false);
        }
        if (data.saveData != null && !String.Empty.Equals(data.saveData)) {
            string[] array = data.saveData.Split(',');
            if (array.Length > 0) {
                for (int i = 0; i < array.Length; i++) {
                    // Empty pieces, pieces without a colon and names not in Wuping are skipped. A
                    // non-numeric count makes Convert.ToInt32 throw, and a repeated name makes
                    // Dictionary.Add throw.
                    if (array[i] != null && !String.Empty.Equals(array[i])) {
                        string[] nameAndCount = array[i].Split(':');
                        if (nameAndCount.Length > 1 && Enum.IsDefined(typeof(Wuping), nameAndCount[0])) {
                            int num = Convert.ToInt32(nameAndCount[1]);
                            Wuping wuping = (Wuping)Enum.Parse(typeof(Wuping), nameAndCount[0]);
                            storeThings.Add(wuping, num);
                            // storeNum becomes the sum of all loaded counts, which GetStoreNumStr
                            // shows against the limit of 200.
                            storeNum += num;
                        }
                    }
                }
            }
            CheckShowHomeMeats();
            // Any non-empty save string shows the store object, even when every count is zero.
            storeObj.SetActive(true);
        } else {
            storeObj.SetActive(false);
        }
        MapManager.instance.BuildNewItemShowIcon("yingdi_" + transform.GetHashCode(), pos, 0, BuildUtil.GetMapSprite(MapThing.Home));
    }

    public string GetStoreNumStr() {
        return storeNum + " / " + storeMax;
    }

    public int GetNumByWuping(Wuping wp) {
        if (storeThings.ContainsKey(wp)) {
            return storeThings[wp];
        }
        return 0;
    }

    public int GetStoreMax() {
        return storeMax;
    }
}
