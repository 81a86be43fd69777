/// <summary>
/// What a cat's level-up requirement counts: materials found or foods made/sold.
/// </summary>
public enum ItemType
{
	MAT,
	FOOD,
}
