/// <summary>
/// Five tip durations with explicit values 0 to 4.
/// </summary>
public enum PointTipTime
{
    BitTime = 0,
    LittleTime = 1,
    NormalTime = 2,
    LongTime = 3,
    AlwaysTime = 4,
}
