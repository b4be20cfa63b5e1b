/*
 * Shadows UnityEngine.Debug under the same name, so unqualified Debug calls in code that imports
 * UnityEngine resolve here. Every output method first checks debug, which is read from the project
 * settings, before forwarding to Unity's console. The Log, LogWarning and LogError variants also
 * pass the message to LogTextWriter, which appends it to a per-user file when logWrite is set.
 * LogTextWriter picks the file through GetFilePath and wraps each write in two ChangeFileAttribute
 * calls: read-only is cleared before the write and set again after it.
 */
using UnityEngine;
using System.IO;
using System.Text;

public static class  Debug  {
	/// <summary>
	/// Read from SystemManager on every call, so a change to the setting takes effect at once; when
	/// false, console output, file output, Break and DrawLine are all skipped.
	/// </summary>
	static bool debug {
		get {
			return Singleton<SystemManager>.Instance.ProjSettings.IsShowLogger ();
		}
	}
	/// <summary>
	/// Gates only the file copy, and it is consulted only after debug has already passed, so the
	/// file is written only when both settings are on.
	/// </summary>
	static bool logWrite {
		get {
			return Singleton<SystemManager>.Instance.ProjSettings.IsSaveLogger();
		}
	}
	public static void Log(object message){
		if (debug) {
			LogTextWriter (message, "Info");
			UnityEngine.Debug.Log(MessageLengthCheck(message));
		}
	}
	public static void LogLannorix(object message){
		if (debug) {
			LogTextWriter (message, "Info");
			// The color tag is console rich text; the file entry written just above gets the plain
			// message.
			UnityEngine.Debug.Log("<color=#5050F0>" + MessageLengthCheck(message) + "</color>");
		}
	}
	public static void LogKitakuni(object message){
		if (debug) {
			LogTextWriter (message, "Info");
			UnityEngine.Debug.Log("<color=#30A050>" + MessageLengthCheck(message) + "</color>");
		}
	}
	public static void Log(object message, Object context){
		if (debug) {
			LogTextWriter (message,"Info");
			UnityEngine.Debug.Log(MessageLengthCheck(message), context);
		}
	}

	public static void WriteLine(object message){
		if (debug) {
			System.Console.WriteLine(message);
		}
	}

	public static void Assert(bool condition, string message){
		if (debug) {
		}
	}

	public static void LogError(object message){
		if (debug) {
			LogTextWriter (message, "Error");
			UnityEngine.Debug.LogError(MessageLengthCheck(message));
		}
	}

	public static void LogError(object message, Object context){
		if (debug) {
			
			LogTextWriter (message, "Error");
			UnityEngine.Debug.LogError(MessageLengthCheck(message), context);
		}
	}
	
	public static void LogWarning(object message){
		if (debug) {
			LogTextWriter (message, "Warn");
			UnityEngine.Debug.LogWarning(MessageLengthCheck(message));
		}
	}
	
	public static void LogWarning(object message, Object context){
		if (debug) {
			LogTextWriter (message, "Warn");
			UnityEngine.Debug.LogWarning(MessageLengthCheck(message), context);
		}
	}

	public static void LogException(object message){
	}
	
	public static void LogException(object message, object contextxt){
	}

	public static void Break(){
		if (debug) {
			UnityEngine.Debug.Break ();
		}
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color){
		if (debug) {
			UnityEngine.Debug.DrawLine(start, end, color);
		}
	}

	/// <summary>
	/// ファイルにログを書き出す
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="errorLevel">Error level.</param>
	static void LogTextWriter(object message,string errorLevel)
	{

		// debugフラグを見てログ出力する/しないを選択
		if(!logWrite) return;

		// Taken once so the hourly file name and the entry's timestamp come from the same instant.
		System.DateTime now = System.DateTime.Now;

		// Without a user setting there is no user id for the folder, so the file entry is dropped;
		// the caller still prints to the console afterwards.
		if( Singleton<SystemManager>.Instance.UserSetting == null ) return;
		string userId = Singleton<SystemManager>.Instance.UserSetting.UserId.ToString();
		
		//出力フォルダ作成
		string folderPath = Application.persistentDataPath +  "/log/"+userId+"/";
		Directory.CreateDirectory(folderPath);
		//logファイル名生成
		string logPath =GetFilePath(folderPath,now);
		//ファイルの属性を書き込み可能に設定
		ChangeFileAttribute(logPath,true);
		//出力
		StreamWriter sw = new StreamWriter(logPath, true, Encoding.GetEncoding("UTF-8"));
		// Each entry is a bracketed timestamp with milliseconds, then the bracketed level, a
		// newline, the message and a blank line.
		sw.WriteLine(now.ToString("[yyyy-MM-dd HH:mm:ss.fff]")+"["+errorLevel+"]\n" + message + "\n");
		sw.Close();
		//ファイルの属性を書き込み禁止に設定
		ChangeFileAttribute(logPath,false);


	}

	/// <summary>
	/// ファイルのパスを得る
	/// </summary>
	/// <returns>The file path.</returns>
	/// <param name="folderName">Folder name.</param>
	/// <param name="now">Now.</param>
	static string GetFilePath(string folderName,System.DateTime now)
	{
		//同じファイルがあるかサーチ
		int i = 0;
		// Files roll per hour. Hour 9 with index 2 gives a name ending in 09Hour_002.log inside
		// the user's folder.
		string fileName = now.ToString ("yyyy-MM-dd_") + string.Format ("{0:00}Hour", now.Hour);
		string path=string.Empty;
		// Returns the first index whose file is missing or still under 20 MB, so once a file is
		// full, writing moves on to the next index.
		while (true) {
			//次のファイル名
			path = folderName + fileName + string.Format("_{0:000}", i) + ".log";
			//nullしかほしくないので、!ないものを渡す。
			if( !File.Exists(path) )
				break;

			//ファイルの容量取得
			FileInfo finfo = new FileInfo(path);
			// Converts bytes to mebibytes: 31457280 bytes gives 30, which fails the check below
			// and advances i.
			float fileSize =(float)finfo.Length / 1024f / 1024f ;

			//容量20MB以下か判定
			//20MB以下なら、何回か繰り返している重複remainか最初から保存しているものだからこのファイルにLogかく
			if(fileSize < 20f){
				break;
			}
			++i;
		}
		return path;
	}

	/// <summary>
	/// ファイルの書き込み属性を変更
	/// </summary>
	/// <param name="filePath">File path.</param>
	/// <param name="canWrite">If set to <c>true</c> can write.</param>
	static void ChangeFileAttribute(string filePath,bool canWrite)
	{
		// A missing file is left alone. On the first write the StreamWriter creates it, and the
		// call after the write then sets it read-only.
		if (File.Exists (filePath)) {
			FileAttributes attributes = File.GetAttributes (filePath);
			//書き込みモードに変更
			if (canWrite && attributes != FileAttributes.Normal) {
				attributes = FileAttributes.Normal;
				File.SetAttributes(filePath,attributes);
				//書き込み禁止に変更
			}else if (!canWrite && (attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly) {
				attributes = FileAttributes.ReadOnly;
				File.SetAttributes(filePath,attributes);
			}
		}
	}

	static string MessageLengthCheck(object message)
	{
		// A null message is printed as "Null". Nothing is shortened here.
		string resultMessage = message == null ? "Null" : message.ToString();
		return resultMessage;
	}
}
