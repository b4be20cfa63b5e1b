/*
 * Plays a heal on the caster: _skillBase.Action runs at 0.4 s, before any motion or effect, and
 * eff1 and eff2 both spawn on the caster's own position 0.5 s apart. The cut-in runs alongside,
 * and the coroutine ends after 0.4 + 0.5 + 0.5 s plus endTime.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スキルアニメーション1003
/// 拡張元 class SkillAnimationBase class Animation derives MonoBehavior with IAnimation interface
/// 単体回復スキルアニメーション 
/// </summary>
public class SkillAnim1003 : SkillAnimationBase//拡張元Animation　-> スキルの種別 -> _skillBaseに読み込まれる
{

    //スキルアニメーション コルーチンを生成するメソッド
    protected override IEnumerator Animation()
    {
        ///------アニメーション開始------///
        StartCoroutine ("CutInAnimation");//-- スキルの種別アイコンの表示
        yield return new WaitForSeconds(0.4f);//--時間調整

        // Unlike the damage skills, the effect is applied before the visuals, so the result exists
        // while the motion and effects are still playing.
        _skillBase.Action ();//-- 回復
        _skillBase.entityBase.SkillMotion (); // モーション・プレイ
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＡ}スポン
        yield return new WaitForSeconds(0.5f);//-- 時間調整

        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn (_skillBase.skillData.eff2, _skillBase.entityBase.transform.position);
        //-- SE・プレイ & 　EF{モーションＢ}スポン

        yield return new WaitForSeconds(0.5f);//-- 時間調整
        yield return new WaitForSeconds(endTime);//-- モーション・プレイ (EFなしで上から演出) 

        ///------アニメーション終了------///
    }


    //スキルアイコンの表示：拡張元に詳細有り
    protected override IEnumerator CutInAnimation()
    {
        
        // Cut-in panel placed 5 below the game panel depth and removed after 2 s; it runs in
        // parallel with Animation.
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI> (Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init (_skillBase.entityBase.entityData, this._skillBase.skillData.id);
        yield return new WaitForSeconds (2f);
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI> (2);
        yield return new WaitForSeconds (0.2f);
    }
}
