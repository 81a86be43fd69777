// Stand-in for the Adfurikun ad plugin (no ads here): prints what it was asked to show; an interstitial is closed again on the next frame.
using System;
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void addCustomSizeAd(string appId, float x, float y, float width, float height)
	{
		Console.WriteLine("ad: icon ad " + appId + " added at (" + x + ", " + y + ") size " + width + "x" + height);
	}

	public void showCustomSizeAd(int index)
	{
		Console.WriteLine("ad: icon ad " + index + " shown");
	}

	public void hideCustomSizeAd(int index)
	{
		Console.WriteLine("ad: icon ad " + index + " hidden");
	}

	public void showWallAd(GameObject callbackTarget)
	{
		Console.WriteLine("ad: wall ad shown");
	}

	// The closing callback comes on the next frame, as the caller still turns its shield on after this
	// call returns.
	public void showIntersAd(GameObject callbackTarget)
	{
		Console.WriteLine("ad: interstitial ad shown");
		StartCoroutine(CloseIntersAd(callbackTarget));
	}

	private IEnumerator CloseIntersAd(GameObject callbackTarget)
	{
		yield return null;
		Console.WriteLine("ad: interstitial ad closed");
		if (callbackTarget != null) {
			callbackTarget.SendMessage("AdfurikunIntersAdClose", SendMessageOptions.DontRequireReceiver);
		}
	}
}
