/// <summary>
/// Two sorting layers with explicit values: Ground 0, Default 1.
/// </summary>
public enum SortingLayers
{
    Ground = 0,
    Default = 1,
}
