/*
 * Holds one server API request for the thread manager. It carries the API name, either a single
 * parameter dictionary or an array of them, and success and failure callbacks that each take two
 * strings. The two constructors differ in which parameter field they fill, and each sets
 * IsSingleParam to match, so a consumer checks that flag before reading Param or Params. Neither
 * constructor sets Id, Code, Message or WindowType.
 */
using System;
using System.Collections.Generic;

// ThreadManager用のListenerクラス
public class ActionListener
{
    // コンストラクタ
    public ActionListener(string apiName, Dictionary<string, object> param, Action<string, string> success, Action<string, string> failed = null, bool isSecret = false)
    {
        // 引数のセット
        this.IsSingleParam = true;
        // The single-parameter constructor leaves Params null. IsSingleParam is the only marker of
        // which field holds data.
        this.ApiName   = apiName;
        this.Param     = param;
        this.Success   = success;
        this.Failed    = failed;
        this.IsSecret  = isSecret;
        // String concatenation prints the dictionary and the delegates by their type names, not
        // their contents. A null failed callback prints as an empty string.
        UnityEngine.Debug.Log("ActionListener: " + "apiName:" + apiName + ", param:" + param + ", success:" + success
            + ", failed:" + failed + ", isSecret:" + isSecret);
    }

    // コンストラクタ２
    public ActionListener(string apiName, Dictionary<string, object>[] paramArray, Action<string, string> success, Action<string, string> failed, bool isSecret = false)
    {
        // 引数のセット
        this.IsSingleParam = false;
        // Here the failed callback has no default, so callers must pass it explicitly, though null
        // is still accepted. Param stays null.
        this.ApiName   = apiName;
        this.Params    = paramArray;
        this.Success   = success;
        this.Failed    = failed;
        this.IsSecret  = isSecret;
        UnityEngine.Debug.Log("ActionListener: " + "apiName:" + apiName + ", params:" + paramArray + ", success:" + success
            + ", failed:" + failed + ", isSecret:" + isSecret);
    }

    // リスナーを識別するユニークなID
    public string Id { get; set; }
    // 問い合わせ先のAPI名
    public string ApiName { get; set; }
    // パラメータが単数か並列か
    public bool IsSingleParam { get; set; }
    // 要求するパラメータ (単数) 
    public Dictionary<string, object> Param { get; set; }
    // 要求するパラメータ (並列対応) 
    public Dictionary<string, object>[] Params { get; set; }
    // 作成時に何かあった時用のコード
    public int Code { get; set; }
    // コード詳細 : デバッグ用 真面目には使わない
    public string Message { get; set; }
    // ウィンドウのタイプ
    public int WindowType { get; set; }

    public System.Action<string, string> Success;

    /// <summary>
    /// The first constructor defaults Failed to null, so it has to be null-checked before it is
    /// invoked.
    /// </summary>
    public System.Action<string, string> Failed;

    public bool IsSecret;
}
