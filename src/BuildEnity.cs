/*
 * Plain data record for one buildable item: the thing built, its material and money costs,
 * required tools, fire, package count and yield.
 */
using System.Collections.Generic;

public class BuildEnity
{
    public BuildThing buildThing;
    // 所需材料
    public Dictionary<Wuping, int> needCailiao;
    // 所需钱
    public Dictionary<int, float> needCost;
    // 是否需要石刀
    public bool needStoneKnife;
    // 是否需要石斧
    public bool needStoneAx;
    // 是否需要火
    public bool needFire;
    // 是否需要包
    public int needPackageNum;
    // 得到几个
    public int buildResultNum = 1;
}
