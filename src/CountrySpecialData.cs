/*
 * Reads id, name and the fever_customer_id string list from a parsed dictionary; LoadFromDict is
 * virtual so CountryData can add coordinates after calling it.
 */
using System.Collections.Generic;

public class CountrySpecialData : ISData
{
		
		public string Id { get; protected set; }

		public string Name { get; protected set; }

		public List<string> FeverCustomerId { get; protected set; }

		public virtual void LoadFromDict (Dictionary<string, object> dict)
		{
				Id = dict ["id"].ToString ();
				Name = dict ["name"].ToString ();
				FeverCustomerId = (dict ["fever_customer_id"]).ToListString ();
		}
}
