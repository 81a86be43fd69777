/*
 * Menu tab visuals. Selecting a tab greys and raises its sprite and disables the collider, so the
 * active tab ignores taps; deselecting reverses all three.
 */
using UnityEngine;

public class MenuTab : SSTab
{
	[SerializeField]
	private UISprite m_Sprite;

	private Vector3 _pos;

	private Transform _trf;

	private void OnDisable()
	{
		this._trf = base.transform;
		this._pos = this._trf.position;
	}

	private void SetPos()
	{
		// _trf and _pos are assigned only in OnDisable, so this needs a disable to have happened
		// first.
		this._trf.position = this._pos;
	}

	public override void OnTabSelect()
	{
		this.m_Sprite.color = new Color(0.5f, 0.5f, 0.5f);
		this.m_Sprite.depth = 2;
		base.collider.enabled = false;
	}

	public override void OnTabDeselect()
	{
		this.m_Sprite.color = new Color(1f, 1f, 1f);
		this.m_Sprite.depth = 1;
		base.collider.enabled = true;
	}
}
