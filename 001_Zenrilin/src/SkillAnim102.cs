using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション102
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 敵を対象とするスキルのアニメーション
/// </summary>
public class SkillAnim102 : SkillAnimationBase//拡張元Animation　-> スキルの種別 -> _skillBaseに読み込まれる
{
    
    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        
        yield return StartCoroutine ("CutInAnimation");//--モーションとスキルの種別アイコンの表示
        // Action runs before the motion, so the effect is applied before it is shown.
        _skillBase.Action ();//-- 
        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se1);

        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //SE・プレイ & 　EF{モーションＡ}スポン
        
        yield return new WaitForSeconds(0.5f);//（タイミング調整）
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, _skillBase.entityBase.transform.position);
        //SE・プレイ & 　EF{モーションＢ}スポン
        
        yield return new WaitForSeconds(0.5f);//（タイミング調整）

        //-- モーション・プレイ (EFなしで上から演出) 
        yield return new WaitForSeconds(endTime);

        ///-------------------------- ここから
        yield return StartCoroutine ("EnemyDied");//EDに攻撃し、死に行く場合の演出
    }

}
