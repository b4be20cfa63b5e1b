/*
 * Builds the gacha result screen from the mode and results kept in SystemManager. EnableScene
 * first adds the background prefab for the mode. It then pushes either a panel listing all drawn
 * characters or, for a single draw, a detail panel for that character. Each panel's close callback
 * decides the next scene.
 */
using System.Linq;
using UnityEngine;

using Zenrilin.Core.ViewModel.Gacha;

public class GachaResultSceneSceneController : SceneController
{
	// パスメモ:Prefabs/Gacha/
	private const string NORMAL_BG_TEXTURE_PATH = "Prefabs/Gacha/NormalGachaResult_Bg";
	private const string PREMIUM_BG_TEXTURE_PATH = "Prefabs/Gacha/PreGachaResult_Bg";
	
	// プリファブ差込場所
	[SerializeField]
	private GameObject backGroundPanel;
		
    public override void EnableScene()
    {
        base.EnableScene();

        SetBackGround();

        // Tutorial is checked before the result count, so a tutorial draw always gets the list
        // panel. Closing it pops the UI, sets the story id and the next step to the tutorial
        // battle, and opens the story scene.
        if (Singleton<SystemManager>.Instance.GachaMode == GachaIndexPanelManager.Mode.Tutorial)
        {
            GachaGetChactersPanelManager getcharactersPanel = sceneUI.Push<GachaGetChactersPanelManager>("UI_Panel_GachaGetChacters", 1);
            getcharactersPanel.Init(Singleton<SystemManager>.Instance.GachaMode, Singleton<SystemManager>.Instance.GachaResult, () =>{
                getcharactersPanel.sceneUI.Pop(2);
                Singleton<SystemManager>.Instance.selectStoryId = 2;
                Singleton<SystemManager>.Instance.storyNext = StorySceneController.Next.TutorialBattle;
                Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.StoryScene);
            });
        }
        else if (Singleton<SystemManager>.Instance.GachaResult.GachaResults.Length == 1)
        {
            // A single non-tutorial result looks up that result's equip in UserEquipCharacter with
            // First, which throws if the equip is absent. Closing the panel returns to the gacha
            // scene.
            GachaGetCharacterInfoPanelManager getCharacterInfoPanel = sceneUI.Push<GachaGetCharacterInfoPanelManager>("UI_Panel_GachaGetCharacterInfo",1);
            getCharacterInfoPanel.Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == Singleton<SystemManager>.Instance.GachaResult.GachaResults[0].EquipId),true, () =>
            {
                Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.GachaScene);
            });
        }
        else
        {
            // Two or more results, and also zero, land here. Closing the panel returns to the
            // gacha scene.
            GachaGetChactersPanelManager getcharactersPanel = sceneUI.Push<GachaGetChactersPanelManager>("UI_Panel_GachaGetChacters",1);
            getcharactersPanel.Init(Singleton<SystemManager>.Instance.GachaMode, Singleton<SystemManager>.Instance.GachaResult, () =>{
                Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.GachaScene);
            });
        }
    }

	/// <summary>
	/// Normal and Tutorial use the normal prefab at the origin, and Premium and Bonus use the
	/// premium prefab at local position (15, 120). Any other mode logs an error and adds no
	/// background.
	/// </summary>
	public void SetBackGround() {
		string targetPath = null;
		Vector2? targetPosition;
		GameObject instance;

		targetPosition = null;
		
		switch(Singleton<SystemManager>.Instance.GachaMode) {
				
		case GachaIndexPanelManager.Mode.Normal:
		case GachaIndexPanelManager.Mode.Tutorial:// チュートリアルもノーマル
			targetPath = NORMAL_BG_TEXTURE_PATH;
			break;

		case GachaIndexPanelManager.Mode.Premium:
		case GachaIndexPanelManager.Mode.Bonus:// ボーナスはプレミアム
			targetPath = PREMIUM_BG_TEXTURE_PATH;
			targetPosition = new Vector2(15f, 120f);
			break;

		default:
			Debug.LogError ("GachaResultSceneSceneController SetBackGround NotFound");
			return;
		}

		// 背景オブジェクト追加
		instance = NGUITools.AddChild (this.backGroundPanel, Resources.Load<GameObject>(targetPath));

		// A null targetPosition means the origin, and the Vector2 cast to Vector3 leaves z at 0.
		instance.transform.localPosition = (Vector3)((targetPosition == null) ? new Vector2 (0f, 0f) : targetPosition.Value);
	}
}
