/*
 * Spawns the animal tied to this home through BaseAI. BeShow reads the saved status, the animal
 * kind, the weather level, day or night, the day count and random rolls, then either activates the
 * AI at the home position or hides it. Each roll Random.Range(0, 10) > n passes with chance (9 -
 * n) / 10; for example, > 6 passes 30% of the time. The object itself is always activated, even
 * when the AI is hidden. BeHidden leaves the object shown while the AI is following the player.
 */
using System;
using UnityEngine;

public class BaseHomeWupi : BaseWupi {
    public BaseAI baseAI;
    public Transform home;
    public Animals animal;
    public BaseHome baseHome;

    /// <summary>
    /// In level 0, a frog gets the fixed tag "frogHome" and activates immediately, without going
    /// through BeShow.
    /// </summary>
    private void Start() {
        if (GameData.gameLevel == 0) {
            if (Animals.Frog.Equals(this.animal)) {
                this.nameTag = "frogHome";
                this.baseAI.SetHomeTag(this.nameTag, 250f);
                this.baseAI.BeActive(this.home.position);
            }
        }
    }

    public override void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild) {
        if (this.baseHome != null) {
            this.baseHome.frogGone = false;
        }
        this.nameTag = tag;
        this.baseAI.SetHomeTag(tag, this.wpType);
        this.transform.position = pos;
        // Any nonzero status hides the AI at the end of this method.
        if (status == 0) {
            if (Animals.Bird.Equals(this.animal)) {
                // A bird with a home transform always appears at that home.
                if (this.home != null) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    //鸟有自己的规则。
                    if (UnityEngine.Random.Range(0, 10) > 5) {
                        if (DayManager.instance.currentType > 0) {
                            this.baseAI.BeHidden();
                        } else {
                            //不管什么时候都能出来，但是取决于天气晴雨。天气越好，出来的概率越高。
                            if (PlaceConstants.birdBirth.Contains(this.wpType) && PlaceManager.instance.birdPoints.ContainsKey(scal)) {
                                // The roll must beat twice the weather level. Level 1 needs more
                                // than 2, which passes 70% of the time; level 3 needs more than 6,
                                // which passes 30%.
                                if (UnityEngine.Random.Range(0, 10) > (WeatherManager.instance).level * 2f) {
                                    if (!DayManager.instance.IfNight()) {
                                        // After the weather roll, a bird comes out 60% of the time
                                        // by day and 20% by night.
                                        if (UnityEngine.Random.Range(0, 10) > 3) {
                                            this.baseAI.BeActiveFlyPoint(PlaceManager.instance.birdPoints[scal]);
                                        } else {
                                            this.baseAI.BeHidden();
                                        }
                                    } else {
                                        if (UnityEngine.Random.Range(0, 10) > 7) {
                                            this.baseAI.BeActiveFlyPoint(PlaceManager.instance.birdPoints[scal]);
                                        } else {
                                            this.baseAI.BeHidden();
                                        }
                                    }
                                } else {
                                    this.baseAI.BeHidden();
                                }
                            } else {
                                this.baseAI.BeHidden();
                            }
                        }
                    } else {
                        this.baseAI.BeHidden();
                    }
                }
            } else if (Animals.Fish.Equals(this.animal) || Animals.Xiaolongxia.Equals(this.animal)) {
                // Fish and small lobster appear 30% of the time.
                if (UnityEngine.Random.Range(0, 10) > 6) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Tuzi.Equals(this.animal)) {
                //兔子下雨天不出来
                if (WeatherManager.instance.level > 2f) {
                    this.baseAI.BeHidden();
                } else if (UnityEngine.Random.Range(0, 10) > 7 && !DayManager.instance.IfNight()) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Frog.Equals(this.animal)) {
                // A frog always appears when the weather level is above 2, and otherwise 40% of
                // the time.
                if (WeatherManager.instance.level > 2f) {
                    this.baseAI.BeActive(this.home.position);
                } else if (UnityEngine.Random.Range(0, 10) > 5) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Wolf.Equals(this.animal)) {
                // A wolf stays hidden on first build, when the level is above 2, or before day 4.
                if (isFirstBuild || WeatherManager.instance.level > 2f || HealthManager.instance.dayNum < 4) {
                    this.baseAI.BeHidden();
                } else {
                    if (DayManager.instance.IfNight()) {
                        //晚上出来的大部分都是野兽
                        if (UnityEngine.Random.Range(0, 10) > 2) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    } else {
                        if (UnityEngine.Random.Range(0, 10) > 8) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    }
                }
            } else if (Animals.Sijiaoshe.Equals(this.animal)) {
                // Passes 40% of the time.
                if (UnityEngine.Random.Range(0, 10) > 5) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Liegou.Equals(this.animal)) {
                // Liegou waits until day 3 and appears 10% of the time at night, 40% by day.
                if (isFirstBuild || WeatherManager.instance.level > 2f || HealthManager.instance.dayNum < 3) {
                    this.baseAI.BeHidden();
                } else {
                    if (DayManager.instance.IfNight()) {
                        if (UnityEngine.Random.Range(0, 10) > 8) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    } else {
                        if (UnityEngine.Random.Range(0, 10) > 5) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    }
                }
            } else if (Animals.Pangxie.Equals(this.animal)) {
                // Passes 30% of the time.
                if (UnityEngine.Random.Range(0, 10) > 6) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Yezixie.Equals(this.animal)) {
                // Yezixie hides when the weather level is above 2, and otherwise appears 30% of
                // the time.
                if (WeatherManager.instance.level > 2f) {
                    this.baseAI.BeHidden();
                } else {
                    if (UnityEngine.Random.Range(0, 10) > 6) {
                        this.baseAI.BeActive(this.home.position);
                    } else {
                        this.baseAI.BeHidden();
                    }
                }
            } else if (Animals.Dalongxia.Equals(this.animal)) {
                // Passes 10% of the time.
                if (UnityEngine.Random.Range(0, 10) > 8) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else if (Animals.Daeyu.Equals(this.animal)) {
                // Daeyu waits until day 3 and appears 10% of the time at night, 20% by day.
                if (isFirstBuild || HealthManager.instance.dayNum < 3) {
                    this.baseAI.BeHidden();
                } else {
                    if (DayManager.instance.IfNight()) {
                        if (UnityEngine.Random.Range(0, 10) > 8) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    } else {
                        if (UnityEngine.Random.Range(0, 10) > 7) {
                            this.baseAI.BeActive(this.home.position);
                        } else {
                            this.baseAI.BeHidden();
                        }
                    }
                }
            } else if (Animals.Yeya.Equals(this.animal)) {
                // Yeya hides when the level is above 2, and otherwise appears only by day, 10% of
                // the time.
                if (WeatherManager.instance.level > 2f) {
                    this.baseAI.BeHidden();
                } else if (UnityEngine.Random.Range(0, 10) > 8 && !DayManager.instance.IfNight()) {
                    this.baseAI.BeActive(this.home.position);
                } else {
                    this.baseAI.BeHidden();
                }
            } else {
                this.baseAI.BeHidden();
            }
        } else {
            this.baseAI.BeHidden();
        }
        // The object is activated even when the AI was hidden.
        this.gameObject.SetActive(true);
        this.isShow = true;
    }

    /// <summary>
    /// While the AI follows the player, the call is ignored, so the animal stays shown.
    /// </summary>
    public override void BeHidden() {
        if (this.baseAI.followPeople) {
            return;
        }
        this.isShow = false;
        if (this.baseHome != null) {
            this.baseHome.frogGone = false;
        }
        this.gameObject.SetActive(false);
    }
}
