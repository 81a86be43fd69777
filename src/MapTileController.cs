using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class MapTileController : MonoBehaviour
{
	[SerializeField]
	private UITexture texture;
	
	/// <summary>
	/// Gets the access key.
	/// </summary>
	/// <returns>The access key.</returns>
	public IEnumerator GetAccessKey(string appId, string date)
	{
		// An empty appId ends without yielding, so the caller sees no key.
		if(string.IsNullOrEmpty(appId))
		{
			yield break;
		}
		
		WWW www = new WWW("https://api-auth-pre.lanvarex.com/v1/auth?appid=" + appId + "&date=" + date);
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log("GetAccessKey : " + www.error);
			yield break;
		}
		
		var jsonList = Json.Deserialize(www.text) as Dictionary<string, object>;
		
		if(jsonList == null)
		{
			Debug.Log("GetAccessKey : Json Deseialize Error");
			yield break;
		}
		
		// A response without "status" throws KeyNotFoundException, and a non-string value throws
		// InvalidCastException. Any status other than "success" ends without a key.
		string status = (string)jsonList["status"];
		
		if(status != "success")
		{
			yield break;
		}
		
		string keyString = (string)jsonList["key"];
			
		yield return keyString;
	}


	/// <summary>
	/// Creates the map tile URL.
	/// </summary>
	/// <returns>The map tile URL.</returns>
	/// <param name="key">Key.</param>
	/// <param name="tileMatrix">Tile matrix.</param>
	/// <param name="scaleIndex">Scale index.</param>
	/// <param name="tileRow">Tile row.</param>
	/// <param name="tileCol">Tile col.</param>
	/// <param name="format">Format.</param>
	/// <param name="mapStyle">Map style.</param>
	/// <param name="logo">Logo.</param>
	/// <param name="lang">Lang.</param>
	public string CreateMapTileUrl(string key, string tileMatrix, string scaleIndex, string tileRow, string tileCol, string format, string mapStyle, string logo, string lang)
	{
		if(string.IsNullOrEmpty(key))
		{
			Debug.Log("ERROR:key is empty");
			return null;
		}
		
		// tileMatrix and scaleIndex are joined with a colon, e.g. "EPSG:900913" and "16" give
		// tilematrix=EPSG:900913:16.
		string url = "https://api-map-pre.lanvarex.com/v1/map?key=" + key + "&tilematrix=" + tileMatrix + ":" + scaleIndex + "&tilerow=" + tileRow + 
			"&tilecol=" + tileCol + "&format=" + format + "&mapstyle=" + mapStyle + "&logo=" + logo + "&lang=" + lang;
		
		// EscapeUriString leaves '&', '=' and '?' as they are, so a parameter value containing
		// them changes the query.
		return Uri.EscapeUriString(url);
	}

	/// <summary>
	/// Gets the map tile texture.
	/// </summary>
	/// <returns>The map tile texture.</returns>
	/// <param name="url">URL.</param>
	public IEnumerator GetMapTileTexture(string url)
	{
		
		if(string.IsNullOrEmpty(url))
		{
			yield break;
		}
		
		WWW www = new WWW(url);
		yield return www;
		
		// On an HTTP error, the texture is applied only when the body is JSON with status
		// "success". An empty body or any other status ends without touching the texture.
		if(!string.IsNullOrEmpty(www.error))
		{
			if(!string.IsNullOrEmpty(www.text))
			{
				var jsonList = Json.Deserialize(www.text) as Dictionary<string, object>;

				if(jsonList == null)
				{
					yield break;
				}
				
				string status = (string)jsonList["status"];
				
				if(status != "success")
				{
					yield break;
				}
			}
			else
			{
				yield break;
			}
		}

		// A UITexture takes priority over the renderer. renderer.material gives this object its
		// own material instance, and with neither present nothing changes. The tile loaded before
		// is destroyed, since www.texture makes a new texture each time.
		if(texture != null)
		{
			Destroy(texture.mainTexture);
			texture.mainTexture = www.texture;
		}
		else if(renderer != null)
		{
			Destroy(renderer.material.mainTexture);
			renderer.material.mainTexture = www.texture;
		}
	}
}
