using UnityEngine;

/// <summary>
/// One material lying in the map's bag. MapSceneController makes one per unit from m_MatPrefab,
/// names it "Mat" + id and listens to onMatTap; a tap hands the material over to be moved into the
/// truck.
/// </summary>
// A touch reaches an object through its collider, and TakeMat turns the collider off.
[RequireComponent(typeof(BoxCollider))]
public class MapMat : MonoBehaviour {

	public delegate void OnMatTapDelegate(MapMat mat);
	public OnMatTapDelegate onMatTap;

	[SerializeField]
	private UISprite m_Sprite;

	private string m_MatId;

	public string MatId {
		get { return m_MatId; }
	}

	public void Set(string matId) {
		m_MatId = matId;
		m_Sprite.spriteName = Global.MatSpriteNameById(matId);
	}

	/// <summary>
	/// A material taken from the bag is drawn above the bag while it flies to the truck.
	/// </summary>
	public void SetDepth(int depth) {
		m_Sprite.depth = depth;
	}

	// NGUI's touch message. A taken material has its collider turned off, and a touch only reaches
	// an object through its collider, so it cannot be taken twice.
	private void OnClick() {
		if (collider != null && !collider.enabled) {
			return;
		}
		if (onMatTap != null) {
			onMatTap(this);
		}
	}
}
