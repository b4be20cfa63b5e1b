/*
 * Sends HTTP requests through Unity's WWW as coroutines and hands the response text, or a parsed
 * JSON dictionary, to caller callbacks keyed by a fresh GUID connection id. The public Get and
 * Post methods build a URL or a JSON body, schedule one of the WWWExecution coroutines on the
 * behaviour's task factory, and return the id at once. The coroutines share one header table and
 * one cookie string: a SET-COOKIE response header replaces the cookie, and later requests that
 * send headers carry it back as COOKIE. Before any callback runs, maintenanceCheck reads the
 * response status and may hand control to MaintenanceController. Initialize must run before the
 * first request.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using SpicyPixel.Threading;
using SpicyPixel.Threading.Tasks;

public class ConnectionController : ConcurrentBehaviour
{
	public const bool AES = false;

	protected const int TYPE_POST = 0;

	protected const int TYPE_GET = 1;

	public bool debug;

	private string timeoutMethodName;

	private int timeoutSeconds;

	/// <summary>
	/// Filled by Initialize, one byte per integer taken from the server settings; aesIV is filled
	/// the same way.
	/// </summary>
	private byte[] aesKey;

	private byte[] aesIV;

	private Encoding encoding;

	/// <summary>
	/// Headers sent with every request that passes a header table. It starts with the app-version
	/// header, gains entries through SetPostHeader, and gains COOKIE once a cookie is stored; since
	/// all requests share it, an entry added for one call stays for every later one.
	/// </summary>
	private Hashtable postHeader;

	/// <summary>
	/// Last SET-COOKIE value received, empty until a response sets one; the cookie checks read its
	/// Length, so it must be non-null before any request starts.
	/// </summary>
	private string cookie;

	public ConnectionController ()
	{
	}

	/// <summary>
	/// Must run before any request: it creates the encoding, header table and empty cookie that the
	/// coroutines read without null checks.
	/// </summary>
	public void Initialize ()
	{
		// A new settings instance is created here and its tables are read by key; the casts expect
		// app_version to be a string and aesKey and aesIV to be int arrays.
		sydazaProjectSettings projectSettings = (sydazaProjectSettings)UnityEngine.ScriptableObject.CreateInstance ("sydazaProjectSettings");

		this.encoding = new UTF8Encoding ();



		this.postHeader = new Hashtable ();
		string app_version = (string)projectSettings.keysAndValues ["app_version"];
		this.postHeader ["X-Sydaza-AppVersion"] = app_version;

		int[] tmpAesKey = (int[])projectSettings.serverSettings ["aesKey"];
		int[] tmpAesIV = (int[])projectSettings.serverSettings ["aesIV"];

		// Each int is narrowed to a byte with an unchecked cast, so only the low eight bits
		// remain; 300 would become 44.
		this.aesKey = new byte [tmpAesKey.Length];
		for (int i = 0; i < tmpAesKey.Length; i++) {
			this.aesKey [i] = (byte)tmpAesKey [i];
		}

		this.aesIV = new byte [tmpAesIV.Length];
		for (int i = 0; i < tmpAesIV.Length; i++) {
			this.aesIV [i] = (byte)tmpAesIV [i];
		}



		this.cookie = string.Empty;
	}

	/// <summary>
	/// Adds or overwrites one entry in the shared header table; it then goes out with every later
	/// request that sends headers.
	/// </summary>
	public void SetPostHeader (string key, string value)
	{
		this.postHeader [key] = value;
	}

	public void SetTimeoutAction (int timeoutSeconds, string timeoutMethodName)
	{
		this.timeoutMethodName = timeoutMethodName;
		this.timeoutSeconds = timeoutSeconds;
	}

	public void Cancel (string cancelConnectionId)
	{
	}

	/// <summary>
	/// Builds a query string from the pairs in list order, joined as they are: pairs (a,1),(b,2) on
	/// "api" give "api?a=1&amp;b=2", and an empty list leaves the address unchanged. The id is
	/// returned before the request finishes; the callbacks receive the same id.
	/// </summary>
	public string GetWithKV (
		string apiAddress,
		List<KeyValuePair<string,string>> parameters,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		if (0 < parameters.Count) {
			string parameterString = string.Join ("&", parameters.Select (x => x.Key + "=" + x.Value.ToString ()).ToArray ());
			request = request + "?" + parameterString;
		}

		Debug.Log ("L:GetWithKV " + request);

		// With TYPE_GET, WWWExecution creates the WWW from the URL alone, so neither the header
		// table nor the cookie is sent.
		this.taskFactory.StartNew (WWWExecution (TYPE_GET, request, connectionId, succeeded, failure));

		return connectionId;
	}


	/// <summary>
	/// A non-empty dictionary is serialized to JSON with MiniJSON and sent as the body; an empty
	/// one skips serialization (which would give "{}") and takes the bodyless path.
	/// </summary>
	public string Get (
		string apiAddress,
		Dictionary<string,object> parameters,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		string requestParameters = string.Empty;
		if (0 < parameters.Count) {
			requestParameters = MiniJSON.Json.Serialize (parameters);
		}

		if (0 < requestParameters.Length) {
			// A WWW given body bytes issues a POST, so this GET-typed path sends the JSON as a
			// POST body together with the shared headers.
			this.taskFactory.StartNew (WWWExecutionWithData (TYPE_GET, request, connectionId, requestParameters, succeeded, failure));
		} else {
			this.taskFactory.StartNew (WWWExecution (TYPE_GET, request, connectionId, succeeded, failure));
		}

		return connectionId;
	}



	/// <summary>
	/// Builds the request the same way as Get, but the success callback receives the response
	/// parsed into a dictionary.
	/// </summary>
	public string GetToJSON (
		string apiAddress,
		Dictionary<string,object> parameters,
		Action<string,Dictionary<string,object>> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		string requestParameters = string.Empty;
		if (0 < parameters.Count) {
			requestParameters = MiniJSON.Json.Serialize (parameters);
		}

		if (0 < requestParameters.Length) {
			this.taskFactory.StartNew (WWWExecutionWithData (TYPE_GET, request, connectionId, requestParameters, succeeded, failure));
		} else {
			this.taskFactory.StartNew (WWWExecution (TYPE_GET, request, connectionId, succeeded, failure));
		}

		return connectionId;
	}



	/// <summary>
	/// Parameters go into the query string as in GetWithKV; the body is the data of a new, empty
	/// WWWForm, sent with the shared headers and cookie.
	/// </summary>
	public string PostWithKV (
		string apiAddress,
		List<KeyValuePair<string,string>> parameters,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		if (0 < parameters.Count) {
			string parameterString = string.Join ("&", parameters.Select (x => x.Key + "=" + x.Value.ToString ()).ToArray ());
			request = request + "?" + parameterString;
		}

		this.taskFactory.StartNew (WWWExecution (TYPE_POST, request, connectionId, succeeded, failure));

		return connectionId;
	}

	/// <summary>
	/// Sends the string as a UTF-8 body; an empty string falls back to the bodyless POST.
	/// </summary>
	public string Post (
		string apiAddress,
		string data,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();
		Debug.Log ("[Post()]");
		Debug.Log ("[apiAddress :" + apiAddress + "]");
		Debug.Log ("[data :" + data + "]");

		string request = apiAddress;

		if (0 < data.Length) {
			this.taskFactory.StartNew (WWWExecutionWithData (TYPE_POST, request, connectionId, data, succeeded, failure));
		} else {
			this.taskFactory.StartNew (WWWExecution (TYPE_POST, request, connectionId, succeeded, failure));
		}

		return connectionId;
	}

	public string Post (
		string apiAddress,
		Dictionary<string,object> parameters,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		string requestParameters = string.Empty;
		if (0 < parameters.Count) {
			requestParameters = MiniJSON.Json.Serialize (parameters);
		}

		if (0 < requestParameters.Length) {
			this.taskFactory.StartNew (WWWExecutionWithData (TYPE_POST, request, connectionId, requestParameters, succeeded, failure));
		} else {
			this.taskFactory.StartNew (WWWExecution (TYPE_POST, request, connectionId, succeeded, failure));
		}

		return connectionId;
	}


	public string PostToJSON (
		string apiAddress,
		Dictionary<string,object> parameters,
		Action<string,Dictionary<string,object>> succeeded,
		Action<string,string> failure)
	{
		string connectionId = Guid.NewGuid ().ToString ();

		string request = apiAddress;

		string requestParameters = string.Empty;
		if (0 < parameters.Count) {
			requestParameters = MiniJSON.Json.Serialize (parameters);
		}

		if (0 < requestParameters.Length) {
			this.taskFactory.StartNew (WWWExecutionWithData (TYPE_POST, request, connectionId, requestParameters, succeeded, failure));
		} else {
			this.taskFactory.StartNew (WWWExecution (TYPE_POST, request, connectionId, succeeded, failure));
		}

		return connectionId;
	}



	/// <summary>
	/// Coroutine for requests without a body. When the WWW finishes, it stores any new cookie, runs
	/// the status check, then calls succeeded with the response text if error is null and failure
	/// with the error text otherwise.
	/// </summary>
	protected IEnumerator WWWExecution(
		int type,
		string url,
		string connectionId,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{

		UnityEngine.WWW www = null;
		if (0 < this.cookie.Length) {
			this.postHeader ["COOKIE"] = this.cookie;
		}

		UnityEngine.WWWForm form = new UnityEngine.WWWForm ();

		switch (type) {
		case TYPE_POST: {
				www = new UnityEngine.WWW (url, form.data, this.postHeader);
				break;
			}
		case TYPE_GET: {
				www = new UnityEngine.WWW (url);
				break;
			}
		}

		// Suspends until the download finishes; the code below runs once the response or error is
		// available.
		yield return www;

		if (www.responseHeaders.Keys.Contains ("SET-COOKIE")) {
			this.cookie = www.responseHeaders ["SET-COOKIE"];
		}

		this.maintenanceCheck (connectionId, www);

		Debug.Log (connectionId + "L:connectionId " + connectionId);

		if (www.error == null) {
			succeeded (connectionId, www.text);
		} else {
			failure (connectionId, www.error);
		}


	}

	/// <summary>
	/// Overload chosen when the success callback takes a dictionary; it builds and sends the
	/// request like the string overload and yields until the request completes.
	/// </summary>
	protected IEnumerator WWWExecution(
		int type,
		string url,
		string connectionId,
		Action<string,Dictionary<string,object>> succeeded,
		Action<string,string> failure)
	{

		Debug.Log ("L:WWWExecution2 " + url);
		UnityEngine.WWW www = null;
		if (0 < this.cookie.Length) {
			this.postHeader ["COOKIE"] = this.cookie;
		}

		UnityEngine.WWWForm form = new UnityEngine.WWWForm ();

		switch (type) {
		case TYPE_POST: {
				www = new UnityEngine.WWW (url, form.data, this.postHeader);
				break;
			}
		case TYPE_GET: {
				www = new UnityEngine.WWW (url);
				break;
			}
		}

		yield return www;
	}



	/// <summary>
	/// Coroutine for requests with a body. The string is encoded as UTF-8 and sent with the shared
	/// headers in both branches, so both type values produce the same request.
	/// </summary>
	protected IEnumerator WWWExecutionWithData (
		int type,
		string url,
		string connectionId,
		string data,
		Action<string,string> succeeded,
		Action<string,string> failure)
	{

		Debug.Log (connectionId + "L:WWWExecutionWithData type is " + type);

		UnityEngine.WWW www = null;

		switch (type) {
		case TYPE_POST: {

				byte[] rawData = this.encoding.GetBytes (data);

				if (0 < this.cookie.Length) {
					this.postHeader ["COOKIE"] = this.cookie;
				}

				www = new UnityEngine.WWW (url, rawData, this.postHeader);
				break;
			}
		case TYPE_GET: {

				UTF8Encoding encoding = new UTF8Encoding ();
				byte[] rawData = encoding.GetBytes (data);

				if (0 < this.cookie.Length) {
					this.postHeader ["COOKIE"] = this.cookie;
				}

				www = new UnityEngine.WWW (url, rawData, this.postHeader);
				break;
			}
		}




		yield return www;

		// A SET-COOKIE header replaces the stored cookie, which later header-carrying requests
		// send back.
		if (www.responseHeaders.Keys.Contains ("SET-COOKIE")) {
			Debug.Log (connectionId + "L:hereComes!3 cookie is!");
			this.cookie = www.responseHeaders ["SET-COOKIE"];
		}



		// The status check runs before the callbacks, so a maintenance, version-up, unauthorized
		// or unknown handler fires first.
		this.maintenanceCheck (connectionId, www);

		if (www.error == null) {
			succeeded (connectionId, www.text);
		} else {
			failure (connectionId, www.error);
		}
	}

	/// <summary>
	/// Same flow as the string-callback overload, except that on success the response text is
	/// parsed with MiniJSON.
	/// </summary>
	protected IEnumerator WWWExecutionWithData (
		int type,
		string url,
		string connectionId,
		string data,
		Action<string,Dictionary<string,object>> succeeded,
		Action<string,string> failure)
	{

		UnityEngine.WWW www = null;

		switch (type) {
		case TYPE_POST: {

				byte[] rawData = this.encoding.GetBytes (data);

				if (0 < this.cookie.Length) {
					this.postHeader ["COOKIE"] = this.cookie;
				}    

				www = new UnityEngine.WWW (url, rawData, this.postHeader);
				break;
			}
		case TYPE_GET: {

				Debug.Log (connectionId + "L:GET1");

				UTF8Encoding encoding = new UTF8Encoding ();
				byte[] rawData = encoding.GetBytes (data);

				Debug.Log (connectionId + "L:GET2 /");

				if (0 < this.cookie.Length) {
					this.postHeader ["COOKIE"] = this.cookie;
				}

				Debug.Log (connectionId + "L:GET3");

				www = new UnityEngine.WWW (url, rawData, this.postHeader);

				Debug.Log (connectionId + "L:GET4");
				break;
			}
		}

		yield return www;

		Debug.Log (connectionId + "L:GET5");

		if (www.responseHeaders.Keys.Contains ("SET-COOKIE")) {
			Debug.Log (connectionId + "L:hereComes!4 cookie is!");
			this.cookie = www.responseHeaders ["SET-COOKIE"];
		}



		Debug.Log (connectionId + "L:GET6 " + www.text + "/");
		Debug.Log (connectionId + "L:GET6.5 " + www.error + "/");

		this.maintenanceCheck (connectionId, www);

		Debug.Log (connectionId + "L:GET7 " + url);


		if (www.error == null) {
			// The as-cast yields null when the parsed value is not a JSON object, for example an
			// array, and that null is passed to succeeded.
			Dictionary<string, object> json = Json.Deserialize (www.text) as Dictionary<string, object>;
			succeeded (connectionId, json);
		} else {
			failure (connectionId, www.error);
		}
	}


	/// <summary>
	/// Works out the response's status code and compares it with the four codes loaded by
	/// MaintenanceController. On a match it finds the MaintenanceController on the object named
	/// FWObject and calls the matching Run method. The code stays "0" when no status can be found.
	/// </summary>
	private void maintenanceCheck(string connectionId, UnityEngine.WWW www)
	{
		string code = "0";
		if (www.responseHeaders.Keys.Contains ("STATUS")) {
			code = www.responseHeaders ["STATUS"];
		} else {
			Debug.Log (connectionId + "L:Android, before www.error " + www.error);
			// Without a STATUS header, the status line may sit under a NULL key; its second
			// space-separated token is taken, so "HTTP/1.1 503 Service Unavailable" gives "503",
			// which is kept only if it parses as an integer.
			if (www.responseHeaders.Keys.Contains ("NULL")) {
				string statusWithError = www.responseHeaders ["NULL"];
				string codeWithError = statusWithError.Split (' ') [1];
				Debug.Log (connectionId + "L:codeWithError " + codeWithError);
				int statusCode;
				bool result = int.TryParse (codeWithError, out statusCode);
				if (result) {
					code = codeWithError;
				}
			}
		}

		// Comparisons are plain string equality, so the status text must match the configured code
		// exactly. The four checks are independent ifs, so configured codes that are equal would
		// trigger more than one handler.
		if (code == MaintenanceController.CODE_MAINTENANCE) {
			// FWObject must exist and carry a MaintenanceController, or this lookup throws.
			MaintenanceController script = UnityEngine.GameObject.Find ("FWObject").GetComponent<MaintenanceController> ();
			script.RunMaintenance ("maintenance");
		}
		if (code == MaintenanceController.CODE_VERSIONUP) {
			MaintenanceController script = UnityEngine.GameObject.Find ("FWObject").GetComponent<MaintenanceController> ();
			script.RunVersionup ("update");
		}
		if (code == MaintenanceController.CODE_UNAUTHORIZED) {
			Debug.Log (connectionId + "L:CODE_UNAUTHORIZED");

			MaintenanceController script = UnityEngine.GameObject.Find ("FWObject").GetComponent<MaintenanceController> ();

			Debug.Log (connectionId + "L:start authorize for re-sign");
			script.RunUnauthorized ("unauthorized");
		}
		if (code == MaintenanceController.CODE_UNKNOWN) {
			Debug.Log (connectionId + "L:CODE_UNKNOWN");

			MaintenanceController script = UnityEngine.GameObject.Find ("FWObject").GetComponent<MaintenanceController> ();

			script.RunUnknown ("unknown");
		}

	}
}
