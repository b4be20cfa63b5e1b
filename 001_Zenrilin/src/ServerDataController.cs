/*
 * Queues groups of API requests and runs them in order in a coroutine. Each group's requests are
 * posted together and awaited until every reply is in, and a failed group shows an error dialog.
 * AddActionListener and AddActionListeners append ThreadAction groups. ExecuteThread sets
 * EntryConnection and waits until SuccessConnection and FailedConnection together cover the group.
 * Replies reach FinalyAction after DecordAction, which fills those lists and calls each listener's
 * handlers. A failed group stops the run but stays unfinished, so Retry resumes at that group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Common.Scripts.Const;
using EncriptControlLibrary;
using Zenrilin;
using MiniJSON;
using UnityEngine;

public class ServerDataController : Singleton<ServerDataController>
{
    /// <summary>
    /// Groups in queued order. ExecuteThread walks a snapshot of this list, and FinalyAction
    /// searches all of it to match a reply Id to its listener.
    /// </summary>
    private List<ThreadAction> ThreadConnection { get; set; }
    /// <summary>
    /// The group being waited on; FinalyAction reads it to mark the group's remaining listeners
    /// failed.
    /// </summary>
    private ThreadAction EntryConnection { get; set; }
    /// <summary>
    /// Listeners of the current group whose reply had Code 0; cleared before each group is posted.
    /// </summary>
    private List<ActionListener> SuccessConnection { get; set; }
    private List<ActionListener> FailedConnection { get; set; }

    /// <summary>
    /// Called before each group is posted, so every request carries the JSON content type and the
    /// user's authentication value.
    /// </summary>
    private void SetAuthHeader()
    {
        var userSetting = Singleton<SystemManager>.Instance.UserSetting;
        Singleton<SystemManager>.Instance.connector.SetPostHeader("Content-Type", "application/json");
        Singleton<SystemManager>.Instance.connector.SetPostHeader("Authorization", userSetting.HeaderAuthenticationValue);
    }

    private readonly List<string> connectionResultSaves = new List<string>();
    /// <summary>
    /// Wait handed to the loading screen by the last ExecuteThread call; ExecuteForcing and Retry
    /// reuse it, and it is 0 until the first call.
    /// </summary>
    private float loadingChangeWait = 0;

    public ServerDataController()
    {
        ThreadConnection = new List<ThreadAction>();
        SuccessConnection = new List<ActionListener>();
        FailedConnection = new List<ActionListener>();
        EntryConnection = null;
    }

    /// <summary>
    /// A run already in progress keeps iterating its own snapshot of groups even after the queue is
    /// cleared here.
    /// </summary>
    public void InitConnectionList()
    {
        Debug.Log("InitConnectionList");
        ThreadConnection.Clear();
        SuccessConnection.Clear();
        FailedConnection.Clear();
        EntryConnection = null;
    }

    /// <summary>
    /// 　一つだけしか実行したくないコネクション
    /// </summary>
    public void AddActionListener(ActionListener listener, Action listenerSuccess = null, Action listenerFailed = null)
    {
        // Null completion callbacks become no-op lambdas, so ExecuteThread can invoke them without
        // checks.
        if (listenerSuccess == null)
        {
            listenerSuccess = () => { };
        }
        if (listenerFailed == null)
        {
            listenerFailed = () => { };
        }

        // The single listener becomes a one-element group, so it is awaited, failed and retried
        // like any multi-listener group.
        ThreadConnection.Add(new ThreadAction()
        {
            ActionListeners = new[] { listener },
            ListenersSuccessEnd = listenerSuccess,
            ListenersFailedEnd = listenerFailed,
        });
    }

    /// <summary>
    /// 　複数のコネクションが同時に実行されるリスナー
    /// </summary>
    /// <param name="listenerSuccess">全ての処理が成功したら呼ばれる</param>
    /// <param name="listenerFailed">いずれかの処理が失敗したら呼ばれる</param>
    public void AddActionListeners(ActionListener[] listeners, Action listenerSuccess = null, Action listenerFailed = null)
    {
        if (listenerSuccess == null)
        {
            listenerSuccess = () => { };
        }
        if (listenerFailed == null)
        {
            listenerFailed = () => { };
        }

        ThreadConnection.Add(new ThreadAction()
        {
            ActionListeners = listeners,
            ListenersSuccessEnd = listenerSuccess,
            ListenersFailedEnd = listenerFailed,
        });
    }

    /// <summary>
    /// Starts a run with the wait stored by the previous ExecuteThread call.
    /// </summary>
    public void ExecuteForcing()
    {
        StartCoroutine(ExecuteThread(this.loadingChangeWait));
    }

    public IEnumerator ExecuteThread(float loadingChangeWait = 0.0f)
    {
        // Stored so that Retry and ExecuteForcing start later runs with the same wait.
        this.loadingChangeWait = loadingChangeWait;
        Singleton<LoadingController>.Instance.LoadingOn(loadingChangeWait);

        // Cleared so the first failure of this run is again handled in full by FinalyAction.
        HasError = false;
        Debug.Log("【ConnectionServerData】 Start");

        // With no network nothing is posted. FailedConnection is cleared so the error dialog takes
        // its generic branch. LoadingOffComplete is not reached on this path, and ForceLoadingOff
        // in the dialog code hides the loading screen.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            FailedConnection.Clear();
            PushPouUpConnectionError();
            yield break; ;
        }

        // Iterates a copy, so PushPouUpConnectionError can clear and rebuild ThreadConnection (the
        // Code 1000 case) inside this loop without breaking the enumeration.
        foreach (var th in ThreadConnection.ToArray())
        {
            // Groups finished in an earlier run are skipped, which lets Retry resume at the group
            // that failed.
            if (th.ThreadAllEnd)
            {
                Debug.Log("このスレッドは全て終わっているよ");
                continue;
            }

            SetAuthHeader();

            Debug.Log("【StartConnectionList】 Start");
            // EntryConnection must be set and both lists cleared before posting, because replies
            // handled by FinalyAction add to these lists and read EntryConnection.
            EntryConnection = th;
            SuccessConnection.Clear();
            FailedConnection.Clear();
            Debug.Log("EntryConnection:" + (EntryConnection.ActionListeners.Count()));
            ExecuteActionListeners();
            // Start time for the 45-second timeout checked in the wait loop.
            var start = DateTime.Now;
            // 成功または失敗したコネクションの数と処理予定のコネクションの数が等しくなるまで繰り返し
            while (th.ActionListeners.Count() >
                   SuccessConnection.Count + FailedConnection.Count)
            {
                // タイムアウト
                if (DateTime.Now.Subtract(start) >= TimeSpan.FromSeconds(45))
                {
                    // On timeout every listener without a success is added as failed, so the
                    // counts cover the group and the loop ends at its next check. For example, 3
                    // listeners with 1 success give 1 + 2 = 3.
                    Debug.LogError("Time out!!");
                    Singleton<SystemManager>.Instance.connector.StopAllCoroutines();
                    foreach (var listener in th.ActionListeners)
                    {
                        if (SuccessConnection.All(x => x.Id != listener.Id)) FailedConnection.Add(listener);
                    }
                }
                // In a Unity coroutine this waits one frame between checks.
                yield return 0; ;
            }
            // Every listener must succeed. A 3-listener group with 2 successes and 1 failure takes
            // the failure branch.
            if (SuccessConnection.Count == th.ActionListeners.Count())
            {
                Debug.Log("成功コネクション数:" + SuccessConnection.Count +
                          ", 失敗スレッド数:" + FailedConnection.Count() +
                          ", 元々のスレッド数:" + th.ActionListeners.Count());
                th.ListenersSuccessEnd.Invoke();
                // Marks the group done so later runs skip it; the failure branch leaves it
                // unmarked.
                th.ThreadAllEnd = true;
            }
            else
            {
                Debug.LogError("成功コネクション数:" + SuccessConnection.Count +
                               ", 失敗スレッド数:" + FailedConnection.Count() +
                               ", 元々のスレッド数:" + th.ActionListeners.Count());
                th.ListenersFailedEnd.Invoke();
                // The group's own failure callback has already run when the dialog is built.
                PushPouUpConnectionError();
            }
            // A failed group breaks the loop, so later groups are not posted and stay queued for
            // Retry, and the loading screen is not switched off here.
            if (th.ThreadAllEnd)
                Debug.Log("【StartConnectionList】 End");
            else
                break;
        }

        Singleton<LoadingController>.Instance.LoadingOffComplete();
        Debug.Log("【ConnectionServerData】 End");
    }

    /// <summary>
    /// Posts every listener of the current group back to back without waiting; their replies arrive
    /// later through FinalyAction.
    /// </summary>
    private void ExecuteActionListeners()
    {
        foreach (var action in EntryConnection.ActionListeners.ToArray())
        {
            if (SuccessConnection.All(x => x.Id != action.Id))
            {
                ExecuteActionListener(action);
            }
        }
    }

    /// <summary>
    /// The Id returned by the connector's Post is stored on the listener, so FinalyAction can match
    /// each reply by its connectionId.
    /// </summary>
    private void ExecuteActionListener(ActionListener data)
    {
        var encodeParam = EncordAction(data);
        // A null encoding means serialization gave null or encryption threw. The listener then
        // fails locally with code 9000 and window Type9, and nothing is posted.
        if (encodeParam == null)
        {
            data.Code = 9000;
            data.Message = "予期せぬエラーが発生しました";
            data.WindowType = ErrorControl.WindowTypes.Type9;
            FailedConnection.Add(data);
            Singleton<SystemManager>.Instance.connector.StopAllCoroutines();
            return;
        }
        // Listeners with IsSecret false are posted to DomainSecure and the others to
        // DomainAuthentication.
        var domain = !data.IsSecret ? Singleton<SystemManager>.Instance.UserSetting.DomainSecure : Singleton<SystemManager>.Instance.UserSetting.DomainAuthentication;
        Debug.Log("Domain:" + domain + data.ApiName);
        data.Id = Singleton<SystemManager>.Instance.connector.Post(
            domain + data.ApiName, encodeParam,
            (connectionId, result) =>
            {
                // Both callbacks decode with the listener's IsSecret flag first and pass the
                // transport outcome as the final flag.
                FinalyAction(connectionId, DecordAction(result, data.IsSecret), true);
            },
            (connectionId, result) =>
            {
                FinalyAction(connectionId, DecordAction(result, data.IsSecret), false);
            });
    }

    /// <summary>
    /// Serializes Param when IsSingleParam is set, otherwise Params. With IsSecret the JSON becomes
    /// Base64 of its UTF-8 bytes, otherwise it is AES-encrypted with the user's SecretKey. A null
    /// serialization and an encryption exception both return null.
    /// </summary>
    private string EncordAction(ActionListener data)
    {
        var serializeParam = data.IsSingleParam ? Json.Serialize(data.Param) : Json.Serialize(data.Params);
        Debug.Log("serializeParam:[" + data.ApiName + "] " + serializeParam);
        bool isSecret = data.IsSecret;
        if (serializeParam == null)
        {
            return serializeParam;
        }
        if (isSecret)
        {
            var str = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(serializeParam));
            return str;
        }
        else
        {
            try
            {
                var result = _AES.OpenSSLEncrypt(serializeParam, Singleton<SystemManager>.Instance.UserSetting.SecretKey);
                return result;
            }
            catch (Exception)
            {
                return null;

            }
        }

    }

    /// <summary>
    /// Reverses EncordAction according to the same flag. Only FormatException is caught, and it
    /// returns the reply unchanged, so a body that fails decoding still reaches FinalyAction as raw
    /// text.
    /// </summary>
    public string DecordAction(string result, bool isSecret)
    {
        try
        {
            if (isSecret)
            {
                byte[] dec = Convert.FromBase64String(result);
                Debug.Log("Decording value:" + Encoding.UTF8.GetString(dec));
                return Encoding.UTF8.GetString(dec);
            }
            else
            {
                return _AES.OpenSSLDecrypt(result, Singleton<SystemManager>.Instance.UserSetting.SecretKey);
            }
        }
        catch (FormatException)
        {
            return result;
        }
    }

    /// <summary>
    /// Set by the first failure in a run, so only that failure records error details and stops the
    /// others. Later failing replies in the same run skip the failure branch.
    /// </summary>
    private bool HasError { get; set; }

    /// <summary>
    /// Handles every reply. A listener counts as successful only when the transport succeeded and
    /// the deserialized Code is 0. Otherwise the first failure of the run is recorded and the rest
    /// of the group is failed with it.
    /// </summary>
    private void FinalyAction(string connectionId, string result, bool isSuccess)
    {
        Debug.Log("[FinalyAction] Start");
        try
        {
            // データ受け取ったコネクションを消す前に対象のコネクションを拾い出し
            ActionListener listenerData = null;
            // The loop does not break, so if several listeners share an Id, the last one found is
            // used.
            foreach (var th in ThreadConnection)
            {
                if (th.ActionListeners.Any(x => x.Id == connectionId))
                {
                    listenerData = th.ActionListeners.First(x => x.Id == connectionId);
                }
            }

            // Replies whose Id matches no queued listener, for example after InitConnectionList,
            // are dropped without touching either list.
            if (listenerData == null)
            {
                Debug.Log("ActionListenerが見つかりませんでした:ID=" + connectionId);
                return;
            }

            // Stays a fresh instance when the transport failed or parsing threw, and the error
            // fields copied below then come from it.
            ContentResponse contentResponse = new ContentResponse();
            bool hasSuccess = false;
            if (isSuccess)
            {
                Debug.Log("[FinalyAction] isSuccess");
                try
                {
                    contentResponse = Assets.Common.Scripts.Util.JsonUtil.DeserializeJsonData<ContentResponse>(result);
                    // The Success handler runs before the listener is counted, so its effects
                    // exist once ExecuteThread sees the group complete. If the handler throws, the
                    // catch below leaves hasSuccess false and the listener goes down the failure
                    // path.
                    if (contentResponse.Code == 0)
                    {
                        Debug.Log("FinalyAction Success" + listenerData.ApiName + ", " + result);
                        SaveConnectionActionResultJson(listenerData, result);
                        listenerData.Success.Invoke(connectionId, result);
                        SuccessConnection.Add(listenerData);
                        hasSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    Debug.Log("FinalyAction Failed Exception" + ex.Message + ", " + ex.StackTrace);
                }
            }

            // A transport failure, a nonzero code, an unparsable body or a throwing Success
            // handler all arrive here, but only the first of them in a run.
            if (!hasSuccess && !HasError)
            {
                Debug.Log("FinalyAction Failed :" + result);
                listenerData.Failed.Invoke(connectionId, result);
                listenerData.Code = contentResponse.Code;
                listenerData.Message = contentResponse.Message;
                listenerData.WindowType = contentResponse.WindowType;
                FailedConnection.Add(listenerData);
                HasError = true;
                // Stops the connector's coroutines and fails every listener of the group not yet
                // successful, which ends ExecuteThread's wait at once. The Contains check keeps
                // this listener from being added twice.
                Singleton<SystemManager>.Instance.connector.StopAllCoroutines();
                foreach (var listener in EntryConnection.ActionListeners)
                {
                    if (SuccessConnection.All(x => x.Id != listener.Id) && !FailedConnection.Contains(listener)) FailedConnection.Add(listener);
                }

            }
        }
        catch (Exception ex)
        {
            // If an exception lands here before the listener joins either list, the group is
            // closed only by the 45-second timeout.
            Debug.LogError("FinalyAction Error " + ex);
        }
        Debug.Log("[FinalyAction] End");

    }

    /// <summary>
    /// Reruns the queue with the stored wait; finished groups are skipped, and after a Code 1000
    /// failure the queued login runs first.
    /// </summary>
    public void Retry()
    {
        Debug.Log("リトライします。");
        StartCoroutine(ExecuteThread(this.loadingChangeWait));
    }

    /// <summary>
    /// Builds the modal error dialog from the first entry in FailedConnection; its Code and
    /// WindowType choose the text and buttons.
    /// </summary>
    private void PushPouUpConnectionError()
    {
        Debug.LogError("PushPouUpConnectionError");

        // Loading and the fade panel are turned off before the dialog is inserted.
        Singleton<LoadingController>.Instance.ForceLoadingOff();

        SceneController.sharedUI.Find<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut").NoActive();
        var communicationErrorManagerUi = SceneController.sharedUI.Insert<SimpleStrongPanelManagerUI>("UI_Panel_SimpleStrongPanel", 220, 1);

        // An empty list comes from the offline check and carries no server details, so a generic
        // dialog offers Retry or a change to TitleScene.
        if (FailedConnection.Count == 0)
        {
            communicationErrorManagerUi.Init("通信に失敗しました。\n電波状況の良いところで\nリトライしてください。", "リトライ", () =>
            {
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                this.Retry();
            }, "タイトルへ", () =>
            {
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                RemovOtherPanel();
                Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
            });
            return;
        }

        // どうしてもServerから0を返されてしまうケースがあるので。。。
        if (FailedConnection[0].Code == 0)
        {
            // Code 0 here means no server error was received (transport failure, unparsed body or
            // timeout). It is shown as 408 with the Type2 retry-or-title buttons.
            FailedConnection[0].Code = 408;
            FailedConnection[0].Message = "通信に失敗しました。[br]電波状況の良いところで[br]リトライしてください。";
            FailedConnection[0].WindowType = ErrorControl.WindowTypes.Type2;
        }
        else if (FailedConnection[0].Code == 1000)
        {
            //ここに来た時は通信中にログインに失敗したケース
            //ログインをしてからの再度リトライを実装する
            var lostList = ThreadConnection.Where(x => !x.ThreadAllEnd).ToArray();
            // Rebuilds the queue with a login request first, then each unfinished group with its
            // original callbacks; finished groups are dropped. Since groups run in order, Retry
            // logs in before resuming.
            ThreadConnection.Clear();
            AddActionListener(new LoginConnection().ApplicationStartLogin(Singleton<SystemManager>.Instance.UserSetting));
            foreach (var action in lostList)
            {
                AddActionListeners(action.ActionListeners, action.ListenersSuccessEnd, action.ListenersFailedEnd);
            }
            FailedConnection[0].Message = "通信に失敗しました。[br]電波状況の良いところで[br]リトライしてください。";
            FailedConnection[0].WindowType = ErrorControl.WindowTypes.Type2;
        }

        var message = FailedConnection[0].Message;
        message = new Assets.Common.Scripts.Core.ConvertItem().ConvertSymbol(message);

        // Type1 offers only the title scene. Type2 offers retry or title. Type3 offers retry only.
        // Type4 only closes. Type5 offers retry or close. Type6 shows fixed text with a store
        // link, ignoring the server message. Type7 offers shop or close. Any other type, including
        // Type9 from local encoding failures, quits.
        switch (FailedConnection[0].WindowType)
        {
            case ErrorControl.WindowTypes.Type1:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "タイトルへ", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    RemovOtherPanel();
                    Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
                }, null, null);
                break;
            case ErrorControl.WindowTypes.Type2:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "リトライ", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                    this.Retry();
                }, "タイトルへ", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    RemovOtherPanel();
                    Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
                });
                break;
            case ErrorControl.WindowTypes.Type3:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "リトライ", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                    this.Retry();
                }, null, null);
                break;
            case ErrorControl.WindowTypes.Type4:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "閉じる", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                    // Closing only removes the dialog, so the failed group stays queued until
                    // Retry or ExecuteThread runs again.
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                }, null, null);
                break;
            case ErrorControl.WindowTypes.Type5:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "リトライ", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                    this.Retry();
                }, "閉じる", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                });
                break;
            case ErrorControl.WindowTypes.Type6:
                communicationErrorManagerUi.Init("新しいバージョンがあります\n\nGoogle Playで\n\nアップデートを行ってください", "更新する", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
                }, null, null);
                break;
            case ErrorControl.WindowTypes.Type7:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "ショップへ", () =>
                {
                    Singleton<SceneManager>.Instance.ChangeScene("ShopScene");
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                }, "閉じる", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                    SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                });
                break;
            default:
                communicationErrorManagerUi.Init(message + "\n[Error:" + FailedConnection[0].Code + "]", "終了する", () =>
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    // Reached by the default branch, which includes Type9 from local encoding
                    // failures.
                    Application.Quit();
                }, null, null);
                break;
        }
    }

    /// <summary>
    /// Every caller changes to TitleScene right after this, so these panels and the error dialog
    /// are removed first.
    /// </summary>
    private void RemovOtherPanel()
    {
        //通信中はキャラ一覧のパネルをリモーブする
        SceneController.sharedUI.Remove<WebViewDialogPanelManager>(2);
        SceneController.sharedUI.Remove<SimplePanelManager>(2);
        SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
        SceneController.sharedUI.Remove<BeginnerLoginPanelManagerUI>(2);
        SceneController.sharedUI.Remove<GachaListPanelManagerUI>(2);
        SceneController.sharedUI.Remove<CharacterDetailInfoSceneManager>(2);
    }

    private void SaveConnectionActionResultJson(ActionListener listener, string response)
    {
    }
}
