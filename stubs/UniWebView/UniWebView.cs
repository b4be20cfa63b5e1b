// Stand-in for the UniWebView plug-in's native web view: logs what it would show; a Load reports success on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sources hold UniWebViewEdgeInsets and UniWebViewMessage, which this assembly can't
/// see, so insets is kept as an object and OnReceivedMessage is a UniWebViewMessageEvent that
/// takes handlers of (UniWebView, UniWebViewMessage) with += and -=.
/// </summary>
public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public event LoadCompleteDelegate OnLoadComplete;
	public UniWebViewMessageEvent OnReceivedMessage { get; set; }

	public object insets;
	string url;
	bool showSpinnerWhenLoading = true;

	public void Load(string url)
	{
		this.url = url;
		Debug.Log("UniWebView: load " + url);
		StartCoroutine(LoadComplete());
	}

	IEnumerator LoadComplete()
	{
		yield return null;
		if (OnLoadComplete != null)
			OnLoadComplete(this, true, null);
	}

	public void Show()
	{
		Debug.Log("UniWebView: show " + url + " within insets " + insets);
	}

	public void Hide()
	{
		Debug.Log("UniWebView: hide " + url);
	}

	public void SetShowSpinnerWhenLoading(bool show)
	{
		showSpinnerWhenLoading = show;
	}
}

/// <summary>The handlers of UniWebView.OnReceivedMessage; Invoke raises it as a page message would.</summary>
public class UniWebViewMessageEvent
{
	readonly List<Delegate> handlers = new List<Delegate>();

	public static UniWebViewMessageEvent operator +(UniWebViewMessageEvent e, Delegate handler)
	{
		e = e ?? new UniWebViewMessageEvent();
		e.handlers.Add(handler);
		return e;
	}

	public static UniWebViewMessageEvent operator -(UniWebViewMessageEvent e, Delegate handler)
	{
		if (e != null)
			e.handlers.Remove(handler);
		return e;
	}

	public void Invoke(UniWebView webView, object message)
	{
		foreach (Delegate handler in handlers.ToArray())
			handler.DynamicInvoke(webView, message);
	}
}
