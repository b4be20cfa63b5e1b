/*
 * Base for party member icons: Init stores the equipped character and looks up its element in the
 * character master. The three color getters map that cached element to a fixed color. Subclasses
 * override Init, call it through base, and then use GetLvColor for the outline of their level
 * label.
 */
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using UnityEngine;


public class PartyCharactersIconBase : MonoBehaviour {

	/// <summary>
	/// Slot number of this icon in the party; the panels pass it on as the 1-based target position.
	/// </summary>
	public int positionId;

	public UserEquipCharacterViewModel equipCharacter {get; protected set;}

	public ZenrilinCode.Element element {get; private set;}

	public virtual void Init(UserEquipCharacterViewModel equipCharacter){
		this.equipCharacter = equipCharacter;

		// First throws if no master row has this CharacterId, so every equipped character needs a
		// master entry. The numeric Element is cast to the enum.
		element = (ZenrilinCode.Element)
		(
			Singleton<SystemManager>.Instance.masterData.CharacterMaster
			.First(x => x.CharacterId == equipCharacter.CharacterId)
		).Element;

	}

	public Color GetLvColor() {
		switch(element) {
		case ZenrilinCode.Element.赤:
			return new Color32(224, 89, 171, 255);
		case ZenrilinCode.Element.緑:
			return new Color32(38, 131, 29, 255);
		case ZenrilinCode.Element.黄:
			return new Color32(179, 112, 6, 255);
		case ZenrilinCode.Element.青:
			return new Color32(32, 141, 171, 255);
		case ZenrilinCode.Element.白:
			return new Color32(111, 106, 67, 255);
		case ZenrilinCode.Element.黒:
			return new Color32(78, 30, 80, 255);
		}
		// Any element outside the six cases falls back to the 赤 color.
		return new Color32(224, 89, 171, 255);
	}

	public Color GetLvColor2() {
		switch(element) {
		case ZenrilinCode.Element.赤:
			return new Color32(252, 157, 195, 255);
		case ZenrilinCode.Element.緑:
			return new Color32(176, 239, 148, 255);
		case ZenrilinCode.Element.黄:
			return new Color32(247, 192, 105, 255);
		case ZenrilinCode.Element.青:
			return new Color32(186, 234, 232, 255);
		case ZenrilinCode.Element.白:
			return new Color32(255, 251, 183, 255);
		case ZenrilinCode.Element.黒:
			return new Color32(228, 186, 234, 255);
		}
		return new Color32(252, 157, 195, 255);

	}

	/// <summary>
	/// Same palette as GetLvColor2, including the 赤 fallback.
	/// </summary>
	public Color GetFinishBlowColor() {
		switch(element) {
		case ZenrilinCode.Element.赤:
			return new Color32(252, 157, 195, 255);
		case ZenrilinCode.Element.緑:
			return new Color32(176, 239, 148, 255);
		case ZenrilinCode.Element.黄:
			return new Color32(247, 192, 105, 255);
		case ZenrilinCode.Element.青:
			return new Color32(186, 234, 232, 255);
		case ZenrilinCode.Element.白:
			return new Color32(255, 251, 183, 255);
		case ZenrilinCode.Element.黒:
			return new Color32(228, 186, 234, 255);
		}
		return new Color32(252, 157, 195, 255);

	}
}
