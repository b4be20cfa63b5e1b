// Stand-in for the Unity engine's WWW, WWWForm and Caching: requests over real HTTP (or reads of local files) on the thread pool, and a bundle cache in the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	// A request starts when it is made: a body makes it a POST with the given headers, else a GET.
	// Response header names are upper-cased, and the status line ("HTTP/1.1 200 OK") is kept under
	// "NULL", as Unity 4 did on Android. error is null for a 2xx answer, else "<code> <reason>" with
	// the body still readable, or the message of the failure when there was no answer. A URL without
	// http(s) is read as a file path (file:// and jar:file:// stripped, "...!/assets/" meaning the
	// streaming assets folder). LoadFromCacheOrDownload reads a bundle cached for its URL and version,
	// or downloads it and, on success, caches it; assetBundle is the bundle built from the body.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) {
			Timeout = TimeSpan.FromSeconds(60)
		};

		readonly string requestUrl;
		readonly string cacheFile;
		readonly Task task;
		volatile bool done;
		byte[] body = new byte[0];
		string errorText;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		Texture2D image;
		AssetBundle bundle;

		public WWW(string url) : this(url, null, (IDictionary)null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers)
		{
		}

		WWW(string url, byte[] postData, IDictionary requestHeaders, string cacheFile = null)
		{
			requestUrl = url;
			this.cacheFile = cacheFile;
			List<KeyValuePair<string, string>> sent = new List<KeyValuePair<string, string>>();
			if (requestHeaders != null) {
				foreach (DictionaryEntry entry in requestHeaders) {
					sent.Add(new KeyValuePair<string, string>(entry.Key.ToString(), entry.Value == null ? "" : entry.Value.ToString()));
				}
			}
			task = Task.Run(() => Run(url, postData, sent));
		}

		async Task Run(string url, byte[] postData, List<KeyValuePair<string, string>> sent)
		{
			try {
				if (cacheFile != null && File.Exists(cacheFile)) {
					body = File.ReadAllBytes(cacheFile);
				} else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
					await Fetch(url, postData, sent);
					if (cacheFile != null && errorText == null) {
						Directory.CreateDirectory(Caching.Folder);
						File.WriteAllBytes(cacheFile, body);
					}
				} else {
					ReadFile(url);
				}
			} catch (Exception e) {
				while (e.InnerException != null) {
					e = e.InnerException;
				}
				errorText = e.Message;
			} finally {
				done = true;
			}
		}

		async Task Fetch(string url, byte[] postData, List<KeyValuePair<string, string>> sent)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				request.Content = new ByteArrayContent(postData);
				string contentType = "application/x-www-form-urlencoded";
				foreach (KeyValuePair<string, string> h in sent) {
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) {
						contentType = h.Value;
					} else {
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			}
			using (HttpResponseMessage response = await client.SendAsync(request)) {
				Dictionary<string, string> received = new Dictionary<string, string>();
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) {
					foreach (string v in h.Value) {
						received[h.Key.ToUpperInvariant()] = v;
					}
				}
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) {
					foreach (string v in h.Value) {
						received[h.Key.ToUpperInvariant()] = v;
					}
				}
				int code = (int)response.StatusCode;
				received["NULL"] = "HTTP/" + response.Version + " " + code + " " + response.ReasonPhrase;
				body = await response.Content.ReadAsByteArrayAsync();
				headers = received;
				if (code < 200 || code > 299) {
					errorText = code + " " + response.ReasonPhrase;
				}
			}
		}

		void ReadFile(string url)
		{
			string path = url;
			foreach (string prefix in new string[] { "jar:file://", "file://" }) {
				if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
					path = path.Substring(prefix.Length);
				}
			}
			int assets = path.IndexOf("!/assets/", StringComparison.Ordinal);
			if (assets >= 0) {
				path = Path.Combine(Application.streamingAssetsPath, path.Substring(assets + "!/assets/".Length));
			}
			if (!File.Exists(path)) {
				errorText = "Couldn't open file " + path;
				return;
			}
			body = File.ReadAllBytes(path);
		}

		// Blocks until the request has finished; the player loop calls it for a coroutine that
		// yielded this WWW.
		internal void WaitUntilDone()
		{
			try {
				task.Wait();
			} catch (AggregateException) {
			}
		}

		public string url {
			get { return requestUrl; }
		}

		public bool isDone {
			get { return done; }
		}

		public float progress {
			get { return done ? 1f : 0f; }
		}

		public string error {
			get { return done ? errorText : null; }
		}

		public byte[] bytes {
			get { return done ? body : new byte[0]; }
		}

		public string text {
			get { return done ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : ""; }
		}

		public Dictionary<string, string> responseHeaders {
			get { return done ? headers : new Dictionary<string, string>(); }
		}

		// No images are decoded: a blank texture of the PNG's size.
		public Texture2D texture {
			get {
				if (image == null) {
					image = Texture2D.FromImage(bytes);
				}
				return image;
			}
		}

		// null until done, after an error, or when the body is not a bundle.
		public AssetBundle assetBundle {
			get {
				if (bundle == null && done && errorText == null) {
					bundle = AssetBundle.FromBody(body);
				}
				return bundle;
			}
		}

		public void Dispose()
		{
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, null, Caching.EntryPath(url, version));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return LoadFromCacheOrDownload(url, version);
		}

		public static string EscapeURL(string s)
		{
			return EscapeURL(s, Encoding.UTF8);
		}

		public static string EscapeURL(string s, Encoding e)
		{
			return HttpUtility.UrlEncode(s, e);
		}

		public static string UnEscapeURL(string s)
		{
			return UnEscapeURL(s, Encoding.UTF8);
		}

		public static string UnEscapeURL(string s, Encoding e)
		{
			return HttpUtility.UrlDecode(s, e);
		}
	}

	public class WWWForm
	{
		// No fields are added by the callers: the body is empty.
		public byte[] data {
			get { return new byte[0]; }
		}
	}

	// The bundle cache: one file per URL and version in DataRoot/BundleCache, written by
	// WWW.LoadFromCacheOrDownload. The free space is that of the data folder's disk.
	public static class Caching
	{
		internal static string Folder {
			get { return Path.Combine(EngineHost.DataRoot, "BundleCache"); }
		}

		internal static string EntryPath(string url, int version)
		{
			return Path.Combine(Folder, Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(version + " " + url))));
		}

		public static bool ready {
			get { return true; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			return File.Exists(EntryPath(url, version));
		}

		public static bool CleanCache()
		{
			if (Directory.Exists(Folder)) {
				Directory.Delete(Folder, true);
			}
			return true;
		}

		public static long spaceFree {
			get { return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(EngineHost.DataRoot))).AvailableFreeSpace; }
		}

		public static long spaceOccupied {
			get { return Directory.Exists(Folder) ? new DirectoryInfo(Folder).GetFiles().Sum(x => x.Length) : 0; }
		}

		public static long maximumAvailableDiskSpace {
			get { return spaceFree; }
		}
	}
}
