/// <summary>
/// Codes of PeoplePlayer.willDoneAction that other scripts test by name: 4 walks to the fire's sit
/// point to cook, 5 is cooking there.
/// </summary>
public class PeopleAction
{
	public const int FenjieStart = 4;   //走向火堆准备做饭
	public const int FenjieIng = 5;     //正在火堆旁做饭
}
