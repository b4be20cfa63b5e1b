/*
 * Plays a skill on every entity of EnemiesGroupManager: _skillBase.Action runs at 0.4 s before the
 * caster's motion, eff2 is spawned on each of those entities at 0.9 s, and the coroutine then
 * waits endTime with no further step. No damage motion is played.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション1004
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵全体への攻撃スキルのアニメーション。
/// </summary>
public class SkillAnim1004 : SkillAnimationBase
{

    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        
        StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示
        yield return new WaitForSeconds(0.4f);//--時間調整

        // Action comes first, as in the heal timeline, so the outcome is applied before eff1
        // appears.
        _skillBase.Action ();//-- 回復
        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        // se2 plays once for the group while eff2 is spawned per entity, so an empty group gives
        // sound only.
        foreach (EntityBase en in EnemiesGroupManager.Instance.entities)
        {
            Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, en.transform.position);
        }
        //-- SE・プレイ & 　EF{モーションＢ}スポン
        yield return new WaitForSeconds(endTime);
        ///------アニメーション終了------///
    }


    /// <summary>
    /// Left empty, and Animation here does not call it.
    /// </summary>
    public override void SkillDamageEffect()
    {

    }

    //スキルアイコンの表示：拡張元に詳細有り
    protected override IEnumerator CutInAnimation()
    {

        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI> (Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init (_skillBase.entityBase.entityData, this._skillBase.skillData.id);
        yield return new WaitForSeconds (2f);
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI> (2);
        yield return new WaitForSeconds (0.2f);
    }
}
