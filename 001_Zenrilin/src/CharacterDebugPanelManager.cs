/*
 * Drives a debug panel for browsing character assets by numeric ID. Init queues server requests,
 * and InitPanel runs once the character master request completes; it collects battle and adventure
 * IDs from the saved asset bundle list and opens the index window. Button handling either steps
 * the ID through one of those two lists or changes which of five windows is active. ChangeWindow
 * then reloads textures or the battle character for whichever window is showing. The text in
 * indexInputID is the state that all of these steps share.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクターデバッグ用 UIPanelManager
/// </summary>
public class CharacterDebugPanelManager : UIPanelManager
{
    /// <summary>表示バージョン</summary>
    [SerializeField]
    private UILabel versionLabel;

    /// <summary>キャラクターIDウィンドウ</summary>
    [SerializeField]
    private GameObject indexWindow;

    /// <summary>キャラクターアイコンウィンドウ</summary>
    [SerializeField]
    private GameObject iconWindow;

    /// <summary>キャラクター立ち絵ウィンドウ</summary>
    [SerializeField]
    private GameObject fullWindow;

    /// <summary>キャラクター戦闘ウィンドウ</summary>
    [SerializeField]
    private GameObject battleWindow;

    /// <summary>キャラクターアドベンチャーウィンドウ</summary>
    [SerializeField]
    private GameObject adventureWindow;

    /// <summary>入力キャラクターID</summary>
    [SerializeField]
    private UIInput indexInputID;

    /// <summary>キャラクターアイコン</summary>
    [SerializeField]
    private UITexture iconTexture;

    /// <summary>キャラクター立ち絵</summary>
    [SerializeField]
    private UITexture fullTexture;

    /// <summary>キャラクターアドベンチャー用テクスチャ</summary>
    [SerializeField]
    private UITexture[] adventureTexture;

    /// <summary>使用キャラ</summary>
    [SerializeField]
    private PartyCharaEntityBase battleChara;

    /// <summary>アニメーションボタン</summary>
    [SerializeField]
    private UIPopupList battlePopupList;

    /// <summary>入力キャラクターID一覧</summary>
    private int[] charaIDs;
    /// <summary>
    /// Adventure character IDs parsed from bundle names. They are kept apart from charaIDs because
    /// the arrow buttons cycle this list while the adventure window is open.
    /// </summary>
    private int[] adventureIDs;
    /// <summary>
    /// Set only at the very end of InitPanel. ChangeBattleAnimation does nothing while this is
    /// false, so animation requests before the ID lists and the panel exist are ignored.
    /// </summary>
    private bool isInit = false;
    
    /// <summary>
    /// Empty override: base Awake is not called for this panel.
    /// </summary>
    protected override void Awake()
    {
	}

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
	}

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // The connection list is prepared before any action listener is added. The login and
        // master requests below are queued on this same controller and run only after
        // ExecuteThread is started.
        var sd = Singleton<ServerDataController>.Instance;
        sd.InitConnectionList();
        // A user ID of zero is treated as not logged in, so a start-up login is queued here, ahead
        // of the master request.
        if (Singleton<SystemManager>.Instance.UserSetting.UserId == 0)
        {
            var loginApi = new LoginConnection();
            var login = loginApi.ApplicationStartLogin(Singleton<SystemManager>.Instance.UserSetting);
            sd.AddActionListener(login);
        }
        var masterConnection = new MasterConnection();
        var masterCharacterAction = masterConnection.GetActionListenerCharacterMaster();
        // InitPanel is passed as the completion callback, so the panel is built only after the
        // character master has loaded. InitBattleWindow later reads that master.
        sd.AddActionListener(masterCharacterAction, InitPanel);
        // Runs the queued actions as a coroutine owned by this panel.
        StartCoroutine(sd.ExecuteThread());
    }

    public void InitPanel()
    {
        // GlobalMenuSceneController の取得
        var gmsc = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // GetSceneController returns null when no global menu controller exists, and then nothing
        // is ended.
        if (gmsc != null)
        {
            // GlobalMenuSceneController の終了
            gmsc.EndAll();
        }

        versionLabel.text = "BundleVersion:" + AssetBundleSettings.SavedAssetBundleList.GetListVersion();
        //アセットバンドル名からID取得
        var battleIDs = new List<int>();
        var adventureIDList = new List<int>();
        // Scans every saved bundle name. For example, Character_Battle_1203.unity3d becomes 1203
        // in battleIDs, and Character_Adventure_1203.unity3d becomes 1203 in adventureIDList.
        // Names whose remainder is not an integer are skipped.
        foreach (var data in AssetBundleSettings.SavedAssetBundleList.AssetBundles)
        {
            // This is a Contains test, not a prefix test. Because of the else-if, a name matching
            // the battle pattern never reaches the adventure branch.
            if (data.bundleName.Contains("Character_Battle_"))
            {
                var id = data.bundleName.Replace("Character_Battle_", string.Empty).Replace(".unity3d", string.Empty);
                int battleId;
                if (int.TryParse(id, out battleId))
                {
                    battleIDs.Add(battleId);
                }
            }
            else if (data.bundleName.Contains("Character_Adventure_"))
            {
                var id = data.bundleName.Replace("Character_Adventure_", string.Empty).Replace(".unity3d", string.Empty);
                int adventureId;
                if (int.TryParse(id, out adventureId))
                {
                    adventureIDList.Add(adventureId);
                }
            }
        }
        charaIDs = battleIDs.ToArray();
        adventureIDs = adventureIDList.ToArray();
        // Shows the first battle ID. First throws on an empty array, so at least one battle bundle
        // name must parse.
        indexInputID.value = charaIDs.First().ToString();
        // Opens the index window; isInit becomes true only after this.
        ChangeWindow(indexWindow);
        isInit = true;
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        // Buttons are told apart by their GameObject name. Names not listed here fall through to
        // base.HandleButton.
        switch (caller.name)
        {
            /// キャラクターを増やす。
            case "IndexButton_Right":
                // アドベンチャーアニメタブでなければ
                if (!adventureWindow.activeSelf)
                {
                    // Outside the adventure window the arrows cycle battle IDs; with it open they
                    // cycle adventure IDs, because the two lists can differ.
                    AddIndex(1);
                }
                else
                {
                    AddAdventureIndex(1);
                }
                // Passing null keeps the current window open and reloads it for the new ID.
                ChangeWindow(null);
                return;
            /// キャラクターを減らす。
            case "IndexButton_Left":
                // アドベンチャーアニメタブでなければ
                if (!adventureWindow.activeSelf)
                {
                    AddIndex(-1);
                }
                else
                {
                    AddAdventureIndex(-1);
                }
                ChangeWindow(null);
                return;
            /// キャラクターの顔アイコン表示
            case "IndexButton_Icon":
                ChangeWindow(iconWindow);
                return;
            /// キャラクターの立ち絵表示
            case "IndexButton_Full":
                ChangeWindow(fullWindow);
                return;
            /// キャラクターの戦闘用アニメ、テクスチャ表示
            case "IndexButton_Battle":
                ChangeWindow(battleWindow);
                return;
            /// キャラクターのフィールド用アニメ、テクスチャ表示
            case "IndexButton_Adventure":
                ChangeWindow(adventureWindow);
                return;
            /// 戻る
            case "IndexButton_Exit":
                Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
                return;
            /// キャラクター表示ウィンドウを閉じる。
            case "Button_Close":
                ChangeWindow(indexWindow);
                return;
        }
        base.HandleButton(caller);
    }

    private int GetInputID()
    {
        // Throws FormatException if the input field holds anything but an integer. CheckUseID,
        // CheckUseAdventureID and InitBattleWindow all inherit this.
        return int.Parse(indexInputID.value);
    }

    /// <summary>
    /// IDが登録されているかチェック。
    /// </summary>
    /// <returns>登録されているIDの番号</returns>
    private int CheckUseID()
    {
        // Linear search with no early exit, so if an ID appears twice the later index is returned.
        // A result of -1 means the ID is not in the list.
        int index = -1;
        int num = GetInputID();
        for (int i = 0; i < charaIDs.Length; i++)
        {
            if (charaIDs[i] == num)
            {
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// アドベンチャー用IDが登録されているかチェック。
    /// </summary>
    /// <returns>登録されているIDの番号</returns>
    private int CheckUseAdventureID()
    {
        // Same search as CheckUseID, but over adventureIDs.
        int index = -1;
        int num = GetInputID();
        for (int i = 0; i < adventureIDs.Length; i++)
        {
            if (adventureIDs[i] == num)
            {
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// キャラクターを切り替える
    /// </summary>
    private void AddIndex(int value)
    {
        // Steps to the neighbouring ID with wraparound. With charaIDs {101, 205, 310}: 205 and +1
        // gives index 2 (310); 310 and +1 gives 3, which wraps to 0 (101); 101 and -1 gives -1,
        // which wraps to 2 (310). An ID that is not in the list jumps to index 0 whichever arrow
        // is pressed.
        int num = CheckUseID();
        if (num == -1)
        {
            num = 0;
        }
        else
        {
            num += value;
        }
        // Callers pass only +1 or -1, so the only out-of-range results are -1 and Length.
        if (num == -1)
        {
            num = charaIDs.Length - 1;
        }
        else if (num >= charaIDs.Length)
        {
            num = 0;
        }
        indexInputID.value = charaIDs[num].ToString();
    }

    /// <summary>
    /// アドベンチャー用キャラクターを切り替える
    /// </summary>
    private void AddAdventureIndex(int value)
    {
        // Same wraparound as AddIndex, but over adventureIDs. The result is written back to the
        // same input field that the battle list uses.
        int num = CheckUseAdventureID();
        if (num == -1)
        {
            num = 0;
        }
        else
        {
            num += value;
        }
        if (num == -1)
        {
            num = adventureIDs.Length - 1;
        }
        else if (num >= adventureIDs.Length)
        {
            num = 0;
        }
        indexInputID.value = adventureIDs[num].ToString();
    }

    /// <summary>
    /// 入力キャラクターのIDチェック
    /// </summary>
    public void CheckInputID()
    {
        // Reloads the currently open window for the ID now in the input field, without switching
        // windows.
        ChangeWindow(null);
    }

    /// <summary>
    /// キャラクターデバッグパネル変更
    /// </summary>
    private void ChangeWindow(GameObject obj)
    {
        // A non-null argument activates only the matching window and hides the other four. Null
        // leaves every window's active state unchanged.
        if (obj != null)
        {
            indexWindow.SetActive(indexWindow == obj);
            iconWindow.SetActive(iconWindow == obj);
            fullWindow.SetActive(fullWindow == obj);
            battleWindow.SetActive(battleWindow == obj);
            adventureWindow.SetActive(adventureWindow == obj);
        }

        if (indexWindow.activeSelf)
        {
        }
        // Every window that is active reloads its content; after a non-null switch at most one of
        // these branches runs.
        if (iconWindow.activeSelf)
        {
            InitIconWindow();
        }
        if (fullWindow.activeSelf)
        {
            InitFullWindow();
        }
        if (battleWindow.activeSelf)
        {
            InitBattleWindow();
        }
        if (adventureWindow.activeSelf)
        {
            InitAdventureWindow();
        }
    }

    /// <summary>
    /// アイコンウィンドウ初期化
    /// </summary>
    private void InitIconWindow()
    {
        // すべて削除
        AssetBundleResourceLoader.UnloadAll();
        // アイコン表示
        LoadTextureAssetBundle("Character_Icon_" + indexInputID.value, iconTexture);
    }

    /// <summary>
    /// フルウィンドウ初期化
    /// </summary>
    private void InitFullWindow()
    {
        // すべて削除
        AssetBundleResourceLoader.UnloadAll();
        // 立ち絵表示
        LoadTextureAssetBundle("Character_Full_" + indexInputID.value, fullTexture);
    }

    /// <summary>
    /// バトルウィンドウ初期化
    /// </summary>
    private void InitBattleWindow()
    {
        // すべて削除
        AssetBundleResourceLoader.UnloadAll();
        // キャラクターを指定してバトルで使用するキャラクターを表示

        int characterId = GetInputID();
        //キャラのマスター取得
        CharacterMasterViewModel characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault((x) => x.CharacterId == characterId);
        // Filled from the master row when one matches the input ID.
        EntityData _data;
        if (characterMaster == null)
        {
            // No master row for this ID: the body type and animation set are borrowed from the
            // first master row, but the input ID is kept as both character and sprite ID.
            characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First();
            _data = new EntityData
            {
                character_id = characterId,
                sprite_id = characterId,
                body_type = characterMaster.BodyType,
                animset_id = characterMaster.AnimSetId,
            };
        }
        else
        {
            _data = new EntityData
            {
                character_id = characterMaster.CharacterId,
                sprite_id = characterMaster.SpriteId,
                body_type = characterMaster.BodyType,
                animset_id = characterMaster.AnimSetId,
            };
        }

        // The character is reset before its battle bundle is unloaded and before it is initialised
        // again.
        battleChara.Reset();

        // バトルキャラの場合はAssetBundleが毎回違うから、前回起動した分は解放する
        string assetBundleName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, _data.sprite_id.ToString());
        // UnloadAll has already run above; this additionally unloads the specific CharacterBattle
        // bundle named from sprite_id.
        AssetBundleResourceLoader.UnloadByFileName(assetBundleName);

        // init
        battleChara.Init(19, _data, EntityType.PLAYER, "Player");

        // ボディタイプ2ならtransformを大きくする
        if (_data.body_type == 2)
        {
            // Applies only to body type 2; every other body type keeps whatever scale it already
            // has.
            battleChara.bodyController.transform.localScale = new Vector2(550.0f, 550.0f);
        }

        // Replays the animation currently chosen in the popup on the newly set-up character.
        ChangeBattleAnimation();
    }

    /// <summary>
    /// アドベンチャーウィンドウ初期化
    /// </summary>
    private void InitAdventureWindow()
    {
        // すべて削除
        AssetBundleResourceLoader.UnloadAll();
        // キャラクターを指定してアドベンチャーで使用するテクスチャを表示
        string target = "Character_Adventure_" + indexInputID.value;
        // Clears every slot first, so textures from the previous ID do not remain if the new load
        // fails or returns fewer textures.
        for (int i = 0;i < adventureTexture.Length;i++)
        {
            adventureTexture[i].mainTexture = null;
        }
        // The load coroutine is started through SystemManager's game object rather than this
        // panel.
        Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadAllFromCache<Texture>(
            target,
            (string succeeded, List<Texture> tex) =>
            {
                // Fills only as many slots as both sides allow. For example, 5 loaded textures and
                // 3 slots fill 3; 2 textures and 3 slots fill 2 and leave the third cleared.
                int l = Mathf.Min(tex.Count, adventureTexture.Length);
                for (int i = 0; i < l; i++)
                {
                    adventureTexture[i].mainTexture = tex[i];
                    adventureTexture[i].MakePixelPerfect();
                }
            },
            (string failed, string reason) =>
            {
                // A failure is only logged, and the slots stay cleared.
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + target);
            })
        );
    }

    /// <summary>
    /// Texture2D用AssetBundle読み込み
    /// </summary>
    /// <param name="url">キー</param>
    /// <param name="texture">Texture</param>
    private void LoadTextureAssetBundle(string url, UITexture texture)
    {
        // Cleared before the load, so a failed load leaves the widget empty instead of showing the
        // previous character.
        texture.mainTexture = null;
        Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
            url,
            (string succeeded, Texture tex) =>
            {
                // MakePixelPerfect resizes the widget to the size of the loaded texture.
                texture.mainTexture = tex;
                texture.MakePixelPerfect();
            },
            (string failed, string reason) =>
            {
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + url);
            })
        );
    }

    /// <summary>
    /// 戦闘キャラのアニメーションをボタン割り当て
    /// </summary>
    public void ChangeBattleAnimation()
    {
        // Requests made before InitPanel has finished are dropped here.
        if (!isInit)
        {
            return;
        }
        StartCoroutine(AnmCoroutine());
    }
    public IEnumerator AnmCoroutine()
    {
        // The loop polls once per frame until the body controller reports that it is initialized.
        bool isEntity = true;
        // Waits until the body is initialised; yielding the animation controller waits one frame.
        while (battleChara.bodyController.initialized != isEntity)
        {
            yield return null;
        }
        yield return battleChara.entityAnimController;

        // Plays the clip named by the popup's current value. Any other value leaves the animation
        // as it is.
        switch (battlePopupList.value)
        {
            case "Idle":
                battleChara.entityAnimController.Idle();
                break;
            case "Win":
                battleChara.entityAnimController.Win();
                break;
            case "Lose":
                battleChara.entityAnimController.Lose();
                break;
            case "Run":
                battleChara.entityAnimController.Run();
                break;
            case "Attack":
                battleChara.entityAnimController.Atk();
                break;
            case "Damage":
                battleChara.entityAnimController.Dmg();
                break;
        }
    }
	}
