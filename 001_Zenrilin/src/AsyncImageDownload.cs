using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Common.Scripts.Util;
using UnityEngine;
using Zenrilin.Core.ViewModel.Banner;

/// <summary>
/// Puts the server's images (banners, gacha and event art) into UITextures. An image is
/// downloaded once and then kept in memory and on disk, under the image cache folder, by the hash
/// of its URL. SystemManager empties the folder every 30 days, the title's cache button at will.
/// </summary>
public class AsyncImageDownload : Singleton<AsyncImageDownload>
{
	/// <summary>
	/// BannerViewModel.Actiontype: a page opened in the web view, or a scene (and a panel in it).
	/// </summary>
	private const int ActionTypeUrl = 1;
	private const int ActionTypeScene = 2;

	private readonly Dictionary<string, Texture> memoryCache = new Dictionary<string, Texture>();

	private string CacheFolder
	{
		get
		{
			return PathUtil.Combine(new[] { Application.persistentDataPath, "image" });
		}
	}

	/// <summary>
	/// Lets go of the images held in memory; the files stay and are read again when asked for.
	/// </summary>
	public void Init()
	{
		memoryCache.Clear();
		Directory.CreateDirectory(CacheFolder);
	}

	/// <summary>
	/// The texture keeps what it shows until the image arrives. onComplete runs after the image is
	/// set, and not at all when the download fails.
	/// </summary>
	public void SetAsyncImage(string url, UITexture texture, Action onComplete = null)
	{
		StartCoroutine(LoadImage(url, texture, onComplete));
	}

	/// <summary>
	/// Removes every cached image, from memory and from disk.
	/// </summary>
	public void CacheReset()
	{
		memoryCache.Clear();
		if (Directory.Exists(CacheFolder))
		{
			Directory.Delete(CacheFolder, true);
		}
	}

	/// <summary>
	/// Follows a tapped banner: its Url opens in the web view dialog, or its Scene is entered and
	/// its Panel, when it names one, pushed there.
	/// </summary>
	public void GoForWard(BannerViewModel banner)
	{
		switch (banner.Actiontype)
		{
			case ActionTypeUrl:
				WebViewDialogPanelManager webView = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", WebViewDialogPanelManager.UI_ORDER, 1);
				webView.Init("お知らせ", banner.Url, false);
				break;
			case ActionTypeScene:
				if (!string.IsNullOrEmpty(banner.Panel))
				{
					SceneManager.SceneEvent onSceneChange = null;
					onSceneChange = () =>
					{
						Singleton<SceneManager>.Instance.OnSceneChange -= onSceneChange;
						StartCoroutine(PushPanel(banner.Panel));
					};
					Singleton<SceneManager>.Instance.OnSceneChange += onSceneChange;
				}
				Singleton<SceneManager>.Instance.ChangeScene(banner.Scene);
				break;
			default:
				Debug.LogWarning("Banner " + banner.BannerId + " has no action.");
				break;
		}
	}

	/// <summary>
	/// OnSceneChange comes just before the new scene is enabled, in the same frame, so its UI takes
	/// the panel from the next frame on.
	/// </summary>
	private IEnumerator PushPanel(string panelName)
	{
		yield return null;
		Singleton<SceneManager>.Instance.currentSceneController.sceneUI.Push(panelName, 1);
	}

	private IEnumerator LoadImage(string url, UITexture texture, Action onComplete)
	{
		string key = StringUtil.HashCode(url);
		Texture image;
		if (!memoryCache.TryGetValue(key, out image))
		{
			string filePath = Path.Combine(CacheFolder, key);
			byte[] bytes;
			if (File.Exists(filePath))
			{
				bytes = File.ReadAllBytes(filePath);
			}
			else
			{
				WWW www = new WWW(url);
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					Debug.LogError("AsyncImageDownload failed: " + url + " " + www.error);
					yield break;
				}
				bytes = www.bytes;
				Directory.CreateDirectory(CacheFolder);
				File.WriteAllBytes(filePath, bytes);
			}
			Texture2D texture2D = new Texture2D(2, 2);
			texture2D.LoadImage(bytes);
			image = texture2D;
			memoryCache[key] = image;
		}
		texture.mainTexture = image;
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
