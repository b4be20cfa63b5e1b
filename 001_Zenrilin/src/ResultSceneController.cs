/*
 * Drives the quest result scene. EnableScene computes battle KPIs, queues a quest-clear request
 * plus user, equipped-character and KPI requests, and runs them. On success it gathers the asset
 * bundles for dropped characters and reward items and preloads them. It then waits for the global
 * menu scene to be active and pushes the result counter panel. Sound effects and the area
 * background load alongside the requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenrilin;
using Assets.Common.Scripts.Core;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel;

/*
 * 例)リザルトシーン
 */

/// <summary>
/// リザルトシーンコントローラー
/// </summary>
public class ResultSceneController : SceneController
{
    [SerializeField]
    UITexture back_ground;

    /// <summary>
    /// シーン活性化時処理
    /// </summary>
    public override void EnableScene()
    {
        base.EnableScene();

        Singleton<ServerDataController>.Instance.InitConnectionList();

        //BattleKPI を計算
        Singleton<BattleDataMining>.Instance.BattleKPI();

        // サーバー通信開始
        UserinfoConnection userinfoConnection = new UserinfoConnection();
        ActionListener userBaseDataListener = userinfoConnection.GetActionListenerUserBaseData();
        ActionListener userEquipCharacterDataDataListener = userinfoConnection.GetActionListenerUserEquipCharacterData();

        ActionListener battleKpiDataListener = new QuestConnection().GetActionListenerBattleKpi();
        // Uses the quest start id held in master data, so QuestStart must be filled before this
        // scene is enabled.
        ActionListener clearListener = new QuestConnection().GetActionListenerClear(Singleton<SystemManager>.Instance.masterData.QuestStart.QuestStartId);

        //クエストクリアを送信
        Singleton<ServerDataController>.Instance.AddActionListener(clearListener, null, null);

        //成功後の処理
        Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[] { userBaseDataListener, userEquipCharacterDataDataListener, battleKpiDataListener },

            //AssetBundle先行読み込み
            () =>
            {
                // Collects the bundle names to preload before moving on, reading the drop and
                // reward lists from QuestClear in master data.
                var bundleNames = new List<string>();

                var dropCharacters = Singleton<SystemManager>.Instance.masterData.QuestClear.DropCharacters;
                if (dropCharacters.Any())
                {
                    // Each dropped character adds both its icon and full-body bundles, taken from
                    // the distinct character masters for the dropped equip ids.
                    var characters = MasterDataSelecter.GetCharacterMasterDistinct(dropCharacters.Select(x => x.EquipId).ToArray());
                    bundleNames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, characters));
                    bundleNames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, characters));
                }

                var rewardItems = Singleton<SystemManager>.Instance.masterData.QuestClear.RewardItems;
                if (rewardItems.Any())
                {
                    // Holds reward bundle names already handled, so a later reward with the same
                    // name is skipped; drop-character names are not checked against it.
                    var loadedNames = new List<string>();
                    var converter = new ConvertItem();

                    foreach (var item in rewardItems)
                    {
                        var bundleName = converter.GetBundleFileName(item.ItemCategory, item.ItemId);
                        if (string.IsNullOrEmpty(bundleName) || loadedNames.Any(x => x == bundleName))
                        {
                            continue;
                        }

                        switch (item.ItemCategory)
                        {
                            // A character reward is looked up by ItemId and adds its icon and full
                            // bundles instead of the converter's name; an unknown id adds nothing,
                            // but its name is still marked as handled.
                            case (int)ItemCategoryType.RewardType.Character:
                                var character = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == item.ItemId);
                                if (character != null)
                                {
                                    bundleNames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, new CharacterMasterViewModel[] { character }));
                                    bundleNames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, new CharacterMasterViewModel[] { character }));
                                }
                                break;
                            default:
                                bundleNames.Add(bundleName);
                                break;
                        }

                        loadedNames.Add(bundleName);
                    }
                }

                // The menu wait starts only after the collected bundles have been preloaded.
                Singleton<SystemManager>.Instance.AssetBundlePreLoad(bundleNames.ToArray(), () =>
                {
                    StartCoroutine(GlobalMenuSceneWait());
                });
            },
            //失敗後の処理
            () =>
            {
                // On failure only a log is written, and the scene never reaches the panel from
                // here.
                Debug.Log("ResultSceneController Error");
            });

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));

        //SE読み込み
        Singleton<SoundController>.Instance.Effect.Initialize();
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Quest);

        SetStageImage();

    }

    /// <summary>
    /// GlobalMenuSceneの読み込みを待つ
    /// </summary>
    IEnumerator GlobalMenuSceneWait()
    {
        //sceneManager非同期読み込みシーン追加
        GlobalMenuSceneController gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // If the global menu scene is already loaded, Init runs at once; otherwise the scene is
        // added and polled each frame until its controller exists and reports active.
        if (gm == null)
        {
            Singleton<SceneManager>.Instance.AddAsynchronusScene("GlobalMenuScene");

            while (true)
            {
                gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
                if (gm != null && gm.isActive)
                {
                    break;
                }

                yield return 0;
            }
        }

        Init();
    }

    /// <summary>
    /// UI の Initialize
    /// </summary>
    void Init()
    {

        ResultCounterPanelManager panel = sceneUI.Push<ResultCounterPanelManager>("UI_Panel_ResultCounter", 1);
        panel.Init();
    }

    void SetStageImage()
    {
        var masterData = Singleton<SystemManager>.Instance.masterData;
        // Loads the selected stage's area background by name, e.g. BgId 3 loads Bg_AreaBg_3.
        var areaViewModel = masterData.QuestAreaMaster.FirstOrDefault(x => x.AreaId == Singleton<SystemManager>.Instance.selectStage.AreaId);
        int area_id = areaViewModel.BgId;

        // Cleared first so the previous background is not shown while loading; on failure the
        // texture stays empty and the name is logged.
        back_ground.mainTexture = null;
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Bg_AreaBg_" + area_id,
            (string succeeded, Texture tex) =>
            {
                back_ground.mainTexture = tex;
            },
            (string failed, string reason) =>
            {
                Debug.LogError(failed + ":" + reason + " Bg_AreaBg_" + area_id);
            }, false));
    }
}
