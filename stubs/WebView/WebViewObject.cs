// Stand-in for unity-webview's WebViewObject: no page is shown; it holds the URL, margins and visibility it was given.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url;
	public bool visible;
	public int[] margins;
	Action<string> callback;

	public void Init(Action<string> cb) { callback = cb; }

	public void LoadURLWithData(string url) { this.url = url; }

	public void SetMargins(int left, int top, int right, int bottom) { margins = new[] { left, top, right, bottom }; }

	public void SetVisibility(bool v) { visible = v; }
}
