/// <summary>
/// Five ad kinds, implicitly numbered 0 to 4 in declared order.
/// </summary>
public enum LookAdType
{
    NewTask,
    ChangeTask,
    LookWupingWhere,
    NightToDay,
    BuyDituMap,
}
