/*
 * Holds one task's settings as public fields with no methods: weather, task type, target item or
 * building, progress counts, difficulty, rewards, level and end time.
 */
using UnityEngine;

public class TaskParam
{
    public int weather;
    public TaskType taskType;
    public Wuping wp;
    public BuildThing bt;
    public int currentNum;//当前完成的数量
    public int totalNum = 1;//总共多少

    public int diff = 1;//任务难度
    public int addGoldRadish;//赠送萝卜
    public int addShiwu;
    public int addWater;
    public int addTili;
    public int addHealth;
    public int level;
    public long finishTime;//任务结束时间

}
