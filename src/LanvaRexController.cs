using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Gets the map under the player for MapSceneController. GetLocation asks the phone's map view
/// (SSMapView) where it is and hands the position, then the place (the check-in), to
/// MapSceneController, whose OnGetLocationSuccess asks for the map (GetMap); on a trip only the
/// position. GetMap loads the LanvaRex tiles around the
/// position, shows them, joins them into one picture in mapCombine, keeps that picture in
/// persistentDataPath (MapSceneController.MAP_MERGE, what SetPreviousMap shows later) and reports
/// it to OnLoadMapSuccess. MapSceneController.Start moves this object under GameManager, so the
/// loads go on while the Map screen is hidden.
/// </summary>
public class LanvaRexController : MonoBehaviour {

	// Seconds the map may take before MapSceneController tells the player it did not come.
	private const float LOAD_TIME_OUT = 10f;

	// The tile the player is on, and the line of tiles beyond it: straight on, left and right.
	// The map is a ground seen in perspective (sky above it), so the far line is the wide one.
	[SerializeField]
	private MapTileController m_TileNear;

	[SerializeField]
	private MapTileController m_TileFar;

	[SerializeField]
	private MapTileController m_TileFarLeft;

	[SerializeField]
	private MapTileController m_TileFarRight;

	private double m_Latitude;
	private double m_Longitude;

	public void GetLocation(UILabel cityLabel) {
		StartCoroutine(IEGetLocation(cityLabel));
	}

	public void GetMap() {
		StartCoroutine(IEGetMap());
	}

	private IEnumerator IEGetLocation(UILabel cityLabel) {
		// The phone answers on a later frame, as its native callbacks do.
		yield return null;
		MapSceneController scene = MapSceneController.Instance;
		SSMapView view = SSMapView.Instance;
		// The failure handlers are private to MapSceneController: reached by message, as the
		// native side reaches them.
		if (!view.HasLocation) {
			scene.SendMessage("OnGetLocationFail", "no location from the phone");
			yield break;
		}
		m_Latitude = view.Latitude;
		m_Longitude = view.Longitude;
		scene.OnGetLocationSuccess(m_Latitude, m_Longitude);

		// On a trip the map only shows where the phone is (the check-in button is hidden then):
		// the place is no check-in, so it adds nothing to the meter and says nothing of moving.
		if (SelfMoveLogic.IsFeverNow()) {
			cityLabel.text = view.City;
			yield break;
		}

		if (string.IsNullOrEmpty(view.City)) {
			scene.SendMessage("OnGetLocationInfoFail", "no place for this location");
			yield break;
		}
		cityLabel.text = view.City;
		scene.OnGetLocationInfoSuccess(view.City, view.Address);
	}

	private IEnumerator IEGetMap() {
		MapSceneController scene = MapSceneController.Instance;
		StartCoroutine(IEStartTimeOut(scene));
		// The tiles need the access key, which LanvaRexManager may still be fetching.
		while (LanvaRexManager.StillLoadKey) {
			yield return null;
		}

		// [0] is the column (west to east), [1] the row (north to south).
		int[] tile = MapSceneController.globalMercator.LonlatToMapTileNumber(m_Longitude, m_Latitude, MapSceneController.scaleIndex);
		int col = tile[0];
		int row = tile[1];
		Coroutine near = StartCoroutine(IELoadTile(m_TileNear, row, col));
		Coroutine far = StartCoroutine(IELoadTile(m_TileFar, row - 1, col));
		Coroutine farLeft = StartCoroutine(IELoadTile(m_TileFarLeft, row - 1, col - 1));
		Coroutine farRight = StartCoroutine(IELoadTile(m_TileFarRight, row - 1, col + 1));
		yield return near;
		yield return far;
		yield return farLeft;
		yield return farRight;

		Texture2D texNear = TileTexture(m_TileNear);
		Texture2D texFar = TileTexture(m_TileFar);
		Texture2D texFarLeft = TileTexture(m_TileFarLeft);
		Texture2D texFarRight = TileTexture(m_TileFarRight);
		scene.mapTileNear.mainTexture = texNear;
		scene.mapTileFar.mainTexture = texFar;
		scene.mapTileFarLeft.mainTexture = texFarLeft;
		scene.mapTileFarRight.mainTexture = texFarRight;
		if (texNear == null || texFar == null || texFarLeft == null || texFarRight == null) {
			// The map stays as it was, and the time-out tells the player if there is none.
			yield return StartCoroutine(IEWaitShown(scene));
			// OnLoadMapFail is private: reached by message.
			scene.SendMessage("OnLoadMapFail", "map tiles did not load");
			yield break;
		}

		Texture2D merged = Merge(texNear, texFar, texFarLeft, texFarRight);
		scene.mapCombine.mainTexture = merged;
		scene.SetMapVisible();
		File.WriteAllBytes(Application.persistentDataPath + "/" + MapSceneController.MAP_MERGE, merged.EncodeToPNG());
		yield return StartCoroutine(IEWaitShown(scene));
		scene.SendMessage("OnLoadMapSuccess", merged);
	}

	/// <summary>
	/// MapSceneController's time-out runs on the map screen, and a hidden screen's coroutines stop:
	/// a check-in that moved opens the Moving screen over the map in the same frame. So the time-out
	/// starts once the map shows again.
	/// </summary>
	private IEnumerator IEStartTimeOut(MapSceneController scene) {
		yield return null;
		yield return StartCoroutine(IEWaitShown(scene));
		scene.SetTimeOutForLoad(LOAD_TIME_OUT);
	}

	// A check-in that moved plays the Moving screen over the map, and a hidden screen gets no
	// messages: the map hears how its map went when it shows again.
	private IEnumerator IEWaitShown(MapSceneController scene) {
		while (!scene.gameObject.activeInHierarchy) {
			yield return null;
		}
	}

	private IEnumerator IELoadTile(MapTileController tile, int row, int col) {
		// A tile that does not load stays empty rather than showing the last place.
		TileWidget(tile).mainTexture = null;
		string url = tile.CreateMapTileUrl(MapSceneController.Key, MapSceneController.tileMatrix, MapSceneController.scaleIndex.ToString(),
			row.ToString(), col.ToString(), MapSceneController.format, MapStyle(), MapSceneController.brandLogo, MapSceneController.lang);
		yield return StartCoroutine(tile.GetMapTileTexture(url));
	}

	// The game's map look unless one was chosen.
	private static string MapStyle() {
		if (string.IsNullOrEmpty(MapSceneController.mapStyle)) {
			return MapSceneController.RPG_STYLE;
		}
		return MapSceneController.mapStyle;
	}

	// The widget a MapTileController loads its tile into: on its own object or below it.
	private static UITexture TileWidget(MapTileController tile) {
		return tile.GetComponentInChildren<UITexture>();
	}

	private static Texture2D TileTexture(MapTileController tile) {
		return TileWidget(tile).mainTexture as Texture2D;
	}

	/// <summary>
	/// One picture three tiles wide and two high: the far line across the top, the near tile under
	/// the middle one (texture rows count from the bottom).
	/// </summary>
	private static Texture2D Merge(Texture2D near, Texture2D far, Texture2D farLeft, Texture2D farRight) {
		int w = near.width;
		int h = near.height;
		Texture2D merged = new Texture2D(w * 3, h * 2, TextureFormat.RGB24, false);
		merged.SetPixels(w, 0, w, h, near.GetPixels());
		merged.SetPixels(0, h, w, h, farLeft.GetPixels());
		merged.SetPixels(w, h, w, h, far.GetPixels());
		merged.SetPixels(w * 2, h, w, h, farRight.GetPixels());
		merged.Apply();
		return merged;
	}
}
