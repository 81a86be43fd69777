/*
 * Base record whose id, name and description are read from a parsed dictionary; LoadFromDict is
 * virtual, so a subclass can override it and call the base to keep these fields.
 */
using System.Collections.Generic;

public class BasicData : ISData
{

		public string Id { get; protected set;}

		public string Name { get; protected set; }

		public string Description { get; protected set; }

		public virtual void LoadFromDict (Dictionary<string, object> dict)
		{
				Id = dict ["id"].ToString ();
				Name = dict ["name"].ToString ();
				Description = dict ["description"].ToString ();
		}
}
