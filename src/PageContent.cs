using System.Collections;
using UnityEngine;

/// <summary>
/// One page of a PageManager. PageManager numbers it (index), hands it its parameter (SetAsync)
/// and listens to the presses and drags on it, which move the pages. Subclasses build the page
/// from pageParam in Set.
/// </summary>
public class PageContent : MonoBehaviour {

	public delegate void OnPressDelegate(bool pressed);
	public delegate void OnDragDelegate(Vector2 delta);

	public OnPressDelegate onPress;
	public OnDragDelegate onDrag;

	// The page's place in its PageManager, from 0.
	public int index;

	protected object pageParam;

	/// <summary>
	/// Keeps the parameter and builds the page. A Set that answers false is not ready yet (its data
	/// is still coming) and is tried again each frame until it answers true.
	/// </summary>
	public void SetAsync(object param) {
		pageParam = param;
		if (!Set()) {
			StartCoroutine(IESetLater());
		}
	}

	private IEnumerator IESetLater() {
		do {
			yield return null;
		} while (!Set());
	}

	/// <summary>
	/// Builds the page from pageParam; true when done. A plain page has nothing to build.
	/// </summary>
	protected virtual bool Set() {
		return true;
	}

	/// <summary>
	/// The page's items (PageItem) catch the touches that land on them, so their presses and drags
	/// are passed on as the page's own: a swipe that starts on an item still turns the page.
	/// </summary>
	protected void SetupItems() {
		foreach (PageItem item in GetComponentsInChildren<PageItem>(true)) {
			item.onPress = OnPress;
			item.onDrag = OnDrag;
		}
	}

	// NGUI's touch messages.
	private void OnPress(bool pressed) {
		if (onPress != null) {
			onPress(pressed);
		}
	}

	private void OnDrag(Vector2 delta) {
		if (onDrag != null) {
			onDrag(delta);
		}
	}
}
