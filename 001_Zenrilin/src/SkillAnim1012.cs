/*
 * Plays a buff on every entity of DeckGroupManager: after the parallel cut-in, the caster's motion
 * and eff1 start at 0.4 s, eff2 spawns on each entity at 0.9 s, and at 1.4 s eff3,
 * _skillBase.Action and each entity's damage motion run in one frame before endTime.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション1012
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 味方全体へのバフスキルのアニメーション
/// </summary>
public class SkillAnim1012 : SkillAnimationBase//拡張元Animation　-> スキルの種別 -> _skillBaseに読み込まれる
{

    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///

        StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示
        yield return new WaitForSeconds(0.4f);//-- 時間調整

        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        // eff2 goes on every DeckGroupManager entity, not on the caster alone, marking the whole
        // group as targets.
        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, en.transform.position);
        }
        //-- SE・プレイ & 　EF{モーションＢ}スポン

        yield return new WaitForSeconds(0.5f);//-- 時間調整

        // Order within this frame: eff3 on every entity, then Action, then the motions, all before
        // the endTime wait.
        SkillDamageEffect (); 
        _skillBase.Action (); // 味方へのダメージ演出の実行
        SkillDamageAnimation (); // 敵へのＥＦ＋上記{１体タイプの改良}
        //-- モーション・プレイ (EFなしで上から演出) 
        yield return new WaitForSeconds(endTime);

        ///------アニメーション終了------///
    }



    //味方全体へのバフ時の演出
    public override void SkillDamageEffect()
    {
        // se3 is played once before the loop, unlike the per-entity sound of the all-target damage
        // skill, so group size does not multiply the sound.
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se3);

        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            Transform obj = Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff3, en.transform.position);

        }

        return;
    }

    //味方へダメージ演出
    public override void SkillDamageAnimation()
    {

        // Every entity plays PlayDamageMotion, reused here as the reaction to the buff.
        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            en.PlayDamageMotion ();
        }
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
