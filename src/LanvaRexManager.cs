/*
 * Sets up the shared map projection helper and fetches the map access key on Awake. StillLoadKey
 * reads true until the fetch ends or three seconds pass, whichever comes first.
 */
using UnityEngine;
using System.Collections;

public class LanvaRexManager : MonoBehaviour {
	static bool stillLoadKey = false;
	void Awake()
	{
		MapSceneController.globalMercator = new garbevia.LanvaRex.Utilities.GlobalMercator();
		StartCoroutine (SetTimeOut (3.0f));
		StartCoroutine (GetMapKey());
	}

	public static bool StillLoadKey
	{
		get{return stillLoadKey;}
	}

	private IEnumerator GetMapKey()
	{
		stillLoadKey = true;
		yield return StartCoroutine (MapSceneController.GetAccessKey ());
		if (stillLoadKey) {
			stillLoadKey = false;
		}
	}

	private IEnumerator SetTimeOut(float time)
	{
		yield return new WaitForSeconds(time);
		stillLoadKey = false;
	}

	void Update()
	{
	}
}
