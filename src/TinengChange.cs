/// <summary>
/// Four change kinds, implicitly numbered 0 to 3 in declared order.
/// </summary>
public enum TinengChange
{
    ShiwuChange,
    WaterChange,
    TiliChange,
    HealthChange
}
