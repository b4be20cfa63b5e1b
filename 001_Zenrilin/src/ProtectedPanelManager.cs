/*
 * Dialog for one pending gift. It shows the gift's title and message built from master data, sizes
 * its background to the message, and offers protect or unprotect, delete and OK buttons. Init
 * picks the gift by id, falling back to the id stored on GiftType, and HandleButton routes button
 * names to the actions. ChangeLockStatus and the delete path queue requests on the shared
 * ServerDataController, refetch the gift list and then update panels through sceneUI and a shared
 * simple dialog. ClickedUserGiftViewModel is set by Init and read by the protect and delete
 * actions, so Init must run before those buttons are handled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts.Core;
using Zenrilin.Core.ViewModel.User;

public class ProtectedPanelManager : UIPanelManager
{
  [SerializeField]
  private UILabel TitleLabel;        // ギフトタイトルラベル
  [SerializeField]
  private UILabel MessageLabel;      // ギフトメッセージラベル
  [SerializeField]
  private UILabel buttonCanleLabel;
  [SerializeField]
  private UILabel buttonProtectedLabel;
  [SerializeField]
  private GameObject LabelMessage;
  [SerializeField]
  private GameObject ContentLable; // 背景長さ判定用
  [SerializeField]
  private UISprite backGroundSprite; // 背景を調整するスプライト
  [SerializeField]
  private UIAnchor bottomAnchor; // 下の幅
  /// <summary>
  /// Background height captured in Awake; each Init sizes the background from it.
  /// </summary>
  private int defaultWindowHeight;
  public int receivedHeight = 30;
  const int ContentLableHeight = 40; // 項目計算に用いるコンテンツの長さ
  UserGiftMailViewModel ClickedUserGiftViewModel; // ProtectedViewModelを格納する変数

  #region テキストの定数
  const string GiftWord_ProtectCancel = "ギフトメッセージの保護を解除しました。";
  const string GiftWord_ProtectExecute = "ギフトメッセージを保護しました。";
  const string GiftWord_IsProtected = "ギフトは保護しています";
  const string GiftWord_DeleteCheck = "このギフトメッセージを削除します。\nよろしいですか？";
  const string GiftButtonName_Execute = "OK";
  const string GiftButtonName_Cancel = "キャンセル";
  const string UI_Panel_Simple = "UI_Panel_Simple";
  const string UI_Panel_GiftDisPlay = "UI_Panel_GiftDisPlay";
  #endregion

  protected override void Awake()
  {
    // Read once before any Init changes the sprite, so repeated Init calls start from the original
    // height instead of piling up growth.
    defaultWindowHeight = backGroundSprite.height;
  }

  /// <summary>
  /// Protectedの初期化
  /// </summary>
  public void Init(long Id = 0)
  {
      // An id of 0 or below, including the default, means the gift id held on GiftType is used.
      // The lookups below use First, so an unknown id, or a category with no gift word, throws
      // InvalidOperationException.
      if(Id <= 0)
      {
        Id = GiftType.ClickedUserGiftViewModelGiftId;
      }

      // ギフトIDが一致するギフトの情報だけ持ってくる
      ClickedUserGiftViewModel = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift.First(x => x.GiftId == Id); // GiftIdが一致するギフトの一部情報
      // 上記の情報について、ギフトカテゴリが一致するギフトの文言情報だけ持ってくる
      var target = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.GiftWord.First(x => x.GiftCategory == ClickedUserGiftViewModel.GiftCategory); // ギフトカテゴリが一致するギフトの残りの情報

      // TitleLabelにGiftTypeのタイトルをセット
      TitleLabel.text = target.GiftTitle;

      // Wordをセットしていく
      string giftWord = target.GiftWord;
      // "{{0}}" is handled before "{0}" because it contains "{0}"; reversing the order would leave
      // "{" and "}" around the inserted params. Each gift item's name is joined with "[br]", so
      // two items A and B give "A[br]B".
      if(giftWord.Contains("{{0}}")){
        List<string> itemList = new List<string>();
        var _convert = new ConvertItem();
        foreach (var giftItem in ClickedUserGiftViewModel.GiftItems)
        {
            itemList.Add(_convert.ConvertItemName(giftItem.ItemCategory, giftItem.ItemId, giftItem.ItemNum,true));
        }
        giftWord = giftWord.Replace("{{0}}", string.Join("[br]", itemList.ToArray()));
      }

      if(giftWord.Contains("{0}")){
        // The gift's params string replaces every "{0}" as is.
        giftWord = giftWord.Replace("{0}", ClickedUserGiftViewModel.GiftParams);
      }
      // Symbol conversion runs after both placeholders are filled, so it also applies to inserted
      // item names and params.
      MessageLabel.text = new ConvertItem().ConvertSymbol(giftWord);

      // メッセージコンテンツの長さを取得し背景長さを定める
      ContentLable.SetActive(true);
      // Uses the printed size of the text just set. With a default of 300, a message printed 120
      // high and font size 24, the height is 300 + 120 - 24 = 396.
      int defaultHeight = defaultWindowHeight + (int)MessageLabel.printedSize.y - MessageLabel.fontSize;

      // 保護をつけたか、解除したか分岐する
      if(ClickedUserGiftViewModel.IsLocked)
      {
        // The delete label is the same in both branches; only the protect button switches between
        // protect and release.
        buttonCanleLabel.text = "削除";
        buttonProtectedLabel.text = "保護解除";
      }
      else
      {
        buttonCanleLabel.text = "削除";
        buttonProtectedLabel.text = "保護";
      }

      // The computed height is applied first, then the bottom anchor is enabled.
      backGroundSprite.height =  defaultHeight;
      bottomAnchor.enabled = true;
    }

    private string GetGiftString(UserGiftItemViewModel usergiftItem)
    {
      return string.Empty;
    }

    /// <summary>
    /// Each known button plays the push sound and returns, so the base handler never sees those
    /// names; any other name goes to the base handler.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Cancel":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                CancleButton();
                return;
            case "Button_Protect":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                ProtectButton();
                return;
            case "Button_Ok":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                OkButton();
                return;
        }
        base.HandleButton(caller);
    }

    /// <summary>
    /// 保護ボタンを押したときに行う処理
    /// </summary>
    public void ProtectButton(){
      // Asks for the opposite of the gift's current lock state.
      ChangeLockStatus(new long[] { ClickedUserGiftViewModel.GiftId }, !ClickedUserGiftViewModel.IsLocked);
    }

    /// <summary>
    /// 削除ボタンを押したときに行う処理
    /// </summary>
    public void CancleButton(){
        // The button named Cancel deletes the gift.
        DeleteGifts(new long[] {ClickedUserGiftViewModel.GiftId});
    }
    /// <summary>
    /// Okを押したときに行う処理
    /// </summary>
    public void OkButton(){
      // The OK button only closes panels through sceneUI; no server request is made.
      sceneUI.Pop(2);
    }


  /// <summary>
  /// ギフトの保護状態を変更する
  /// </summary>
  /// <param name="giftIds"></param>
  public void ChangeLockStatus(long[] giftIds, bool isLock)
  {
      // コネクションの確立
      Singleton<ServerDataController>.Instance.InitConnectionList();
      // Two listeners are queued in this order: the lock change, then a refetch of the gifts; only
      // the refetch carries the success callback.
      GiftConnection giftConnection = new GiftConnection();
      Singleton<ServerDataController>.Instance.AddActionListener(giftConnection.GetActionListenerChangeLockStatus(giftIds, isLock), null, null);
      Singleton<ServerDataController>.Instance.AddActionListener(giftConnection.GetActionListenerGetUserGifts(),
          () =>
    {
              sceneUI.Pop<ProtectedPanelManager>(2); // ギフトメッセージを閉じる
              // The result dialog goes into the shared UI after this panel has been popped.
              var protectedPanel = SceneController.sharedUI.Insert<SimplePanelManager>(UI_Panel_Simple, 102, 1); // ダイアログ

              // The message is chosen from ClickedUserGiftViewModel.IsLocked, not from isLock:
              // true shows the release message, false the protect message.
              if(ClickedUserGiftViewModel.IsLocked){

                  protectedPanel.Init(GiftWord_ProtectCancel, GiftButtonName_Execute,
                  () =>   // OKボタン
                  {
                      Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                      protectedPanel.sceneUI.Pop(2);  // ダイアログを消す
                      // 保護状態をリフレッシュするためにギフトリストを再取得する
                      GiftDisPlayPanelManager giftDisplayPanel = sceneUI.Find<GiftDisPlayPanelManager>(UI_Panel_GiftDisPlay);
                      // Both branches do the same on OK: play the sound, close the dialog, find
                      // the gift display panel, apply the new lock state to its rows, then refresh
                      // it.
                      giftDisplayPanel.GiftRefreshLock(giftIds, isLock);
                      giftDisplayPanel.GiftRefresh();
                  });
              }else{
                  protectedPanel.Init(GiftWord_ProtectExecute, GiftButtonName_Execute,
                      () =>   // OKボタン
                      {
                      Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    protectedPanel.sceneUI.Pop(2);  // ダイアログを消す
                    // 保護状態をリフレッシュするためにギフトリストを再取得する
                    GiftDisPlayPanelManager giftDisplayPanel = sceneUI.Find<GiftDisPlayPanelManager>(UI_Panel_GiftDisPlay);
                    giftDisplayPanel.GiftRefreshLock(giftIds, isLock);
                    giftDisplayPanel.GiftRefresh();
                  });
              }

    }
          , () =>
          {

          });
      // Runs the queued lock change and refetch.
      StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.00f));
  }

  /// <summary>
  /// 与えられたギフトIDのリストに対して削除をかける
  /// </summary>
  /// <param name="giftIds"></param>
  public void DeleteGifts(long[] giftIds)
  {
      // One dialog instance is inserted first and then filled differently for locked and unlocked
      // gifts.
      var canotDeletePanel = SceneController.sharedUI.Insert<SimplePanelManager>(UI_Panel_Simple, 102, 1);
      // A protected gift cannot be deleted: the dialog only reports that it is protected, and no
      // request is sent.
      if(ClickedUserGiftViewModel.IsLocked){
          canotDeletePanel.Init(GiftWord_IsProtected, GiftButtonName_Execute,
          () =>  // 完了ボタン
           {
          Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
          canotDeletePanel.sceneUI.Pop(2); // ダイアログ
          }, null, null, true);
      }else{

      // Confirmation with a delete button and a cancel button; only delete queues the delete
      // request followed by a gift refetch.
      canotDeletePanel.Init(GiftWord_DeleteCheck , GiftButtonName_Execute,
          () =>  // 削除ボタン
          {
              Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
              Singleton<ServerDataController>.Instance.InitConnectionList();
              GiftConnection giftConnection = new GiftConnection();
              Singleton<ServerDataController>.Instance.AddActionListener(giftConnection.GetActionListenerDeleteGift(giftIds), null, null);
              Singleton<ServerDataController>.Instance.AddActionListener(giftConnection.GetActionListenerGetUserGifts(),
                  () =>
                  {
                  // After the refetch succeeds, the gift list is pushed and refreshed, then the
                  // dialog and this message panel are closed.
                  GiftDisPlayPanelManager giftDisPlayPanel = sceneUI.Push<GiftDisPlayPanelManager>(UI_Panel_GiftDisPlay, 1); // ギフトリストを開く
                  giftDisPlayPanel.GiftRefresh();
                  canotDeletePanel.sceneUI.Pop(2); // ダイアログ
                  sceneUI.Pop(2); // ギフトメッセージを閉じる
                  }, null);
              StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.00f));
          }, GiftButtonName_Cancel , () =>
             {
                  Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                  // Cancel does the same panel steps as a finished delete, but without any server
                  // request.
                  GiftDisPlayPanelManager giftDisPlayPanel = sceneUI.Push<GiftDisPlayPanelManager>(UI_Panel_GiftDisPlay, 1); // ギフトリストを開く
                  giftDisPlayPanel.GiftRefresh();
                  canotDeletePanel.sceneUI.Pop(2); // ダイアログ
                  sceneUI.Pop(2); // ギフトメッセージを閉じる
             });
     } // isLockここまで
  }
}
