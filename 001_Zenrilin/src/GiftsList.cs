/*
 * Builds the scrollable list of the user's pending gifts from master data, spawning one pooled row
 * per gift whose category has a matching gift word. Init despawns old rows and rebuilds, and a
 * coroutine repositions the grid at the end of the frame. GridRefrash repositions at once and
 * queues three user info requests on the shared ServerDataController, then runs them. RefreshLock
 * updates the lock display of rows whose gift id matches.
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
public class GiftsList : ExtendedMonoBehaviour
{
    [SerializeField]
    protected UIScrollView ScrollView;
    [SerializeField]
    protected UIGrid Grid;
    [SerializeField]
    protected SpawnPool Pool;
    [SerializeField]
    protected GiftType giftType;

    /// <summary>
    /// 表示しているギフト一覧
    /// </summary>
    protected List<GiftType> giftTypes { get; private set; }

    // 最後に押されたボタンのListがどこにあるか（こいつで一番最後に選んだボタンを判定する）
    public int GetClickItem {get;set;}

    /// <summary>
    /// 所属しているMenuSceneUIオブジェクト
    /// </summary>
    private UIManager parentSceneUI;


    /// <summary>
    /// 1度だけの初期化処理
    /// </summary>
    protected void Awake()
    {
        giftTypes = new List<GiftType>();
        this.parentSceneUI = this.GetComponentInParent<UIManager>();
    }

    /// <summary>
    /// ギフト一覧の初期化
    /// </summary>
    public void Init()
    {
        InitGiftTypes();
    }


    /// <summary>
    /// ギフト一覧の初期化
    /// </summary>
    private void InitGiftTypes()
    {
        // Clearing the pool and the list first keeps a repeated Init from leaving stale rows.
        PoolManager.Pools[Pool.poolName].DespawnAll();
        giftTypes.Clear();

        if (Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift.Count() >= 1)
        {
            foreach (var gift in Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift)
            {
                // A gift with no gift word for its category gets no row, and names follow
                // giftTypes.Count, so they stay consecutive: if the second gift is skipped, the
                // third gift's row is GiftType0002.
                var giftWord = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.GiftWord.FirstOrDefault(x => x.GiftCategory == gift.GiftCategory);
                if (giftWord != null)
                {
                    var entry = PoolManager.Pools[Pool.poolName].Spawn(giftType.name);
                    entry.name = "GiftType" + string.Format("{0:D4}", giftTypes.Count + 1);
                    entry.localScale = Vector3.one;

                    var component = entry.GetComponent<GiftType>();
                    component.Init(gift, giftWord);

                    giftTypes.Add(component);
                }
            }
            // Started by name, so the string must match the coroutine method's name exactly.
            StartCoroutine("WaiForOnFrame");
        }
    }

    IEnumerator WaiForOnFrame()
    {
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

        // The three requests are queued with null callbacks and then executed by starting
        // ExecuteThread as a coroutine.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        UserinfoConnection userinfoConnection = new UserinfoConnection();
        Singleton<ServerDataController>.Instance.AddActionListener(userinfoConnection.GetActionListenerUserEquipCharacterData(), null, null);
        Singleton<ServerDataController>.Instance.AddActionListener(userinfoConnection.GetActionListenerUserPassiveSkillData(), null, null);
        Singleton<ServerDataController>.Instance.AddActionListener(userinfoConnection.GetActionListenerUserBaseData(), null, null);
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.00f));

    }

    /// <summary>
    /// ギフトの保護状態を更新する
    /// </summary>
    /// <param name="giftIds"></param>
    /// <param name="isLock"></param>
    public void RefreshLock(long[] giftIds, bool isLock)
    {
        foreach (var id in giftIds)
        {
            // Only the first row with the id is updated; ids that match no row are skipped.
            var gift = giftTypes.FirstOrDefault(x => x.currentUserGiftId == id);
            if (gift != null)
            {
                gift.SetLocked(isLock);
            }
        }
    }
}
