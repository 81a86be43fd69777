/*
 * Country record that adds map coordinates; the base load runs first, so id, name and the fever
 * list are set before x and y.
 */
using System.Collections.Generic;

public class CountryData : CountrySpecialData
{

		public float X { get; protected set; }

		public float Y { get; protected set; }

		public override void LoadFromDict (Dictionary<string, object> dict)
		{
				base.LoadFromDict (dict);
				X = (dict ["x"]).ToFloat ();
				Y = (dict ["y"]).ToFloat ();
		}
}
