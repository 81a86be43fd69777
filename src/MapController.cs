using System;
using System.Collections;
using System.Collections.Generic;
using garbevia.LanvaRex.Utilities;
using UnityEngine;

public class MapController : MonoBehaviour
{
	GlobalMercator globalMercator;
	
	[SerializeField]
	private MapTileController mapTileNear; //現在地付近
	[SerializeField]
	private MapTileController mapTileFar; //上
	[SerializeField]
	private MapTileController mapTileFarLeft; //左
	[SerializeField]
	private MapTileController mapTileFarRight; //右
	
	private string key;
	public string tileMatrix = "EPSG:900913";
	public int tileRow;
	public int tileCol;
	public int scaleIndex = 16;
	public string format = "image/png";
	public string mapStyle = "rpg_sp";
	public string logo = "off";
	public string lang = "ja";
	public double lon = 139.767780417965550;
	public double lat = 35.675488891715960;
	public string appId = "YOUR_MAP_APP_ID";
	
	void Awake ()
	{
		// Every tile-number lookup uses this instance, so it must not run before Awake.
		globalMercator = new GlobalMercator();
	}

	/// <summary>
	/// Gets the access key.
	/// </summary>
	/// <returns>The access key.</returns>
	private IEnumerator GetAccessKey()
	{
		// The date query value comes from local time, with "HH" as the 24-hour hour field.
		string date = DateTime.Now.ToString("yyyyMMddHHmmss");
		IEnumerator coroutine = mapTileNear.GetAccessKey(appId, date);
		yield return StartCoroutine(coroutine);
		
		// Reads the last value the nested coroutine yielded; on success that is the key string,
		// and a null means it stopped before yielding one.
		var result = coroutine.Current;
		if(result == null)
		{
			Debug.Log("Error");
			yield break;
		}
		key = result.ToString();
		Debug.Log("GetAccessKey key : " + key);
		// Yields the key as well, so an outer coroutine can read it from Current the same way.
		yield return key;
	}

	/// <summary>
	/// Gets the tile number.
	/// </summary>
	/// <returns>The tile number.</returns>
	private int[] GetTileNumber()
	{
		return GetTileNumber(lon, lat, scaleIndex);
	}

	/// <summary>
	/// Gets the tile number.
	/// </summary>
	/// <returns>The tile number.</returns>
	/// <param name="longitude">Longitude.</param>
	/// <param name="latitude">Latitude.</param>
	/// <param name="scale">Scale.</param>
	private int[] GetTileNumber(double longitude, double latitude, int scale)
	{
		return globalMercator.LonlatToMapTileNumber(longitude, latitude, scale);
	}

	/// <summary>
	/// Gets the map tile texture.
	/// </summary>
	/// <param name="controller">Controller.</param>
	private IEnumerator GetMapTileTexture(MapTileController controller)
	{
		// CreateMapTileUrl returns null while key is empty, so GetAccessKey has to finish first.
		// Row and column are the public fields, not GetTileNumber's result.
		string url = controller.CreateMapTileUrl(key, tileMatrix, scaleIndex.ToString(), tileRow.ToString(), tileCol.ToString(), format, mapStyle, logo, lang);
		IEnumerator coroutine = controller.GetMapTileTexture(url);
		yield return StartCoroutine(coroutine);
		
		var result = coroutine.Current;
		if(result == null)
		{
			Debug.Log("Error");
			yield break;
		}
	}
	
}
