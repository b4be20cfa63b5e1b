/*
 * Character selection for one party slot. Init reads the party from ButtonPartyChange, fills the
 * list with the current slot marked, works out the cost limit and greys out icons above it.
 * Tapping an allowed icon opens the change panel with stat differences. Init must run before any
 * button press, because HandleButton relies on buttonPartyChange, targetPositionId and limitCost.
 * The back action in the title bar returns to the index or edit screen depending on isIndex.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class PartyEditCharacterSelectPanelManager : UIPanelManager {

	public CharacterListBase characterList;

	public ButtonPartyChange buttonPartyChange {get; private set;}



	public int targetPositionId;

	public bool isIndex;


	protected override void Awake () {

	}

	private void Start () {

	}

	private void Update () {

	}

	/// <summary>
	/// Highest cost a newly chosen character may have: the party cost budget minus the cost of
	/// every member except the one in the target slot.
	/// </summary>
	int limitCost;
	
	protected override void HandleButton(UIWidgetActionButton caller) {

		var icon = caller.gameObject.GetComponent<CharacterIconBase>();
		if(icon != null){

			//編成外でコスト超過のキャラクターは選択できない
			if(!(buttonPartyChange.deckEquips.FirstOrDefault(x=>x.EquipId == icon.equipChara.EquipId) != null)
			   && (icon.charaMaster.Cost > limitCost)){
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonCanNowPuth);
			}else{

				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);					
				var o = sceneUI.Push<PartyEditCharacterChangePanelManager>("UI_Panel_PartyEditCharacterChange", 1);


				// targetPositionId is 1-based, so slot 1 reads index 0.
				UserEquipCharacterViewModel _char = buttonPartyChange.deckEquips[targetPositionId-1];

				int expandHp = 0;
				int expandAtk = 0;
				int expandHeal = 0;

				//編成中のキャラクターが選択されている時は計算を行わない
				if(!(buttonPartyChange.deckEquips.FirstOrDefault(x=>x.EquipId == icon.equipChara.EquipId) != null)){
					// Differences are chosen minus current, e.g. Hp 1200 against 1000 gives +200.
					expandHp = icon.equipChara.Hp - _char.Hp;
					expandAtk = icon.equipChara.Attack - _char.Attack;
					expandHeal = icon.equipChara.Heal - _char.Heal;
				}
				o.init(_char, icon.equipChara, expandHp, expandAtk, expandHeal);

			}

		}
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleSlider(caller);
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleToggle(caller);
	}

	//初期化
	public void Init(int targetPositionId, ButtonPartyChange buttonPartyChange, bool isIndex){

		this.targetPositionId = targetPositionId;
		this.buttonPartyChange = buttonPartyChange;
		this.isIndex = isIndex;

		var equips = buttonPartyChange.userPartys.Select(x=>x.EquipId).ToArray();
		// Only the slot's current equipment goes into the second list passed to characterList.
		var targetEquipId = buttonPartyChange.deckEquips[targetPositionId-1].EquipId;
		var chargeEquips = new[]{targetEquipId};

		characterList.Init(
			equips
			,chargeEquips
		);

		//Deck總コスト挿入時、判定用に現在装備コストを除いた値を用意
		var characterId = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x=>x.EquipId == targetEquipId).CharacterId;
		var targetCost = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x=>x.CharacterId == characterId).Cost;
		// Example: a budget of 50, a party cost of 42 and a target cost of 10 give limitCost 50 -
		// 32 = 18.
		limitCost = Singleton<SystemManager>.Instance.masterData.UserBase.MaxPartyCost - (buttonPartyChange.cost - targetCost);

		foreach(var icon in characterList.charaIcons){

			//コスト制限内か、編成中のキャラクターであれば選択可能として表示する
			bool isSet = (icon.charaMaster.Cost <= limitCost) || (buttonPartyChange.deckEquips.FirstOrDefault(x=>x.EquipId == icon.equipChara.EquipId) != null);

			icon.SetStatus(isSet,false);
		}


		SetGlobalMenu();
	}


	public void SetGlobalMenu()
	{
		var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		gm.SetTitleBar
		(
			"編成キャラ選択"
			,()=>{
				// Pops, then pushes the screen picked by isIndex, which callers set to true from
				// the index screen and false from the edit screen.
				sceneUI.Pop(2);
				if(isIndex){
					var o = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
					o.SetGlobalMenu();
				}else{
					var o = sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit", 1);
					o.SetGlobalMenu();
				}
			}
		);
	}


}
