using System.Linq;

/// <summary>
/// One recipe per processor: the recipe id is the processor id.
/// </summary>
public class Recipe
{
	public static SSListData<RecipeData> Data { get; protected set; }

	public static string FILE_NAME;

	static Recipe ()
	{
		FILE_NAME = "Master/recipe.json";

		if (Data == null) {
			Data = new SSListData<RecipeData> (FILE_NAME);
		}
	}

	public static RecipeData GetById (string id)
	{
		return Data.FirstOrDefault (x => x.Id == id);
	}
}
