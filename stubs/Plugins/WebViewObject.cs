// Stand-in for the unity-webview plug-in's WebViewObject (a native web view over the game).
using System;
using UnityEngine;

// There is no native view: it keeps what it is given and loads, runs and shows nothing.
public class WebViewObject : MonoBehaviour
{
	public Action<string> callback;
	public string url;
	public int left, top, right, bottom;
	public bool visibility;

	public void Init(Action<string> cb) { callback = cb; }
	public void LoadURL(string url) { this.url = url; }
	// No page is loaded, so there is nothing to run the script in.
	public void EvaluateJS(string js) { }
	public void SetMargins(int left, int top, int right, int bottom) { this.left = left; this.top = top; this.right = right; this.bottom = bottom; }
	public void SetVisibility(bool v) { visibility = v; }
}
