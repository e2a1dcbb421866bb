/**
 * 某一天吃下的食物
 */
public class PlaceFood
{
	/// <summary>
	/// Each field adds up one kind of food eaten that day.
	/// </summary>
	public float meatFoodValue;

	public float fruitFoodValue;

	public float co3FoodValue;
}
