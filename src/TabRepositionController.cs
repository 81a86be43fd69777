/*
 * Keeps this object aligned with target. Start and Update copy target's x and/or y, according to
 * the flags, into this object's world position and leave the other axes unchanged.
 */
using UnityEngine;

public class TabRepositionController : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private Transform targetIOS;

	[SerializeField]
	private bool repositionX;

	[SerializeField]
	private bool repositionY = true;

	[SerializeField]
	private bool isMenu = true;

	private Transform _trf;

	private Vector3 tmpPos;

	private float adScale = 1f;

	private void Start()
	{
		this._trf = base.transform;
		this.tmpPos = this._trf.position;
		if (this.repositionX)
		{
			this.tmpPos.x = this.target.position.x;
		}
		if (this.repositionY)
		{
			this.tmpPos.y = this.target.position.y;
		}
		this._trf.position = this.tmpPos;
	}

	private void Update()
	{
		// Rereads this object's own position each frame, so changes on the axes that are not
		// synced are kept.
		this.tmpPos = this._trf.position;
		if (this.repositionX)
		{
			this.tmpPos.x = this.target.position.x;
		}
		if (this.repositionY)
		{
			this.tmpPos.y = this.target.position.y;
		}
		this._trf.position = this.tmpPos;
	}
}
