/*
 * Moves to the gacha result scene unless a normal or premium animation panel above this object has
 * already done so, as shown by its isNextScene flag. This method only reads the flags; the panels'
 * NextScene sets them.
 */
using UnityEngine;

public class GachaAnimationEnd : MonoBehaviour {

    private void GoToGachaResult()
    {
        var normalPanelManager = this.GetComponentInParent<NormalGachaAnimationPanelManager>();
        if(normalPanelManager != null && normalPanelManager.isNextScene)
        {
            Debug.Log("GACHA_RESULT_SCENE already.");
            return;
        }

        var premiumPanelManager = this.GetComponentInParent<PremiumGachaAnimationPanelManager>();
        if (premiumPanelManager != null && premiumPanelManager.isNextScene)
        {
            Debug.Log("GACHA_RESULT_SCENE already.");
            return;
        }

        Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.GachaResultScene);
    }
}
