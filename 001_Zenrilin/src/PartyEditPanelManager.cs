/*
 * Party edit screen: registers its ButtonPartyChange with SystemManager when inserted, sends the
 * party change on OK and returns to the index. It also opens character select for a tapped slot.
 * Init(deckID) loads a deck and sets the title bar. The bar's back action discards the change
 * before returning to the index with the same deck.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class PartyEditPanelManager : UIPanelManager {

	public ButtonPartyChange buttonPartyChange;

	private int selectPositionId;


	protected override void Awake () {

	}


	protected override void OnInsertStart() {
		base.OnInsertStart();
		// Done on each insert, so SystemManager holds this panel's ButtonPartyChange.
		Singleton<SystemManager>.Instance.buttonPartyChange = buttonPartyChange;
	}

	protected override void HandleButton(UIWidgetActionButton caller) {

		switch (caller.name) {
		case "Button_SetBGM":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o = sceneUI.Push<SongSelectPanelManager>("UI_Panel_SongSelect", 1);

			o.Init();

			return;

		case "Button_OK":	//各キャラ決定

			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// OKAction runs only on success; a failure just logs and leaves the screen as it is.
			buttonPartyChange.ConnectionPartyChange(OKAction, ()=>Debug.Log("ConnectionPartyChange NG--------"));

			return;
		}


		// Named buttons return above, so only other callers reach the slot icon check.
		PartyCharactersIconEdit icon = caller.GetComponent<PartyCharactersIconEdit>();
		if (icon != null) {
		
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			selectPositionId = icon.positionId;
			sceneUI.Pop(2);
			var o2 = sceneUI.Push<PartyEditCharacterSelectPanelManager>("UI_Panel_PartyEditCharacterSelect", 1);

			// false marks the edit screen as the caller, so the select panel's back action returns
			// here.
			o2.Init(icon.positionId, buttonPartyChange, false);

		}

	}


	private void OKAction()
	{
		Debug.Log ("ConnectionPartyChange OK--------");
		sceneUI.Pop(2);
		var o = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
		o.Init();

		return;
	}


	protected override void HandleSlider (UIWidgetActionSlider caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleSlider (caller);

	}


	protected override void HandleToggle (UIWidgetActionToggle caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleToggle (caller);
	}


	//初期化 (initDeckID : 前回参照したデッキ情報があれば設定しておく)
	public void Init(int initDeckID){

		//パーティ初期化
		buttonPartyChange.Init(initDeckID);

		//共通部分更新
		SetGlobalMenu();

	}

	/// <summary>
	/// Redraws the current party without reloading the deck, then resets the title bar.
	/// </summary>
	public void InitPartyUpdate(){

		//パーティ編成更新
		buttonPartyChange.UpdateView();

		//共通部分更新
		SetGlobalMenu();

	}

	public void ChengePassiveskill(int passiveSkillId)
	{
		//パーティ編成更新
		buttonPartyChange.ChangePassiveSkill(passiveSkillId);
	}

	public void SetGlobalMenu()
	{
		var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		gm.SetTitleBar
		(
			"パーティ編成"
			,()=>
			{

				//所持、有効期限判定による、パーティ情報更新
				Singleton<SystemManager>.Instance.DiscardPartyChange(()=>{
					// Runs as the success callback of DiscardPartyChange, which gets null as its
					// second callback.
					sceneUI.Pop(2);
					var o = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
					o.Init(buttonPartyChange.deckID);
				},null);

			}
		);
	}

}
