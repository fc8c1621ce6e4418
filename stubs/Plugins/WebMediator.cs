// Stands in for the WebMediator web-view plug-in: it keeps the page and whether the view is shown,
// and logs each call. No page is loaded.
using UnityEngine;

public static class WebMediator
{
	public static string url { get; private set; }
	public static bool isVisible { get; private set; }

	public static void Install()
	{
		Debug.Log("WebMediator: installed");
	}

	public static void LoadUrl(string newUrl)
	{
		url = newUrl;
		Debug.Log("WebMediator: load " + newUrl);
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
		Debug.Log("WebMediator: margins " + left + " " + top + " " + right + " " + bottom);
	}

	public static void Show()
	{
		isVisible = true;
		Debug.Log("WebMediator: shown (" + url + ")");
	}

	public static void Hide()
	{
		isVisible = false;
		Debug.Log("WebMediator: hidden");
	}
}
