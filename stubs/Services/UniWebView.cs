// Stand-in for the UniWebView plugin (no browser here): keeps the url and insets; Load, Show, Hide and CleanCache print one line each.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load()
	{
		Console.WriteLine("web view: load " + url);
	}

	public void Show()
	{
		Console.WriteLine("web view: show " + url + " (insets " + insets + ")");
	}

	public void Hide()
	{
		Console.WriteLine("web view: hide " + url);
	}

	public void CleanCache()
	{
		Console.WriteLine("web view: cache cleaned");
	}
}
