/*
 * Debug entry point that fills SystemManager with a fixed fusion outcome: five copies of one
 * character id, success level 3, and the first owned equip character as the result. It then loads
 * the party sound effects and enables the scene so FusionAnimationPanelManager.Init can read those
 * values.
 */
using System.Linq;
using UnityEngine;

public class FusionAnimationSceneDebug : MonoBehaviour {
    public SceneController sceneController;

    /// <summary>
    /// Animation の開始便宜上、startから
    /// </summary>
    public void EventStart() {
        var id  = new[] { 10080101, 10080101,10080101,10080101,10080101 };
        Singleton<SystemManager>.Instance.selectFusionCharacterIds = id;
        Singleton<SystemManager>.Instance.masterData.FusionResult = new Zenrilin.Core.ViewModel.Fusion.FusionResultViewModel();
        Singleton<SystemManager>.Instance.masterData.FusionResult.SuccessLevel = 3;
        Singleton<SystemManager>.Instance.masterData.FusionResult.EquipId = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First().EquipId;
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Party);
        sceneController.EnableScene();
    }
}
