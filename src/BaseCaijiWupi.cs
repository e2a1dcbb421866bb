/*
 * A gatherable world object. While it can be gathered, the player entering its trigger shows its
 * buttons. StartCaiji checks pack space, any required tool, a bamboo box for dirty water and
 * stamina, then clears isCanCaiji and sets startCaiji. FixedUpdate then counts caijiTime down
 * through BaseUpdate and swings the leaf transform. When the timer reaches zero, EndCaiji gives
 * the items, reports the change to PlaceManager and hides the object or swaps its sprite. BeShow
 * rebuilds the state from a saved status: 0 means still gatherable, and any other value means
 * already gathered.
 */
using System;
using UnityEngine;

public class BaseCaijiWupi : BaseWupi {
    /// <summary>
    /// Seconds left in the current gather. Init sets it to 1.5 when there is a leaf transform or a
    /// before/after sprite, and to 0.5 otherwise. BaseUpdate decrements it each physics step.
    /// </summary>
    private float caijiTime = 1.5f;
    /// <summary>
    /// Seconds until the leaf swing reverses direction. It starts at 0.1 and is reset to 0.2 after
    /// each reversal.
    /// </summary>
    private float yeziBetween = 0.1f;
    public GameObject caijiBtn;
    public GameObject lookBtn;
    public Transform bigYezi;
    /// <summary>
    /// Cleared as soon as a gather starts, and only set again by Init. While it is false, both
    /// trigger handlers ignore the player and StartCaiji does not start a gather.
    /// </summary>
    protected bool isCanCaiji;
    protected bool startCaiji;
    /// <summary>
    /// Swing direction of the leaf: true turns it by +60 degrees per second around z, false by -60.
    /// </summary>
    private bool yeziChange;
    public Wuping wupingName;
    /// <summary>
    /// Number of items added per gather. The same value is passed to the pack-full check.
    /// </summary>
    public int caijiNum;
    public bool needStoneKnife;
    public bool needStoneAx;
    public bool needWadiqi;
    public bool needHighTool;
    /// <summary>
    /// When set, the object stays visible and switches from beforeSprite to afterSprite instead of
    /// being hidden.
    /// </summary>
    public bool isBeforeAfter;
    public SpriteRenderer beforeAfterSpriteRender;
    public Sprite beforeSprite;
    public Sprite afterSprite;
    /// <summary>
    /// When false, the leaf still hides or shows but is not swung during a gather.
    /// </summary>
    public bool needTurnAround = true;

    /// <summary>
    /// Awake makes the object gatherable from the start. In level 0, a big leaf yields 3 items
    /// whatever the inspector value is.
    /// </summary>
    private void Awake() {
        Init(true);
        if (GameData.gameLevel == 0) {
            if (Wuping.BigLeaf.Equals(this.wupingName)) {
                this.caijiNum = 3;
            }
        }
    }

    public override void LookDetail() {
        LookTextManager.instance.ShowLookText(BuildUtil.GetWupingMsg(this.wupingName));
    }

    /// <summary>
    /// Sets availability, picks the gather duration and shows or hides the action buttons to match.
    /// For example, with no leaf transform and isBeforeAfter false, a gather lasts 0.5 s.
    /// </summary>
    private void Init(bool canCaiji) {
        this.isCanCaiji = canCaiji;
        if (!this.isBeforeAfter) {
            if (this.bigYezi != null) {
                this.bigYezi.gameObject.SetActive(this.isCanCaiji);
                this.caijiTime = 1.5f;
            } else {
                this.caijiTime = 0.5f;
            }
        } else {
            this.caijiTime = 1.5f;
        }
        this.caijiBtn.SetActive(this.isCanCaiji);
        this.lookBtn.SetActive(this.isCanCaiji);
        // The button group stays hidden until the player enters the trigger.
        this.buttons.SetActive(false);
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown is tied to
    /// physics steps.
    /// </summary>
    private void FixedUpdate() {
        BaseUpdate();
    }

    /// <summary>
    /// Protected so subclasses can drive the same countdown from their own update. With a 0.02 s
    /// step, the leaf turns 1.2 degrees per step, so each 0.2 s half-swing covers about 12 degrees.
    /// The x angle is held at 45 throughout.
    /// </summary>
    protected void BaseUpdate() {
        if (this.startCaiji) {
            this.caijiTime -= Time.deltaTime;
            this.yeziBetween -= Time.deltaTime;
            if (this.bigYezi != null && this.needTurnAround) {
                if (this.yeziChange) {
                    this.bigYezi.localRotation = Quaternion.Euler(new Vector3(45f, 0f, bigYezi.localRotation.eulerAngles.z + 60f * Time.deltaTime));
                } else {
                    this.bigYezi.localRotation = Quaternion.Euler(new Vector3(45f, 0f, bigYezi.localRotation.eulerAngles.z - 60f * Time.deltaTime));
                }
                if (yeziBetween <= 0f) {
                    yeziChange = !yeziChange;
                    yeziBetween = 0.2f;
                }
            }
            // EndCaiji clears startCaiji, so it runs once per gather.
            if (caijiTime <= 0f) {
                EndCaiji();
            }
        }
    }

    /// <summary>
    /// The checks run in a fixed order: pack space, then tool, then bamboo box, then stamina. The
    /// first three run even when the object is not gatherable, so their messages can appear then as
    /// well.
    /// </summary>
    public override void StartCaiji() {
        if (HandWupingManager.instance.CheckPagIsFull(caijiNum)) {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }
        // Because this is an else-if chain, only the first tool flag that is set is enforced.
        if (this.needStoneKnife) {
            if (!ToolDefaultManager.instance.knife.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedStoneKnife);
                return;
            }
        } else if (this.needStoneAx) {
            if (!ToolDefaultManager.instance.ax.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedStoneAx);
                return;
            }
        } else if (this.needWadiqi) {
            if (!ToolDefaultManager.instance.wadiqi.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedWadiqi);
                return;
            }
        } else if (this.needHighTool) {
            if (!ToolDefaultManager.instance.highTool.gameObject.activeSelf) {
                LookImageManager.instance.ShowLookImage(ImageMsg.NeedHighTool);
                return;
            }
        }
        // Dirty water needs at least one bamboo box in hand before gathering can start.
        if (Wuping.DirtyWater.Equals(this.wupingName) && (HandWupingManager.instance.GetHandThingNum(Wuping.BambooBox) < 1)) {
            LookImageManager.instance.ShowLookImage(ImageMsg.NeedBanbooBox);
            return;
        }
        // Each stamina threshold sits above the cost that is then charged: knife 40/30, axe 70/60,
        // wadiqi 50/40, high tool 40/30. With no tool flag set, no stamina is checked or charged.
        if (this.isCanCaiji) {
            if (needStoneKnife) {
                if (HealthManager.instance.myTiliNum < 40.0f) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                    return;
                }
                ToolDefaultManager.instance.knife.CutStone(8);
                HealthManager.instance.CostTineng(2, 30f, false);
            } else if (this.needStoneAx) {
                if (HealthManager.instance.myTiliNum < 70.0f) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                    return;
                }
                ToolDefaultManager.instance.ax.CutStone(8);
                HealthManager.instance.CostTineng(2, 60f, false);
            } else if (this.needWadiqi) {
                if (HealthManager.instance.myTiliNum < 50.0f) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                    return;
                }
                ToolDefaultManager.instance.wadiqi.CutStone(8);
                HealthManager.instance.CostTineng(2, 40f, false);
            } else if (this.needHighTool) {
                if (HealthManager.instance.myTiliNum < 40.0f) {
                    LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
                    return;
                }
                ToolDefaultManager.instance.highTool.CutStone(8);
                HealthManager.instance.CostTineng(2, 30f, false);
            }
            // Setting startCaiji hands control to BaseUpdate. Clearing isCanCaiji stops a second
            // start and makes the trigger handlers ignore the player.
            this.startCaiji = true;
            this.isCanCaiji = false;
            this.caijiBtn.SetActive(false);
            this.lookBtn.SetActive(false);
            PeoplePlayer.instance.ToCaiji();
            // The index passed to ShowDefaultTool follows the same flag order: knife 1, axe 2,
            // wadiqi 3, high tool 4.
            if (this.needStoneKnife) {
                PeoplePlayer.instance.ShowDefaultTool(1);
                PeoplePlayer.instance.peopleSound.PlayCaijiKnifeAudio();
            } else if (this.needStoneAx) {
                PeoplePlayer.instance.ShowDefaultTool(2);
                PeoplePlayer.instance.peopleSound.PlayCaijiAxAudio();
            } else if (this.needWadiqi) {
                PeoplePlayer.instance.ShowDefaultTool(3);
                PeoplePlayer.instance.peopleSound.PlayCaijiWadiAudio();
            } else if (this.needHighTool) {
                PeoplePlayer.instance.ShowDefaultTool(4);
                PeoplePlayer.instance.peopleSound.PlayCaijiAudio();
            } else {
                PeoplePlayer.instance.peopleSound.PlayCaijiAudio();
            }
        }
    }

    private void EndCaiji() {
        PeoplePlayer.instance.ToIdle();
        PeoplePlayer.instance.HideDefaultTool();
        this.startCaiji = false;
        if (this.isBeforeAfter) {
            this.beforeAfterSpriteRender.sprite = this.afterSprite;
        } else {
            if (this.bigYezi != null) {
                // isCanCaiji is false at this point, so the leaf is hidden while the object itself
                // stays active.
                this.bigYezi.gameObject.SetActive(this.isCanCaiji);
            } else {
                this.gameObject.SetActive(false);
            }
        }
        // Records status 1 for this tag. BeShow treats any nonzero status as already gathered.
        PlaceManager.instance.AddChangeObj(this.nameTag, (1), this.wpType);
        TaskManager.instance.CheckGetSomeThing(this.wupingName, caijiNum);
        MapManager.instance.RemoveShowIcon(this.nameTag);
        if (Wuping.DirtyWater.Equals(this.wupingName)) {
            // Only as many boxes are filled as are held.
            int boxNum = Math.Min(this.caijiNum, HandWupingManager.instance.GetHandThingNum(Wuping.BambooBox));
            // For example, with caijiNum 3 and 2 boxes held, boxNum is 2: two empty boxes are
            // removed and two filled boxes are added. With no boxes held, nothing is removed and
            // the count added is 0.
            if (HandWupingManager.instance.GetHandThingNum(Wuping.BambooBox) > 0) {
                HandWupingManager.instance.RemoveHandThing(Wuping.BambooBox, boxNum);
            }
            HandWupingManager.instance.AddHandThing(Wuping.BambooBoxWithDirtyWater, boxNum);
            LookDetailNewManager.instance.GetOneWuping(Wuping.BambooBoxWithDirtyWater, boxNum);
        } else {
            HandWupingManager.instance.AddHandThing(this.wupingName, this.caijiNum);
            LookDetailNewManager.instance.GetOneWuping(this.wupingName, this.caijiNum);
        }
        // In level 0, the training marker keyed by this transform's hash is removed. In level 3,
        // the first sea star shows a message and ends the hidden task with a point, and each later
        // sea star raises the stored count by one.
        if (GameData.gameLevel == 0) {
            TrainManager.instance.RemoveTranPoint(base.transform.GetHashCode());
        } else if (GameData.gameLevel == 3) {
            if (Wuping.SeaStar.Equals(this.wupingName)) {
                if (HideTaskManager.instance.GetTaskEnd(HideTask.FindSeaStar) == 0) {
                    LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBeautifulSeaStar));
                    HideTaskManager.instance.SetTaskToEndWithPoint(HideTask.FindSeaStar, 1);
                } else {
                    HideTaskManager.instance.SetTaskToEnd(HideTask.FindSeaStar, (HideTaskManager.instance.GetTaskEnd(HideTask.FindSeaStar) + 1));
                }
            }
        }
    }

    /// <summary>
    /// In level 0, buttons appear only for the item that matches the current training step: 1 big
    /// leaf, 2 tengtiao, 10 hard little wood, 11 fire grass, 12 shuzhi, 13 firewood. Every other
    /// step shows none.
    /// </summary>
    private void OnTriggerEnter(Collider collider) {
        if (!this.isCanCaiji) {
            return;
        }
        if (GameData.gameLevel == 0) {
            if (TrainManager.instance.trainStart == 1) {
                if (!Wuping.BigLeaf.Equals(this.wupingName)) {
                    return;
                }
            } else if (TrainManager.instance.trainStart == 2) {
                if (!Wuping.Tengtiao.Equals(this.wupingName)) {
                    return;
                }
            } else if (TrainManager.instance.trainStart == 10) {
                if (!Wuping.HardLittleWood.Equals(this.wupingName)) {
                    return;
                }
            } else if (TrainManager.instance.trainStart == 11) {
                if (!Wuping.FireGrass.Equals(this.wupingName)) {
                    return;
                }
            } else if (TrainManager.instance.trainStart == 12) {
                if (!Wuping.Shuzhi.Equals(this.wupingName)) {
                    return;
                }
            } else if (TrainManager.instance.trainStart == 13) {
                if (!Wuping.FireWood.Equals(this.wupingName)) {
                    return;
                }
            } else {
                return;
            }
        }
        if (Tags.Player.Equals(collider.tag)) {
            this.buttons.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider collider) {
        if (!this.isCanCaiji) {
            return;
        }
        if (Tags.Player.Equals(collider.tag)) {
            this.buttons.SetActive(false);
        }
    }

    /// <summary>
    /// A negative scale mirrors the object on x. For example, -1.2 gives (-1.2, 1.2, 1.2), and the
    /// buttons get x scale -1 so the mirror cancels out for them. A zero scale falls back to 1 and
    /// leaves the button scale unchanged.
    /// </summary>
    public override void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild) {
        this.nameTag = tag;
        this.transform.position = pos;
        if (scal > 0f) {
            this.transform.localScale = new Vector3(scal, scal, scal);
            if (this.buttons != null) {
                this.buttons.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        } else if (scal < 0f) {
            this.transform.localScale = new Vector3(scal, -scal, -scal);
            if (this.buttons != null) {
                this.buttons.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        } else {
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (status == 0) {
            if (this.isBeforeAfter) {
                this.beforeAfterSpriteRender.sprite = this.beforeSprite;
            } else {
                if (this.bigYezi != null) {
                    this.bigYezi.gameObject.SetActive(true);
                }
            }
            // Random.Range(0, 10) > 7 passes only for 8 or 9, so an available sea star appears 20%
            // of the time. When it does not appear, it is deactivated and marked not gatherable.
            if (Wuping.SeaStar.Equals(this.wupingName)) {
                if (UnityEngine.Random.Range(0, 10) > 7) {
                    this.gameObject.SetActive(true);
                    Init(true);
                } else {
                    this.gameObject.SetActive(false);
                    Init(false);
                }
            } else {
                this.gameObject.SetActive(true);
                Init(true);
            }
        } else {
            // For a gathered object, a before/after object shows its after sprite, a leaf object
            // stays visible with the leaf hidden, and any other object is deactivated.
            if (this.isBeforeAfter) {
                this.beforeAfterSpriteRender.sprite = this.afterSprite;
                this.gameObject.SetActive(true);
            } else {
                if (this.bigYezi != null) {
                    this.bigYezi.gameObject.SetActive(false);
                    this.gameObject.SetActive(true);
                } else {
                    this.gameObject.SetActive(false);
                }
            }
            Init(false);
        }
        // Buttons always start hidden, whatever the status.
        if (this.buttons != null) {
            this.buttons.SetActive(false);
        }
        this.isShow = true;
    }
}
