/*
 * Holds shared constants and static helpers that turn data ids into sprite, texture and
 * share-image names, convert distances, and fetch localized text. Most id helpers parse the id as
 * an integer and zero-pad it to two digits, while the rest append the id exactly as given. The
 * localized properties read their text on first use and keep it in static fields.
 */
using System;
using garbevia.LanvaRex.Utilities;

public class Global
{
	// AppStoreのID
	public const string ITUNES_APP_ID = "YOUR_ITUNES_APP_ID";
		
	public const float MIN_FLOAT = 0.001f;
	
	// NendID
	public const int NEND_SPOT_ID = 0;
	public const string NEND_API_KEY = "YOUR_NEND_API_KEY";

	// アドクロスID
	public const string GAME_FEAT_ID = "YOUR_GAME_FEAT_ID";
	public const string ADCROPS_ID = "YOUR_ADCROPS_ID";
	public const string ADCROPS_KEY = "YOUR_ADCROPS_KEY";
	
	//アドフリくん
	public const string ADFURIKUN_APPID = "YOUR_ADFURIKUN_APPID";
	
	//ツイート時の画像ファイル名
	public const string SHARE_IMAGE_PATH = "Icon-iPhone-60@2x.png";


	public const string TEMP_MAP_IMAGE = "temp_map.png";
	public const float MAP_DELTA_X = 0.0016f;
	public const float MAP_DELTA_X_FRANCE = 0.013f;
	public const string MAP_ID_FRANCE = "3";

	// minimum speed remain to run.
	public const float MIN_SPEED_REMAIN = 0.1f;

	// News URL
	public const string URL_NEWS = "http://lanvarex.to/kochineko-info-android";
	public const string URL_TERM = "http://lanvarex.to/kochineko_terms_android";

	// flag to check data.
	public const bool FLAG_DATA_CHECK = true;
	
	// last time
	public const string KEY_LAST_TIME = "last_time";
	
	// 原材料アイコン名リスト取得（3X用）
	public static string MatSpriteNameById(string id)
	{
		// The id is parsed and padded to at least two digits, so "7" gives "img-material-07" and
		// "123" stays "123"; a null or non-numeric id throws instead of returning a name.
		return "img-material-" + int.Parse(id).ToString("D2");
	}
	
	// 料理アイコン名リスト取得（3X用）
	public static string FoodSpriteNameById(string id)
	{
		return "img-food-" + int.Parse(id).ToString("D2");
	}
	
	// 調理器具アイコン名リスト取得（3X用）
	public static string ProcSpriteNameById(string id)
	{
		return "img-proc-" + int.Parse(id).ToString("D2");
	}
	
	// 石アイコン名リスト取得（3X用）
	public static string GemSpriteNameById(string id)
	{
		// The id is appended unparsed and unpadded, so "7" gives "img-jem-7", unlike the padded
		// helpers.
		return "img-jem-" + id;
	}
	
	// 車アイコン名リスト取得（3X用）
	public static string CarSpriteNameById(string id)
	{
		return "car" + id;
	}

	/**
	 * AppアイコンのidからAppアイコン名を取得する
	 * @param	id	Appアイコンデータのid
	 */
	public static string AppSpriteNameById(string id)
	{
		return "icon-app-" + id;
	}

	/// <summary>
	/// CustomerアイコンのidからCustomerアイコン名を取得する
	/// </summary>
	/// <returns>Customerアイコン名</returns>
	/// <param name="id">Customerアイコンデータのid</param>
	public static string CustomerSpriteNameById(string id)
	{
		return "img-customer-" + int.Parse(id).ToString("D2");
	}
	
	public static string AnimeCarSpriteNameById(string id)
	{
		return "img-anime-car-" + id;
	}
	
	// ストーリーテクスチャ
	public static string StoryTextureNameById(string id)
	{
		return "img-story-" + int.Parse(id).ToString("D2");
	}

	public static string NekoStatusSpriteNameByType(NekoType type)
	{
		return NekoSpriteNameByType(type, "status");
	}

	public static string NekoLevelUpSpriteNameByType(NekoType type)
	{
		return NekoSpriteNameByType(type, "levelup");
	}

	private static string NekoSpriteNameByType(NekoType type, string popup)
	{
		// NekoType.MIRO maps to the "shiro" suffix, so sprite names do not always match the enum
		// member names.
		switch (type) {
		case NekoType.KURO:
			return "img-" + popup + "-kuro";
		case NekoType.MIRO:
			return "img-" + popup + "-shiro";
		case NekoType.MIKE:
			return "img-" + popup + "-mike";
		default:
			// Any other NekoType yields null rather than a name, so callers must handle a missing
			// sprite.
			return null;
		}
	}

	public static string NekoTweetSpriteName(string nekoName)
	{
		// A null nekoName throws NullReferenceException.
		return "img-tweet-" + nekoName.ToLower();
	}

	// km変更の便利関数
	public static float ToKm(double distance)
	{
		// The distance is multiplied by 100 and narrowed to float, so 0.25 becomes 25.
		return (float)(distance * 100);
	}
	
	// SHOP(車購入)にて必要な車画像を取得(3X用)
	public static string StoreCarSpriteNameById(string id)
	{
		return "img-car-" + id;
	}
	public static string StoreBagSpriteNameById(string id)
	{
		return "img-bag-" + id;
	}
	public static string StoreTelescopeSpriteNameById(string id)
	{
		return "img-telescope-" + id;
	}
	public static string StoreProcSpriteNameById(string id)
	{
		return "img-proc-" + int.Parse(id).ToString("D2");
	}
	
	// MAP(地図)にて必要な車画像を取得(3X用)
	public static string MapCarSpriteNameById(string id)
	{
		return "img-map-car-" + id;
	}

	public static string ShareImageByCountryId(string id)
	{
		// Same two-digit padding as the icon helpers, but ".png" is appended: "3" gives
		// "img-fever-tweet-03.png".
		return "img-fever-tweet-" + int.Parse(id).ToString("D2") + ".png";
	}
	
	public static string ShareImageBySpecialCountry()
	{
		// Fixed name matching ShareImageByCountryId with id "12".
		return "img-fever-tweet-12.png";
	}
	
	public static string L(string key, params object[] args)
	{
		string text = Localization.instance.Get(key);
		// The localized text is used as the format string, so a placeholder index beyond the
		// supplied args throws FormatException.
		text = string.Format(text, args);
		return text;
	}
	
	public static string L(DataError e)
	{
		// The enum member's name is the localization key.
		return Localization.instance.Get(e.ToString());
	}
	
	static DateTime m_MaxDateTime;
	public static DateTime MaxDateTime 
	{
		get{
			// default(DateTime) marks "not yet built", so the value is created once on the first
			// read.
			if (m_MaxDateTime == default(DateTime))
			{
				m_MaxDateTime = new DateTime(9999, 12, 31, 23, 59, 59);
			}
			return m_MaxDateTime;
		}
	}
		
	static String m_AfterText;
	public static String AfterText
	{
		get
		{
			// Null or empty text is not treated as cached, so the lookup repeats on every read
			// until a non-empty value comes back.
			if (string.IsNullOrEmpty(m_AfterText))
			{
				m_AfterText = Localization.instance.Get("after");
			}
			return m_AfterText;
		}
	}
	
	static String m_SecondChar;
	public static String SecondChar 
	{
		get
		{
			if (string.IsNullOrEmpty(m_SecondChar))
			{
				m_SecondChar = Localization.instance.Get("s");
			}
			return m_SecondChar;
		}
	}
}
