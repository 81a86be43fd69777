using UnityEngine;

/// <summary>
/// A list of tappable items laid out in the scene (ProfileSetting's preset avatars). The items are
/// the ListItemControllers below this object, numbered in order from 0; a tap on one raises
/// onItemTap with its number and its object.
/// </summary>
public class ListController : MonoBehaviour {

	public delegate void OnItemTapDelegate(int index, GameObject item);
	public OnItemTapDelegate onItemTap;

	// In Awake, so each item knows its number before its own Start (ProfileSettingListItem loads
	// the picture by number there).
	void Awake() {
		ListItemController[] items = GetComponentsInChildren<ListItemController>(true);
		for (int i = 0; i < items.Length; i++) {
			items[i].Set(this, i);
		}
	}

	public void ItemTap(ListItemController item) {
		if (onItemTap != null) {
			onItemTap(item.Index, item.gameObject);
		}
	}
}
