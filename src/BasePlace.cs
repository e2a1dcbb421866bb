/*
 * Abstract base component that each map or place subclasses to supply its own data: values such as
 * rain thresholds, sound, player position and camera colour, plus lookup tables that map items,
 * buildings and task types to string arrays. The base holds no logic, so every getter's content
 * and the meaning of its strings come from the subclass.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BasePlace : MonoBehaviour 
{
    protected string[] newObjDatas;

    public abstract float[] GetHeathCutValue();

    /// <summary>
    /// If this array is passed to WeatherManager.SetRainProperty, entries 0 to 2 are read as
    /// descending rain thresholds.
    /// </summary>
    public abstract float[] GetRainPropity();

    public abstract string GetSceneSound();

    public abstract Vector3 GetPeoplePos();

    public abstract Color GetCameraColor();

    public abstract List<int> ListObjCanBuild();

    public abstract string[] ListNewObjDatas();

    public abstract Dictionary<float, Vector3[]> ListBirdPoints();

    public abstract Dictionary<Wuping, string[]> ListTaskCanGet();

    public abstract Dictionary<Wuping, string[]> ListTaskCanCook();

    public abstract Dictionary<Wuping, string[]> ListTaskCanEat();

    public abstract Dictionary<BuildThing, string[]> ListTaskCanBuild();

    public abstract Dictionary<Wuping, string[]> ListTaskCanToolStoneCatch();

    public abstract Dictionary<Wuping, string[]> ListTaskCanToolZhuchaCatch();

    public abstract Dictionary<Wuping, string[]> ListTaskCanToolGongCatch();

    public abstract Dictionary<Wuping, string[]> ListTaskCanToolTrapCatch();

    public abstract Dictionary<Wuping, string[]> ListTaskCanFight();

    public abstract Dictionary<TaskType, string[]> ListOtherTasks();

    public abstract List<Wuping> ListCouldFindWupings();

    public abstract Dictionary<BuildThing, string[]> ListTrapZone();

    public abstract Dictionary<BuildThing, Wuping[]> ListTrap2Wuping();

    /// <summary>
    /// Gives a catch probability per item, beside the trap-to-items table above.
    /// </summary>
    public abstract Dictionary<Wuping, float> ListTrapWupingCatchProbability();

    public abstract List<Wuping> ListBaoxiangWupings();
}
