/*
 * Fills one achievement record from a parsed dictionary; every key is required, because indexing a
 * missing key throws.
 */
using System.Collections.Generic;

public class AchievementData : ISData
{

		public string Id { get; protected set; }

		public string Tag { get; protected set; }

		public string Description { get; protected set; }

		public string Self { get; protected set; }

		public List<int> RequireQuantity { get; protected set; }

		public List<int> Gem { get; protected set; }

		public void LoadFromDict (Dictionary<string, object> dict)
		{
				Id = dict ["id"].ToString ();
				Tag = dict ["tag"].ToString ();
				Description = dict ["description"].ToString ();
				Self = dict ["self"].ToString ();
				// The dictionary keys differ from the property names: require feeds
				// RequireQuantity and gem_get feeds Gem, both converted to integer lists.
				RequireQuantity = (dict ["require"]).ToListInt ();

				Gem = (dict ["gem_get"]).ToListInt ();
		}
}
