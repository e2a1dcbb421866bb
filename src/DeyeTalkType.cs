/// <summary>
/// Values are implicit and follow declaration order. Inserting a member shifts every later value by
/// one.
/// </summary>
public enum DeyeTalkType
{
    #region 公共对话
    /// <summary>
    ///  靠近火堆对话
    /// </summary>
    FireCook,
    /// <summary>
    /// 体能为危险警告色
    /// </summary>
    TinengDanger,
    /// <summary>
    /// 饥饿度为0的对话
    /// </summary>
    InHungry,
    /// <summary>
    /// 口渴度为0的对话
    /// </summary>
    InThirsty,
    /// <summary>
    /// 在生命值为危险值的对话
    /// </summary>
    InLowHealthy,
    /// <summary>
    /// 在体能值为危险值的对话
    /// </summary>
    InLowPower,

    /// <summary>
    ///  出门碰到下雨天的对话
    /// </summary>
    OutWhenRain,

    /// <summary>
    ///  夜晚对话
    /// </summary>
    OutWhenNight,

    /// <summary>
    /// 与危险生物遭遇对话
    /// </summary>
    RunWithDangerAnimal,

    /// <summary>
    /// 陷阱抓捕对话
    /// </summary>
    TrapCatchAnimal,

    /// <summary>
    /// 工具抓捕对话
    /// </summary>
    ToolCatchAnimal,

    /// <summary>
    /// 陷阱损坏对话
    /// </summary>
    TrapBroken,
    #endregion
}
