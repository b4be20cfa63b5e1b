using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション103 
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 単体への回復スキルのアニメーション
/// </summary>
public class SkillAnim103 : SkillAnimationBase
{

    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        yield return StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示

        // Action runs once, right after the awaited cut-in, before any motion or effect.
        _skillBase.Action ();//-- 回復

        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //SE・プレイ & 　EF{モーションＡ}スポン

        yield return new WaitForSeconds(0.5f);//（タイミング調整）
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);

        // eff2 is spawned on every party member although this is described as a single-target
        // heal.
        foreach (EntityBase en in DeckGroupManager.Instance.entities)
        {
            Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, en.transform.position);
        }
        //SE・プレイ & 　EF{モーションＢ}スポン

        yield return new WaitForSeconds(endTime);
        ///-------------------------- ここから

        yield return StartCoroutine ("EnemyDied");//スキル効果終了後、アニメーション
        ///------アニメーション終了------///
    }

    //詳細：上記親クラスを参照
    public override void SkillDamageEffect()
    {

    }
}
