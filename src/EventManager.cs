/*
 * Static broadcast points for shaking three menu buttons. Listeners attach handlers to the public
 * delegate fields, and each Shake method invokes its delegate only when a handler is attached, so
 * a call with no listeners does nothing.
 */
using UnityEngine;

public class EventManager {

	public delegate void OnMenuShopShakeDelegate();
	public static OnMenuShopShakeDelegate onMenuShopShake;

	public static void ShakeMenuShop () {
		if (onMenuShopShake != null) {
			onMenuShopShake();
		}
	}

	public delegate void OnMenuProcShakeDelegate();
	public static OnMenuProcShakeDelegate onMenuProcShake;
	
	public static void ShakeMenuProc () {
		if (onMenuProcShake != null) {
			onMenuProcShake();
		}
	}


	public delegate void OnMenuGoldShakeDelegate();
	public static OnMenuGoldShakeDelegate onMenuGoldShake;
	
	public static void ShakeMenuGold () {
		if (onMenuGoldShake != null) {
			onMenuGoldShake();
		}
	}
}
