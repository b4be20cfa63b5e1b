/*
 * Shows gift receipt history. Init fills and repositions the history list, sets a title bar whose
 * back action pops panels and opens and initializes the gift display panel, and shows the record
 * count against a fixed limit of 50.
 */
using UnityEngine;
using System.Linq;

public class GiftHistoryPanelManager : UIPanelManager
{
  [SerializeField]
  private GiftHistoryList giftHistoryList;

  [SerializeField]
  private UILabel sumLabel;

  /// <summary>
  /// Empty override, so the base Awake logic is not run for this panel.
  /// </summary>
  protected override void Awake()
  {

  }

  public void Init()
  {
      giftHistoryList.Init();
      // Repositions immediately; the list's Init also schedules another reposition at the end of
      // the frame.
      giftHistoryList.GridRefrash();

      var SceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
      // タイトルバーの設定
      SceneController.SetTitleBar("受取履歴", () => {
          sceneUI.Pop(2);
          GiftDisPlayPanelManager giftPanel = sceneUI.Push<GiftDisPlayPanelManager>("UI_Panel_GiftDisPlay", 1);
          giftPanel.Init();
      }, null, null);

      Debug.Log("______________________________________________________" + Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGiftHistory.Count().ToString());
      // For 12 history records the label reads "12/50件"; the 50 is fixed text.
      sumLabel.text = string.Format("{0}/50件", Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGiftHistory.Count());

      SceneController.EndInformation();
  }
  protected override void HandleButton(UIWidgetActionButton caller)
  {
      switch (caller.name)
      {
          // A caller with an empty name is ignored; every other name falls through to the base
          // handler.
          case "":
              break;
          default:
              base.HandleButton(caller);
              break;
      }
  }

  protected override void HandleSlider(UIWidgetActionSlider caller)
  {
      switch (caller.name)
      {
          case "":
              break;
          default:
              base.HandleSlider(caller);
              break;
      }
  }

  protected override void HandleToggle(UIWidgetActionToggle caller)
  {
      switch (caller.name)
      {
          case "":
              break;
          default:
              base.HandleToggle(caller);
              break;
      }
  }

}
