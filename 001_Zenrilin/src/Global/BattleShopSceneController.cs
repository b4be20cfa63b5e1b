using UnityEngine;

namespace Global
{
	/// <summary>
	/// The crystal shop opened from a lost battle's continue offer. It is loaded beside the battle
	/// (SceneManager.AddAsynchronusScene) and starts at the age check; its panels carry
	/// battle_shop_flg, so they set no title bar and return to the continue offer when done.
	/// </summary>
	public class BattleShopSceneController : SceneController
	{
		public override void EnableScene()
		{
			base.EnableScene();

			YearSelectPanelManager yearSelect = sceneUI.Push<YearSelectPanelManager>("UI_Panel_YearSelect", 1);
			yearSelect.Init();
		}

		/// <summary>
		/// The shop is always unloaded: its callers deactivate it before this call, and a shop that
		/// stayed listed in SceneManager could not be opened again from the next continue offer.
		/// </summary>
		public override void DisableScene(bool clearUI)
		{
			dontKeepInMemory = true;
			base.DisableScene(clearUI);
		}
	}
}
