/// <summary>
/// Six player-data categories, implicitly numbered 0 to 5 in declared order.
/// </summary>
public enum PrefsPlayerInfo
{
    PlayerHandThings,
    PlayerTool,
    PlayerHealthInfo,
    PlayerWeather,
    PlayerInfo,
    PlayerCamera,
}
