/// <summary>
/// Four map icon kinds with explicit values 0 to 3.
/// </summary>
public enum MapThing
{
    Home = 0,
    Lubiao = 1,
    Water = 2,
    Sea = 3,
}
