/*
 * Treats child SSTab components as mutually exclusive tabs. Init collects every child tab,
 * inactive ones included, into a map keyed by name and subscribes to each tab's onTap. It runs
 * once, from Start or from the first public Select, and selecting one tab deselects all the
 * others.
 */
using UnityEngine;
using System.Collections.Generic;

public class SSTabController : MonoBehaviour 
{
	#region inspector
	[SerializeField] private string m_DefaultTabName;
	[SerializeField] private bool m_AutoSelectWhenTap = true;
	#endregion

	public delegate void OnTapDelegate( SSTab tab );
	public OnTapDelegate onTap;

	private Dictionary<string, SSTab> m_Tabs;
	private SSTab m_CurrentTab;
	private bool m_Inited;

	#region API
	public void Select( string tabName )
	{
		if( !m_Inited )
			Init();

		if( m_Tabs.ContainsKey( tabName ) )
			Select( m_Tabs[tabName] );
	}
	#endregion

	private void Init()
	{
		SSTab[] childTabs = transform.GetComponentsInChildren<SSTab>( true );
		m_Tabs = new Dictionary<string, SSTab>();
		foreach( SSTab tab in childTabs )
		{
			tab.onTap += OnTap;
			// Dictionary.Add throws if two tabs share a TabName.
			m_Tabs.Add( tab.TabName, tab );
		}
		m_Inited = true;
	}

	#region Unity Methods
	private void Start () 
	{
		// If Select has already run Init, Start returns here and the default tab is not applied.
		if( m_Inited )
			return;

		Init();
		if( !string.IsNullOrEmpty( m_DefaultTabName ) && m_Tabs.ContainsKey( m_DefaultTabName ) )
			Select( m_Tabs[m_DefaultTabName] );
	}
	#endregion

	#region events/delegates
	private void OnTap( SSTab selectTab )
	{
		if( m_AutoSelectWhenTap )
			Select( selectTab );
		if( onTap != null )
			onTap( selectTab );
	}
	#endregion

	private void Select( SSTab selectTab )
	{
		// Reselecting the current tab does nothing, so its hooks don't fire twice.
		if( m_CurrentTab != null && m_CurrentTab == selectTab )
			return;

		m_CurrentTab = selectTab;
		foreach( KeyValuePair<string, SSTab> tabPair in m_Tabs )
		{
			if( tabPair.Value != selectTab )
				tabPair.Value.OnTabDeselect();
		}
		selectTab.OnTabSelect();
	}
}
