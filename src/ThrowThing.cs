/// <summary>
/// Three throwable kinds, implicitly numbered 0 to 2 in declared order.
/// </summary>
public enum ThrowThing
{
    ThrowStone,
    ThrowZuzi,
    ThrowArrow,
}
