/*
 * When enabled, this scene controller pushes the animation result panel and fills it through Init.
 */
using UnityEngine;
using Zenrilin.Core.Logic;
using Zenrilin.Core.ViewModel.Fusion;

public class AnimationResultSceneController : SceneController
{

	public override void EnableScene()
	{
		base.EnableScene();

		AnimationResultPanelManager animationResult = sceneUI.Push<AnimationResultPanelManager>("UI_Panel_AnimationResult", 1);
		animationResult.Init();
	}
}
