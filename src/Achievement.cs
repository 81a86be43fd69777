/*
 * Loads the achievement master list once in the static constructor and looks up an entry by its
 * tag.
 */
using System.Linq;

public class Achievement
{

		public static SSListData<AchievementData> Data { get; protected set;}

		public static string FILE_NAME;

		static Achievement ()
		{

				FILE_NAME = "Master/achievement.json";

				if (Data == null) {
						Data = new SSListData<AchievementData> (FILE_NAME);
				}
		}

		public static AchievementData GetDataByTag (string tag)
		{
				// FirstOrDefault gives the first entry whose Tag matches exactly, or null when
				// none does.
				return Data.FirstOrDefault (x => x.Tag == tag);
		}
}
