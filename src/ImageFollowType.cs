/// <summary>
/// Nine follow-image kinds, implicitly numbered 0 to 8 in declared order.
/// </summary>
public enum ImageFollowType
{
    StoneKnife,
    StoneAx,
    Huoba,
    HardStone,
    Zhucha,
    Gong,
    Arrow,
    Wadiqi,
    HighTool,
}
