/*
 * Feeds the full food list to the generic note paging controller.
 */
using System.Collections.Generic;

public class NoteFoodController : NoteSubController<FoodData>
{
	protected override List<FoodData> Data()
	{
		return Food.Data;
	}
}
