/*
 * Checks whether the player's character slots are full before an action. Execute compares the
 * maximum from the user base with the length of the equipped character array. If they are at or
 * over the limit, it opens a panel whose buttons lead to the party or shop scene and returns true.
 * Otherwise it returns false.
 */
using UnityEngine;
using System;

using Zenrilin.Core.ViewModel.User;

public class CharacterMemberCheck
{
	#region メソッド
	private const string TextGacha_CharacterUpperLimit = "キャラの所持数が上限に達しています\n\n「ショップ」でキャラ枠を拡張するか\n「パーティ」でキャラの強化やお別れを\n行って下さい";
	/// <summary>
	/// {0} receives the excess count; the bracketed hex codes are NGUI colour tags.
	/// </summary>
	private const string TextGacha_CharacterLimitOver = "[ffff00]{0}体[ffb478]オーバーしています";
	private const string TextGacha_Goto_Party = "パーティへ";
	private const string TextGacha_Goto_Shop = "ショップへ";
	public bool Execute()
	{
		UserBaseViewModel userbase = Singleton<SystemManager>.Instance.masterData.UserBase;

		int maxNum = userbase.GetMaxCharacterNum();
		int registNum = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.Length;

		// Exactly full shows only the limit message, with no excess line.
		if(maxNum == registNum)
		{
			SetCharaLimitOverWindow(TextGacha_CharacterUpperLimit, null);
			return true;
		}
		else if(maxNum < registNum)
		{
			// Example: a maximum of 100 and 103 registered puts 3 into the excess text.
			SetCharaLimitOverWindow(TextGacha_CharacterUpperLimit, String.Format(TextGacha_CharacterLimitOver, registNum - maxNum));
			return true;
		}

		return false;
	}

	private void SetCharaLimitOverWindow(string message, string overNum)
	{
		var gachaCrystalPanel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101, 1);

		gachaCrystalPanel.Init(message,
		                       TextGacha_Goto_Party, () => {
			// Both buttons play the push sound and pop the panel's UI before changing scene; they
			// differ only in the target scene.
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			gachaCrystalPanel.sceneUI.Pop(2);
			Singleton<SceneManager>.Instance.ChangeScene("PartyScene");
		},
		TextGacha_Goto_Shop,() => {
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			gachaCrystalPanel.sceneUI.Pop(2);
			Singleton<SceneManager>.Instance.ChangeScene("ShopScene");
		}, true, overNum);

	}
	#endregion
}
