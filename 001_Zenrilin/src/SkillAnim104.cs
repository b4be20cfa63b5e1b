using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション104 
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵全体に1体１体を対処する攻撃
/// </summary>
public class SkillAnim104 : SkillAnimationBase
{



    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {

        yield return StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示

        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        Singleton<BackgroundManager>.Instance.ShakeBackGround (ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        // eff2 goes to the body of the caster group's current target, which must be set before
        // this runs.
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, _skillBase.entityBase.myGroupController.target.bodyController.transform.position);
        //-- SE・プレイ & 　EF{モーションＢ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        SkillDamageEffect ();
        // Action runs between the effect and the damage motion in one frame.
        _skillBase.Action (); //-- キャラクターに攻撃
        SkillDamageAnimation ();
        //-- モーション・プレイ (EFなしで上から演出) 

        yield return new WaitForSeconds(endTime);//-- 時間調整

        // Death handling waits until endTime has passed.
        yield return StartCoroutine ("EnemyDied");//スキル効果終了後、アニメーション
    }

}
