/*
 * Party index icon: shows the level, the level-color outline and the attack-range icon for an
 * equipped character, without the edit variant's status panel or its null and repeat checks.
 */
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using UnityEngine;


public class PartyCharactersIconIndex : PartyCharactersIconBase {


	[SerializeField] private UILabel nowLv;

	[SerializeField] private UISprite attackIcon;

	public override void Init(UserEquipCharacterViewModel equipCharacter){
		base.Init(equipCharacter);
		// equipCharacter must not be null here, since its Level is read directly.
		nowLv.text = "Lv" + equipCharacter.Level;
		nowLv.effectColor = GetLvColor();

		int _atkType = 
			(
				Singleton<SystemManager>.Instance.masterData.CharacterMaster
				.First(x => x.CharacterId == equipCharacter.CharacterId)
			)
			.AtkType;

		if(_atkType == 1){
			attackIcon.spriteName = "icon_atk_short";
		}else{
			attackIcon.spriteName = "icon_atk_long";
		}


	}
}
