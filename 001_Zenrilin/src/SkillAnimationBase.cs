using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The base component for skill sequences. Init must be called before PlayAnimation, because every
/// step reads _skillBase.
/// </summary>
public class SkillAnimationBase : MonoBehaviour
{
    protected SkillBase _skillBase;
    /// <summary>
    /// endTime is the pause after the visuals finish and before the defeat check or the end of the
    /// skill; 0.5 s by default.
    /// </summary>
    [HideInInspector]
    public float endTime = 0.5f; // temps d'attente après que l'animation soit finie (pour le UI par défaut)

    /// <summary>
    /// Init SkillBase
    /// </summary>
    /// <param name="skillBase"></param>
    public void Init(SkillBase skillBase)
    {
        // Subclasses reuse this reference throughout; it is never checked for null.
        _skillBase = skillBase;
    }

    /// <summary>
    /// Start animation
    /// </summary>
    public virtual void PlayAnimation()
    {
        //Set game state to Skill
        Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Skill);

        // Started by name so the override in the subclass is the one that runs. After this call
        // the state stays at Skill until the skill's own end handling changes it.
        StartCoroutine("Animation");
    }

    /// <summary>
    /// Animation Coroutine
    /// </summary>
    protected virtual IEnumerator Animation()
    {
        // The default sequence waits for the cut-in, applies the skill, then plays the target's
        // damage motion with no extra effects.
        yield return StartCoroutine("CutInAnimation");

        _skillBase.Action();
        SkillDamageAnimation();

        yield return StartCoroutine("EnemyDied");
    }

    /// <summary>
    /// Skill CutIn Animation Coroutine
    /// </summary>
    protected virtual IEnumerator CutInAnimation()
    {
        // The panel is placed 5 depth units below the game panel. Remove is given 2, and the 0.2 s
        // wait afterwards gives it time before play continues.
        SkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<SkillCutInPanelManagerUI>(Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init(_skillBase.entityBase.entityData);

        // Each cut-in takes 2.2 s in total when awaited.
        yield return new WaitForSeconds(2f);

        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<SkillCutInPanelManagerUI>(2);

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Coroutine à appeler à la fin de l'animation (Vérifie si ennemi est mort).
    /// </summary>
    public IEnumerator EnemyDied()
    {
        // Only the last dying enemy decides this flag, so it is overwritten on every death.
        bool event_item_drop = false;

        //On check si les ennemis sont 0 pour mettre game state en EndGame
        List<EntityBase> enemies = new List<EntityBase>(EnemiesGroupManager.Instance.entities);

        foreach (EntityBase en in enemies) {
            if (en.VerifDie()) {
                // Each death adds timeBetweenDie, so deaths are staggered; 3 deaths at 0.4 s each
                // add 1.2 s.
                yield return new WaitForSeconds(Singleton<GameplayController>.Instance.timeBetweenDie);
                event_item_drop = en.entityData.IsEventItemDrop;
            }
        }

        if (EnemiesGroupManager.Instance.IsGroupDead()) {
            Debug.Log("Group Dead");
            // Polls every 0.01 s until all group death animations have finished; if they never
            // finish, the coroutine never returns.
            while(!EnemiesGroupManager.Instance.IsGroupAllKilled()) // Permet d'attendre que tous les anims de mort de groupe soient finis
            {
                yield return new WaitForSeconds(0.01f);
            }

            // A drop event gets 2 s for the drop to show, against the 0.5 s default, before the
            // next wave starts.
            if (event_item_drop) {
                yield return new WaitForSeconds(2f);
            }
            else {
                yield return new WaitForSeconds(0.5f);
            }

            // EndSkillAnimation runs before NextWave, so the skill is closed before the wave
            // changes.
            _skillBase.EndSkillAnimation();
            Singleton<WaveController>.Instance.NextWave();
        }
        else {
            _skillBase.EndSkillAnimation();
        }
    }

    /// <summary>
    /// When Skill Deal Damage Call this function in Animation
    /// </summary>
    public virtual void SkillDamageEffect()
    {
        // The base hit feedback plays on DeckGroupManager.target, so it only suits skills that
        // enemies aim at the deck.
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se3);
        Transform vfx = Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, DeckGroupManager.Instance.target.transform.position);
    }

    /// <summary>
    /// When Skill Block Call this function in Animation
    /// </summary>
    public virtual void SkillBlockEffect()
    {
        // Block feedback uses the se4/eff4 pair on the same deck target.
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se4);
        Transform vfx = Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff4, DeckGroupManager.Instance.target.transform.position);
    }

    /// <summary>
    /// When Skill Deal Damage Call this function in Animation
    /// </summary>
    public virtual void SkillDamageAnimation()
    {
        // Only the single deck target reacts; skills that hit several targets override this.
        DeckGroupManager.Instance.target.PlayDamageMotion();
    }
}
