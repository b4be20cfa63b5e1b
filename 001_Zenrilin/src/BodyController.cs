/*
 * Gives a character's visual body a uniform interface, whether it is a sprite-sheet body or a
 * rigged puppet body chosen by bodyType. Awake caches child components and the puppet control.
 * Init then loads the sprite asynchronously and applies the aura before setting initialized. That
 * flag gates per-frame sprite-sheet updates in LateUpdate. Flipping and animation-clip overrides
 * are sent to either the scale/puppet flag or the AnimationClipOverrides child, depending on body
 * type.
 */
using UnityEngine;
using System.Collections;

public class BodyController : MonoBehaviour 
{
    public BodyType		bodyType;
    /// <summary>
    /// Looked up only for puppet bodies, so it stays null for sprite bodies; PuppetFlip is only
    /// reached when bodyType is puppetBody.
    /// </summary>
    private Puppet2D_GlobalControl puppet2D_GlobalControl;

    private AnimationClipOverrides animationClipOverrides;
    private CharacterSpriteManager _characterSpriteManager;
    public CharacterSpriteManager characterSpriteManager
    {
        get
        {
            return _characterSpriteManager;
        }
    }

    public Transform            effectSpawnPoint;
    public GameObject           darkSprite;
    public GameObject           smokeTrail;

    /// <summary>
    /// Set only at the end of InitCoroutine, after the sprite asset has loaded; LateUpdate checks
    /// it so ChangeSpriteSheet never runs on an unloaded sprite.
    /// </summary>
    [HideInInspector]
    public bool                 initialized;

    void Awake()
    {
        // The smoke trail starts hidden whatever its state in the scene or prefab.
        smokeTrail.SetActive(false);
        animationClipOverrides = gameObject.GetComponentInChildren<AnimationClipOverrides>();
        _characterSpriteManager = gameObject.GetComponentInChildren<CharacterSpriteManager>();
        
        if(bodyType == BodyType.puppetBody)
        {
            puppet2D_GlobalControl = GetComponentInChildren<Puppet2D_GlobalControl>();
        }
    }
    private AnimSetData _animSetData;
    public void Init(EntityData entityData)
    {
        // The coroutine runs up to its first yield now and resumes on later frames, so the
        // position reset below happens before the sprite has finished loading.
        StartCoroutine(InitCoroutine(entityData));
        transform.localPosition = Vector3.zero;
    }

    IEnumerator InitCoroutine(EntityData entityData)
    {
        // Waits for the sprite asset named by sprite_id before the aura is applied, so the aura
        // and the initialized flag only change once the body has a sprite.
        yield return StartCoroutine(_characterSpriteManager.LoadSpriteFromAsset(entityData.sprite_id.ToString()));
        CheckAura((ZenrilinCode.CharacterAuraType)entityData.aura_type);

        initialized = true;
    }
    
    /// <summary>
    /// Shows the dark sprite only for a puppet body with DarkAura; every other combination hides
    /// it, and nothing happens when no dark sprite is assigned.
    /// </summary>
    public void CheckAura(ZenrilinCode.CharacterAuraType characterAuraType)
    {
        if (darkSprite == null)
        {
            return;
        }

        if (bodyType != BodyType.puppetBody)
        {
            if (darkSprite != null)
                darkSprite.SetActive(false);
            return;
        }

        switch (characterAuraType)
        {
            case ZenrilinCode.CharacterAuraType.DarkAura:
                darkSprite.SetActive(true);
                break;

            default:
                darkSprite.SetActive(false);
                break;
        }
    }

    void LateUpdate()
    {
        if(bodyType == BodyType.spriteBody && initialized)
        {
            // Runs after animation each frame so the sprite sheet follows the animator's pose for
            // that frame.
            characterSpriteManager.ChangeSpriteSheet();
        }
    }

    public void BodyFlip(DirectionBody direction)
    {
        if (bodyType == BodyType.puppetBody)
            PuppetFlip(direction);
        else
            SpriteFlip(direction);
    }

    private void SpriteFlip(DirectionBody direction)
    {
        if (direction == DirectionBody.left)
        {
            // A negative X scale mirrors the sprite body and all its children about the local
            // origin.
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void PuppetFlip(DirectionBody direction)
    {
        if (direction == DirectionBody.left)
        {
            // Puppet bodies mirror through the puppet control's flip flag instead of scale.
            puppet2D_GlobalControl.flip = true;
        }
        else
        {
            puppet2D_GlobalControl.flip = false;
        }
    }

    public void OverrideMotion(AnimSetData animSetData)
    {
        // Each call replaces the clip registered under a base controller clip name with the
        // matching clip from the animation set.
        animationClipOverrides.OverideMotionByName("CM-idle1", animSetData.idle);
        animationClipOverrides.OverideMotionByName("CM-run1", animSetData.run);
        animationClipOverrides.OverideMotionByName("CM-dmg1", animSetData.dmg);
        animationClipOverrides.OverideMotionByName("CM-atk1", animSetData.atk);
        animationClipOverrides.OverideMotionByName("CM-lose1", animSetData.lose);
        animationClipOverrides.OverideMotionByName("CM-cmb1", animSetData.combo1);
        animationClipOverrides.OverideMotionByName("CM-cmb2", animSetData.combo2);
        animationClipOverrides.OverideMotionByName("CM-cmb3", animSetData.combo3);
        animationClipOverrides.OverideMotionByName("CM-cmb4", animSetData.combo4);
        animationClipOverrides.OverideMotionByName("CM-fin1", animSetData.fin);
        animationClipOverrides.OverideMotionByName("CM-con1", animSetData.skill);
        animationClipOverrides.OverideMotionByName("CM-lose1", animSetData.lose);
        animationClipOverrides.OverideMotionByName("CM-skill1", animSetData.con);
        // The Animator is initialized only after all overrides are registered, so the new clips
        // take effect together.
        animationClipOverrides.Init(GetComponentInChildren<Animator>());
    }

}
