/*
 * Base component for the skills: Init stores the skill data and the owning entity, then attaches
 * an animation component chosen by the data's animation id, initializes it, and registers four
 * effect prefabs with the effect pool. Subclasses override Action to apply their effect.
 * PlaySkillAnimation tints the background and starts the animation; EndSkillAnimation restores the
 * regular colour, idles the caster and sets the player state to Wait. Init must run before Action
 * or the animation calls, since they read the fields it sets. Destroy removes both the animation
 * component and the skill.
 */
using UnityEngine;

public class SkillBase : MonoBehaviour
{
    /// <summary>
    /// These four fields are set by Init and InitSkillAnimation and are null before then.
    /// </summary>
    protected SkillData _skillData;
    protected SkillAnimationBase _skillAnimationBase;
    protected SkillType _skillType;
    protected EntityBase _entityBase;
    /// <summary>
    /// -1 until a subclass's Action stores its computed amount here, as the heal skills do; hidden
    /// from the Inspector.
    /// </summary>
    [HideInInspector]
    public int actionValue = -1;

    /// <summary>
    /// Read-only views of the fields set during Init.
    /// </summary>
    public SkillAnimationBase skillAnimationBase
    {
        get
        {
            return _skillAnimationBase;
        }
    }

    public SkillType skillType
    {
        get
        {
            return _skillType;
        }
    }

    public EntityBase entityBase
    {
        get
        {
            return _entityBase;
        }
    }

    public SkillData skillData
    {
        get
        {
            return _skillData;
        }
    }

    /// <summary>
    /// The fields are set before InitSkillAnimation, because it switches on _skillData and passes
    /// this skill to the animation's Init.
    /// </summary>
    public virtual void Init(SkillData skillData, EntityBase entityBase)
    {
        _entityBase = entityBase;
        _skillData = skillData;
        InitSkillAnimation();
    }

    /// <summary>
    /// Adds one animation component to this GameObject per call, picked by id_anim, then
    /// initializes it with this skill and registers the effect prefabs.
    /// </summary>
    protected void InitSkillAnimation()
    {
        switch (_skillData.id_anim)
        {
            case 101:
                _skillAnimationBase = gameObject.AddComponent<SkillAnimationBase>();
                break;
            case 102:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim102>();
                break;
            case 123:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim123>();
                break;
            case 103:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim103>();
                break;
            case 104:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim104>();
                break;
            case 105:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim105>();
                break;
            case 106:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim106>();
                break;
            case 107:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim107>();
                break;
            case 108:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim108>();
                break;
            // Ids 114 to 118 reuse the 104 to 108 classes and set endTime to 1.5 after adding the
            // component.
            case 114:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim104>();
                _skillAnimationBase.endTime = 1.5f;
                break;
            case 115:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim105>();
                _skillAnimationBase.endTime = 1.5f;
                break;
            case 116:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim106>();
                _skillAnimationBase.endTime = 1.5f;
                break;
            case 117:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim107>();
                _skillAnimationBase.endTime = 1.5f;
                break;
            case 118:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim108>();
                _skillAnimationBase.endTime = 1.5f;
                break;
            case 1001:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1001>();
                break;
            case 1002:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1002>();
                break;
            case 1003:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1003>();
                break;
            case 1004:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1004>();
                break;
            case 2001:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2001>();
                break;
            case 2002:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2002>();
                break;
            case 2003:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2003>();
                break;
            case 2004:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2004>();
                break;
            case 1023:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1023>();
                break;
            case 1012:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim1012>();
                break;
            case 2023:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2023>();
                break;
            case 2012:
                _skillAnimationBase = gameObject.AddComponent<SkillAnim2012>();
                break;
            case 301:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimationBase>();
                break;
            case 302:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimationPlayer>();
                break;
            case 303:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimationDeck>();
                break;
            case 304:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimationEnemy>();
                break;
            case 305:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimationEnemyGroup>();
                break;
            case 323:
                _skillAnimationBase = gameObject.AddComponent<FinishBlowAnimation323>();
                break;
            // An unknown id still gets a base animation, so PlaySkillAnimation has a component to
            // play.
            default:
                Debug.LogWarning("Warning no formula for id:" + _skillData.id_anim);
                _skillAnimationBase = gameObject.AddComponent<SkillAnimationBase>();
                break;
        }
        // Every case assigns an AddComponent result, so this guard triggers only if that call
        // returns null; when it does, the effects are not registered either.
        if (_skillAnimationBase == null) return;
        _skillAnimationBase.Init(this);
        SkillEffectAdd();
    }

    /// <summary>
    /// The default Action only shakes the background; none of the overrides shown here call base,
    /// and SkillHeal shakes the background itself.
    /// </summary>
    public virtual void Action()
    {
        BackgroundManager.Instance.ShakeBackGround(ShakeType.skill);
    }

    /// <summary>
    /// Needs Init first, because _skillAnimationBase is null until then.
    /// </summary>
    public virtual void PlaySkillAnimation()
    {
        BackgroundManager.Instance.ChangeColor(BackgroundManager.Instance.colorDuringEffect);
        _skillAnimationBase.PlayAnimation();
    }

    /// <summary>
    /// Reverses the tint set by PlaySkillAnimation, returns the caster to idle, and puts the player
    /// turn into Wait.
    /// </summary>
    public virtual void EndSkillAnimation()
    {
        BackgroundManager.Instance.ChangeColor(BackgroundManager.Instance.GetColorRegularBackground());
        _entityBase.Idle();
        PlayerTurnController.Instance.ChangePlayerState(PlayerStates.Wait);
    }

    /// <summary>
    /// Registers eff1 to eff4 with the effect pool, passing 5 and false for each.
    /// </summary>
    private void SkillEffectAdd()
    {
        EffectPoolManager.Instance.AddEffectToPoolManager(_skillData.eff1, 5, false);
        EffectPoolManager.Instance.AddEffectToPoolManager(_skillData.eff2, 5, false);
        EffectPoolManager.Instance.AddEffectToPoolManager(_skillData.eff3, 5, false);
        EffectPoolManager.Instance.AddEffectToPoolManager(_skillData.eff4, 5, false);
    }

    /// <summary>
    /// Removes the animation component before the skill itself; Unity's Object.Destroy is deferred
    /// to the end of the frame, so this method still completes.
    /// </summary>
    public void Destroy()
    {
        Destroy(_skillAnimationBase);
        Destroy(this);
    }
}
