/*
 * Plays a group heal on EnemiesGroupManager's entities on a slower timeline: the cut-in is awaited
 * first, so the caster's motion starts at 2.2 s; eff2 spawns on each entity 0.5 s later, and after
 * 1.3 s more Action runs and, unless actionValue is -1, a "+value" text floats over each entity.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション1023
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵全体への回復スキルのアニメーション
/// </summary>
public class SkillAnim1023 : SkillAnimationBase
{

    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        yield return StartCoroutine ("CutInAnimation");//--スキルの種別アイコンの表示

        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //SE・プレイ & 　EF{モーションＡ}スポン
            
        yield return new WaitForSeconds(0.5f);//self check

        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);

        foreach (EntityBase en in EnemiesGroupManager.Instance.entities)
        {
            Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, en.transform.position);
        }
        //SE・プレイ & 　EF{モーションＢ}スポン
        yield return new WaitForSeconds(1f);

        // Together with the 1 s wait above, Action fires 1.3 s after eff2, at 4.0 s from the start
        // (2.2 + 0.5 + 1.3).
        yield return new WaitForSeconds(0.3f);

        _skillBase.Action ();

        // actionValue is read after Action; -1 skips the floating text, while e.g. 350 shows
        // "+350" above each entity.
        if (_skillBase.actionValue != -1)
        {
            foreach (EntityBase en in EnemiesGroupManager.Instance.entities)
            {
                DeckGroupManager.Instance.healFloatingTextManager.SpawnFloatingText ("+" + _skillBase.actionValue.ToString (), en.transform.position);
            }
        }
            
        yield return new WaitForSeconds(endTime);
        ///------アニメーション終了------///

    }


    public override void SkillDamageEffect()
    {

    }
}
