/*
 * Runs the pre-fusion error checks and shows an error popup for the first one that fails. Init
 * builds a FusionChecker from the shared master data, the base character and only the material
 * slots that are set. SetGrowthPoint must be called before Check, because the shortage test reads
 * the stored values.
 */
using System.Collections.Generic;
using System.Linq;
using Zenrilin.Common.Constant;
using UnityEngine;

public class FusionErrorCheck {

    private const string ERROR_GROWTH_POINT = "成長Pが足りません";
    private const string ERROR_LEVEL_AND_SKILL_MAX = "LvとスキルLvがMAXのため\nこれ以上強化できません";
    private const string ERROR_LEVEL_MAX = "ベースキャラのLvがMAXのため\nこの素材キャラは強化に使用できません";
    private const string ERROR_SKILL_MAX = "ベースキャラのスキルLvがMAXのため\nこの素材キャラは強化に使用できません";
    private const string ERROR_SKILL_OVER_LEVEL_UP = "この素材キャラを使用するとスキルLv上限を\n超えてしまうため強化できません";


    /// <summary>
    /// Only equipCharacter is read, both for building the checker and for the level limit test.
    /// </summary>
    private CharacterStatusDetailInfo characterStatusInfo;          // ベースとなるキャラクター
    private CharacterIconSelectFusionMaterial[] materialCharaIcons; // 素材のキャラクター
    private long userGrowthPoint;                                   // 所持 成長ポイント
    private long needPoint;                                         // 消費 成長ポイント

    private FusionChecker fusionChecker;                            // 合成チェック系の処理
    private UIManager sceneUI;                                      // シーンUIマネージャ

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(CharacterStatusDetailInfo info, CharacterIconSelectFusionMaterial[] icons, UIManager ui) {
        characterStatusInfo = info;
        materialCharaIcons = icons;
        sceneUI = ui;

        List<Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel> materialCharacters = new List<Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel>();
        // Empty material slots (isSet false) are skipped, so the checker only sees real materials.
        foreach (var chara in icons) {
            if (!chara.isSet) {
                continue;
            }
            materialCharacters.Add(chara.equipChara);
        }

        // The checker keeps the master arrays that are current at Init time. If master data
        // changes later, Init must be called again.
        fusionChecker = new FusionChecker(Singleton<SystemManager>.Instance.masterData.CharacterMaster, Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster,  info.equipCharacter, materialCharacters.ToArray());
    }

    /// <summary>
    /// 所持のポイントと合成に消費するポイントをセットする
    /// </summary>
    /// <returns></returns>
    public void SetGrowthPoint(long userGrowthPoint, long needPoint) {
        // Both values start at zero, and with zero for both, Check sees no shortage.
        this.userGrowthPoint = userGrowthPoint;
        this.needPoint = needPoint;
    }

    /// <summary>
    /// エラーチェック
    /// true  : エラーあり
    /// false : エラーなし
    /// </summary>
    /// <returns></returns>
    public bool Check() {
        // The point shortage is tested first. When it fails, only its popup is shown and the level
        // check is skipped.
        if (IsGrowthPoint()) {
            return true;
        }
        if (IsComplete()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 成長ポイントが足りているかどうか
    /// </summary>
    /// <returns></returns>
    private bool IsGrowthPoint() {
        // For example, 500 owned points against a cost of 800 is a shortage and shows
        // ERROR_GROWTH_POINT.
        if (fusionChecker.ShortageGrowthPoint(userGrowthPoint, needPoint)) {
            // The panel is inserted into the shared UI with the high-priority fusion error label,
            // so it is not tied to this scene's UI manager.
            var panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", IMAGE_LABEL.FUSION_ERROR_HIGH_PRIORITY, UI_PARTS_TYPE.FONT_TYPE.ERROR_MESSAGE);
            panel.Init(ERROR_GROWTH_POINT);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 合成が完了しているかどうか
    /// </summary>
    /// <returns></returns>
    private bool IsComplete() {
        // The error needs both the character level and the skill level at their limits; a base at
        // max level but not max skill level passes.
        if (fusionChecker.IsCharacterLevelLimit(characterStatusInfo.equipCharacter) && fusionChecker.IsSkillLevelLimit(characterStatusInfo.equipCharacter)) {
            var panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", IMAGE_LABEL.FUSION_ERROR_HIGH_PRIORITY, UI_PARTS_TYPE.FONT_TYPE.ERROR_MESSAGE);
            panel.Init(ERROR_LEVEL_AND_SKILL_MAX);
            return true;
        }

        return false;
    }
}
