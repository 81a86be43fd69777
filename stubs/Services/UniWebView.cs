// Stand-in for the UniWebView plugin (no browser here): keeps the url, insets and shown state; Load, Show, Hide and CleanCache print one line each.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	private bool m_Shown;

	// For the host: whether the page is on screen.
	public bool Shown
	{
		get { return m_Shown; }
	}

	public void Load()
	{
		Console.WriteLine("web view: load " + url);
	}

	public void Show()
	{
		m_Shown = true;
		Console.WriteLine("web view: show " + url + " (insets " + insets + ")");
	}

	public void Hide()
	{
		m_Shown = false;
		Console.WriteLine("web view: hide " + url);
	}

	public void CleanCache()
	{
		Console.WriteLine("web view: cache cleaned");
	}
}
