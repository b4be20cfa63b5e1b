/*
 * Plays a skill that hits every entity of DeckGroupManager: after the parallel cut-in and the
 * caster's motion at 0.4 s, the background shakes and eff2 spawns at the group centre at 0.9 s,
 * then at 1.4 s the impact effect and damage motion are repeated for each entity around
 * _skillBase.Action.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// スキルアニメーション1002
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵全体を対象にしたスキルのアニメーション
/// </summary>
public class SkillAnim1002 : SkillAnimationBase//拡張元Animation　-> スキルの種別 -> _skillBaseに読み込まれる
{


    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示
        yield return new WaitForSeconds(0.4f);//--時間調整

        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        // The shake, together with the group-centre effect, is what distinguishes this all-target
        // timeline from the single-target one.
        Singleton<BackgroundManager>.Instance.ShakeBackGround (ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, DeckGroupManager.Instance.groupCenter.position);
        //SE・プレイ & 　EF{モーションＢ}スポン
        yield return new WaitForSeconds(0.5f); //-- 時間調整

        SkillDamageEffect (); 
        _skillBase.Action (); // 味方へのダメージ演出の実行
        SkillDamageAnimation (); // 敵へのＥＦ＋上記{１体タイプの改良}
        //-- モーション・プレイ (EFなしで上から演出) 
        yield return new WaitForSeconds(endTime);

        ///------アニメーション終了------///
    }

    //敵全体へのダメージモーション：上で詳説
    public override void SkillDamageEffect()
    {
        // se3 is played once per entity in the loop, so four entities give four overlapping plays
        // in one frame; eff3 lands on each entity's position.
        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se3);

            Transform obj = Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff3, en.transform.position);

        }

        return;
    }


    //敵モーションへ上記SkillDamageEffect()を追加
    public override void SkillDamageAnimation()
    {

        // Runs right after Action in the same frame, so every entity shows the hit at once.
        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            en.PlayDamageMotion ();
        }
    }

    //スキルアイコンの表示：拡張元に詳細有り
    protected override IEnumerator CutInAnimation()
    {

        // Same cut-in as the single-target skill: started by name without waiting, shown 2 s,
        // removed after the 1.4 s damage step.
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI> (Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init (_skillBase.entityBase.entityData, this._skillBase.skillData.id);
        yield return new WaitForSeconds (2f);
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI> (2);
        yield return new WaitForSeconds (0.2f);
    }
}
