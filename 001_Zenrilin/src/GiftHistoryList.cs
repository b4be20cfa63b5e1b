/*
 * Rebuilds a scrollable list of received-gift history rows from master data, newest first, using a
 * pooled row prefab. Awake creates the shared row list and finds the parent UIManager. Init
 * despawns the old rows, spawns and fills one row per history record, then repositions the grid at
 * the end of the frame. GridRefrash repositions the grid at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Zenrilin.Core.ViewModel.User;
/// <summary>
/// ギフトのリスト管理用クラス
/// </summary>
public class GiftHistoryList : ExtendedMonoBehaviour
{
    [SerializeField]
    protected UIScrollView ScrollView;
    [SerializeField]
    protected UIGrid Grid;
    [SerializeField]
    protected SpawnPool Pool;
    [SerializeField]
    protected GiftHistroyType giftHistoryType;

    /// <summary>
    /// 表示しているギフト一覧
    /// </summary>
    protected static List<GiftHistroyType> giftHistoryTypes { get; private set; }

    /// <summary>
    /// 所属しているMenuSceneUIオブジェクト
    /// </summary>
    private UIManager parentSceneUI;

    /// <summary>
    /// 1度だけの初期化処理
    /// </summary>
    protected void Awake()
    {
        giftHistoryTypes = new List<GiftHistroyType>();
        this.parentSceneUI = this.GetComponentInParent<UIManager>();
    }

    /// <summary>
    /// ギフト一覧の初期化
    /// </summary>
    public void Init()
    {
        InitGiftHistoryTypes();
    }


    /// <summary>
    /// ギフト一覧の初期化
    /// </summary>
    public void InitGiftHistoryTypes()
    {
        // Despawning all pooled rows before respawning keeps repeated Init calls from stacking
        // duplicate rows.
        PoolManager.Pools[Pool.poolName].DespawnAll();
        giftHistoryTypes.Clear();

        // With no history records nothing is spawned and the reposition coroutine is not started.
        if (Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGiftHistory.Count() >= 1)
        {
            // 時間順で並び替え
            foreach (var gift in Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGiftHistory.OrderByDescending(x => x.OpenTime))
            {
                var entry = PoolManager.Pools[Pool.poolName].Spawn(giftHistoryType.name);
                // The name uses the count before Add, so the third row becomes GiftType0003.
                entry.name = "GiftType" + string.Format("{0:D4}", giftHistoryTypes.Count + 1);
                entry.localScale = Vector3.one;

                var component = entry.GetComponent<GiftHistroyType>();
                component.Init(gift);

                giftHistoryTypes.Add(component);
            }
            // Started by name, so the string must match the coroutine method's name exactly.
            StartCoroutine("WaiForOnFrame");
        }
    }

    IEnumerator WaiForOnFrame()
    {
        // Waiting for end of frame lets the newly spawned rows exist before the grid lays them
        // out.
        yield return new WaitForEndOfFrame();
        Grid.Reposition();
        ScrollView.ResetPosition();
    }

    /// <summary>
    /// ギフトリストの表示更新処理
    /// </summary>
    public void GridRefrash(){
        Grid.repositionNow = true;
        Grid.Reposition();
        ScrollView.ResetPosition();
    }
}
