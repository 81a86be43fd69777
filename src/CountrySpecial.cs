/*
 * Holds the special-country master list, loaded once in the static constructor, and returns the
 * first entry with a given id or null.
 */
using System.Linq;

public class CountrySpecial
{
		public static SSListData<CountrySpecialData> Data { get; protected set;}

		public static string FILE_NAME;

		static CountrySpecial ()
		{

				FILE_NAME = "Master/country_special.json";

				if (Data == null) {
						Data = new SSListData<CountrySpecialData> (FILE_NAME);
				}
		}

		public static CountrySpecialData GetDataById (string id)
		{
				return Data.FirstOrDefault (x => x.Id == id);
		}

}
