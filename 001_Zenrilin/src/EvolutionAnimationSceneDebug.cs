/*
 * Debug starter for the evolution animation. It sets the selected evolution id and a stub
 * evolution result in SystemManager and loads the party sound effects. It then enables the
 * assigned scene controller, which reads that state when it builds the panel.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Fusion;

public class EvolutionAnimationSceneDebug : MonoBehaviour
{
	
    public SceneController sceneController;

    public void EventStart()
    {
        Singleton<SystemManager>.Instance.selectEvolutionId = 2;
        Singleton<SystemManager>.Instance.masterData.EvolutionResult = new FusionResultViewModel
        {
            SuccessLevel = 1,
            EquipId = 592,
        };

        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Party);

        sceneController.EnableScene();

    }
}
