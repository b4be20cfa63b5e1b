/*
 * Party edit icon: on top of the base setup it fills the status panel, level label, attack-range
 * icon and skill name color. It skips all of this when the same character is passed again.
 */
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using UnityEngine;


public class PartyCharactersIconEdit : PartyCharactersIconBase {

	[SerializeField] private CharacterStatusInfo characterStatusInfo;

	[SerializeField] private UILabel nowLv;

	[SerializeField] private UISprite attackIcon;

	public override void Init(UserEquipCharacterViewModel equipCharacter){

		// A null character shows the empty state and clears the earlier cached data.
		if(equipCharacter == null){
			characterStatusInfo.SetNoData();
			this.equipCharacter = null;
		}else if(this.equipCharacter != equipCharacter){
			base.Init(equipCharacter);
			characterStatusInfo.Init(equipCharacter);
			nowLv.text = "Lv" + equipCharacter.Level;
			nowLv.effectColor = GetLvColor();

			int _atkType = 
				(
					Singleton<SystemManager>.Instance.masterData.CharacterMaster
					.First(x => x.CharacterId == equipCharacter.CharacterId)
				)
				.AtkType;

			// AtkType 1 shows the short-range icon; every other value shows the long one.
			if(_atkType == 1){
				attackIcon.spriteName = "icon_atk_short";
			}else{
				attackIcon.spriteName = "icon_atk_long";
			}

			characterStatusInfo.centerSkillNameLabel.color = GetFinishBlowColor();
		}

	}
}
