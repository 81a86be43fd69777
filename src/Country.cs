/*
 * Holds the country master list, loaded once from its JSON file by the static constructor, and
 * finds a country by id, returning null when none matches.
 */
using System.Linq;

public class Country
{
		public static SSListData<CountryData> Data { get; protected set;}

		public static string FILE_NAME;

		static Country ()
		{

				FILE_NAME = "Master/country.json";

				if (Data == null) {
						Data = new SSListData<CountryData> (FILE_NAME);
				}
		}

		public static CountryData GetDataById (string id)
		{
				return Data.FirstOrDefault (x => x.Id == id);
		}

}
