/// <summary>
/// Three language choices, implicitly numbered 0 to 2 in declared order.
/// </summary>
public enum Language
{
    Chinese,
    English,
    ChineseFt,
}
