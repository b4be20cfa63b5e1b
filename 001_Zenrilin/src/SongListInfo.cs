/*
 * Header for the owned-song list: it shows owned versus total passive skills and the current sort
 * name, and it opens the song sort panel. Sort inserts that panel with SortAction as its callback.
 * SortAction re-sorts the scroll view, saves the type to SystemManager and updates the label, so
 * later Init calls use the new type. Awake fills any references not set in the inspector from
 * parent objects.
 */
using UnityEngine;

/// <summary>
/// 楽譜リスト情報メインクラス
/// </summary>
public class SongListInfo : ExtendedMonoBehaviour
{
    /// <summary>
    /// ヘッダサマリー
    /// </summary>
    public UILabel summeryLabel;
    /// <summary>
    /// ソートボタンのテキスト
    /// </summary>
    public UILabel sortLabel;

    /// <summary>
    /// 楽譜リストスクロールビュー
    /// </summary>
    [SerializeField]
    private ScrollViewSongList songList;
    /// <summary>
    /// パネルマネージャ
    /// </summary>
    [SerializeField]
    private UIPanelManager panelManager;

    /// <summary>
    /// Awake
    /// </summary>
    public void Awake()
    {
        // Both fallbacks search this object and its parents, so the row must sit under the list
        // and a panel manager.
        if(songList == null)
        {
            songList = GetComponentInParent<ScrollViewSongList>();
        }
        if(panelManager == null)
        {
            panelManager = GetComponentInParent<UIPanelManager>();
        }
    }

    /// <summary>
    /// 楽譜リスト情報を初期化する
    /// </summary>
    public void Init()
    {
        // The 000 format pads each count to three digits: 7 owned of 120 gives "007/120". Larger
        // counts are shown in full.
        summeryLabel.text = string.Format("{0:000}/{1:000}", Singleton<SystemManager>.Instance.masterData.UserPassiveSkill.Length, Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.Length);
        sortLabel.text = SortEx.ToName(Singleton<SystemManager>.Instance.SongSortType);
    }

	/// <summary>
	/// 楽譜ソート画面へ遷移する
	/// </summary>
	public void Sort()
	{
        //ソートボタン
        SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
	    // This local shadows the field, so the field is reached explicitly through
	    // this.panelManager.
	    SongSortPanelManager panelManager = this.panelManager.sceneUI.Insert<SongSortPanelManager>("UI_Panel_SongSort", 101, 1);
		panelManager.Init(Singleton<SystemManager>.Instance.SongSortType,SortAction);
	}

	/// <summary>
	/// リスト並び替え
	/// </summary>
	/// <param name="type"></param>
	private void SortAction(SortWindow.SortType type)
	{
		// ソート
		this.songList.Sort(type);
		// Saved so the next ScrollViewSongList.Init and this Init start from the chosen type.
		Singleton<SystemManager>.Instance.SongSortType = type;
		this.sortLabel.text = type.ToName();
		Debug.Log("SortType------------------------- = " + type);
    }
}
