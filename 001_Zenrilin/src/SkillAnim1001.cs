/*
 * Plays a single-target enemy skill on a timeline: a cut-in panel runs alongside the main
 * coroutine, the caster's motion and first effect start at 0.4 s, a second effect hits the
 * formation leader at 0.9 s, and at 1.4 s the impact effect, _skillBase.Action and the leader's
 * damage motion fire in one frame before endTime elapses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション1001
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵を対象とするスキルのアニメーション
/// </summary>
public class SkillAnim1001 : SkillAnimationBase // 拡張元Animation -> スキルの種別 -> _skillBaseに読み込まれる
{
    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///

        StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示
        // CutInAnimation is started by name and not awaited, so its 2.2 s panel overlaps the steps
        // below and is removed at 2.0 s, after the damage step at 1.4 s; renaming the method is
        // not caught at compile time.
        yield return new WaitForSeconds(0.4f);//-- 時間調整

        _skillBase.entityBase.SkillMotion ();//-- モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase .skillData.eff1, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        // The formation leader of DeckGroupManager is the one target, so eff2, eff3 and the damage
        // motion all use its position.
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position);
        //-- SE・プレイ & 　EF{モーションＢ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        SkillDamageEffect ();
        _skillBase.Action ();//
        SkillDamageAnimation ();
        //-- モーション・プレイ (EFなしで上から演出) 
        yield return new WaitForSeconds(endTime);

        ///------アニメーション終了------///
    }

    //敵への攻撃モーション：上詳細参照
    public override void SkillDamageEffect()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se3);
        Transform obj = Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff3, DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position);
        return;
    }

    //味方のダメージ演出：スーパークラス参照
    public override void SkillDamageAnimation()
    {
        DeckGroupManager.Instance.formationController.GetFormationLeader().PlayDamageMotion();
    }

    //スキルアイコンの表示：拡張元に詳細有り
    protected override IEnumerator CutInAnimation()
    {
        // Inserted 5 below the game panel's depth and held 2 s before removal; the last 0.2 s wait
        // keeps the coroutine alive briefly afterwards.
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI> (Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init (_skillBase.entityBase.entityData, this._skillBase.skillData.id); //show cutIn
        yield return new WaitForSeconds (2f);
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI> (2); //remove cutIn
        yield return new WaitForSeconds (0.2f);
    }
}
