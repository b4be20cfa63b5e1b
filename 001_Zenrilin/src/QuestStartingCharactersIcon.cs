/*
 * Party icon that runs the base setup first. For a null character it hides the sprite and level
 * label; otherwise it shows "Lv" plus the level, outlined in the color from GetLvColor.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class QuestStartingCharactersIcon : PartyCharactersIconBase
{
	[SerializeField] private SpriteRenderer charaSprite;
	[SerializeField] private UILabel lvLabel;

	public override void Init(UserEquipCharacterViewModel equipCharacter)
	{
		base.Init(equipCharacter);

		if (equipCharacter == null) {
			charaSprite.gameObject.SetActive(false);
			lvLabel.gameObject.SetActive(false);
			return;
		}

		lvLabel.gameObject.SetActive(true);
		lvLabel.text = "Lv" + string.Format("{0}", equipCharacter.Level);
		lvLabel.effectColor = GetLvColor();
	}

}
