/*
 * A selectable tab identified by TabName. Pressing it raises onTap, and subclasses react to
 * selection through the virtual OnTabSelect and OnTabDeselect hooks.
 */
using UnityEngine;

public class SSTab : MonoBehaviour 
{
	[SerializeField] protected string m_TabName;
	public string TabName
	{
		get{
			return m_TabName;
		}
	}

	public delegate void OnTapDelegate( SSTab tab );
	public OnTapDelegate onTap;

	public virtual void OnTabSelect()
	{
	}

	public virtual void OnTabDeselect()
	{
	}

	#region Button Cooperation
	/// <summary>
	/// Only the press-down edge fires onTap, not the release.
	/// </summary>
	private void OnPress( bool isDown )
	{
		if( isDown && onTap != null )
			onTap( this );
	}
	#endregion
}
