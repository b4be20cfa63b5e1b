/*
 * Fills a character status card and hosts it in a party info popup. CharacterStatusInfo takes a
 * master entry, an owned character, or an owned character whose EquipId is 0. A master entry shows
 * base stats and skill level 1; an owned character shows its own stats and skill level; EquipId 0
 * shows placeholder text. Every label is optional and skipped when it is not assigned.
 * PartyCharaInfoPanelManager initialises the card from an icon, and its Detail button opens a
 * detail view whose close callback rebuilds the character list.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CharacterStatusInfo : UnityEngine.MonoBehaviour
{
    public UITexture iconTexture;
    public UILabel hpLabel;
    public UILabel attackLabel;
    public UILabel defenceLabel;
    public UILabel nameLabel;
    public UILabel rarityLabel;
    public UILabel costLabel;
    public UILabel centerSkillNameLabel;
    public UILabel centerSkillInfoLabel;
    public UILabel skillNameLabel;
    public UILabel skillInfoLabel;
    public UILabel skillLvLabel;

    /// <summary>
    /// Set true when an icon load starts and cleared in both the success and failure callbacks, so
    /// callers can tell whether a load is still in progress.
    /// </summary>
    [HideInInspector]
    public bool isLoadIconTexture;

    public UserEquipCharacterViewModel equipCharacter { get; private set; }
    public CharacterMasterViewModel characterMaster { get; private set; }
    public CharacterFinishBlowMasterViewModel centerSkillMaster { get; private set; }
    public CharacterSkillMasterViewModel skillMaster { get; private set; }

    public virtual void Init(CharacterMasterViewModel characterMaster)
    {
        // Master entries carry no user stats, so base values are shown; BaseHeal fills the third
        // slot, which the labels call defence.
        SetParameter(characterMaster.BaseHp, characterMaster.BaseAttack, characterMaster.BaseHeal);
        SetCharacterMasterStatus(characterMaster);
        SetCenterSkill();
        // true makes SetSkill show level 1 instead of reading equipCharacter, which this overload
        // does not set.
        SetSkill(true);
    }

    public virtual void Init(UserEquipCharacterViewModel equipCharacter)
    {
        this.equipCharacter = equipCharacter;

        // EquipId 0 marks an empty slot: placeholders are shown, and characterMaster and the skill
        // fields keep whatever they held before.
        if (equipCharacter.EquipId == 0)
        {
            SetNoData();
            return;
        }

        SetParameter(equipCharacter.Hp, equipCharacter.Attack, equipCharacter.Heal);
        // First throws if the character id is absent from the master data.
        SetCharacterMasterStatus(Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId));
        SetCenterSkill();
        SetSkill(false);
    }

    /// <summary>
    /// パラメータをセットする
    /// </summary>
    /// <param name="hp"></param>
    /// <param name="attack"></param>
    /// <param name="defence"></param>
    public void SetParameter(int hp, int attack, int defence)
    {
        if (hpLabel != null)
            hpLabel.text = string.Format("{0}", hp);
        if (attackLabel != null)
            attackLabel.text = string.Format("{0}", attack);
        if (defenceLabel != null)
            defenceLabel.text = string.Format("{0}", defence);
    }

    public void SetCharacterMasterStatus(CharacterMasterViewModel master)
    {
        characterMaster = master;

        // The icon load is started only when a texture target is assigned; the labels below are
        // filled either way.
        if (iconTexture != null)
        {
            //通信状態を格納
            isLoadIconTexture = true;

            //アイコンをロード
            iconTexture.mainTexture = null;
            // The coroutine runs on SystemManager's game object rather than this card's, so the
            // load keeps going even if this card's object is deactivated.
            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
                "Character_Icon_" + characterMaster.TextureId,
                (succeeded, tex) =>
                {
                    isLoadIconTexture = false;
                    iconTexture.mainTexture = tex;
                },
                (failed, reason) =>
                {
                    isLoadIconTexture = false;
                    Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + characterMaster.TextureId);
                }, false
            ));
        }
        if (nameLabel != null)
            nameLabel.text = characterMaster.NickName;
        if (rarityLabel != null)
            rarityLabel.text = characterMaster.Rarity.ToString();
        if (costLabel != null)
            costLabel.text = string.Format("{0}", characterMaster.Cost);
    }

    /// <summary>
    /// Center技をセットする
    /// </summary>
    public void SetCenterSkill()
    {
        if (centerSkillNameLabel != null)
        {
            // If the table is absent, the labels keep their previous text. If it is present, First
            // throws when characterMaster's FinishBlowId has no entry.
            if (Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster != null)
            {
                // Reads characterMaster, so SetCharacterMasterStatus must run first; both Init
                // overloads call them in that order.
                centerSkillMaster =
                    Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster.First(
                        x => x.FinishBlowId == characterMaster.FinishBlowId);

                centerSkillNameLabel.text = centerSkillMaster.Name;
                if (centerSkillInfoLabel != null)
                {
                    centerSkillInfoLabel.text = centerSkillMaster.Desc;
                }
            }
        }
    }

    /// <summary>
    /// isMasterChara picks the level shown: with false, skill level 3 and MaxLevel 10 give
    /// "Lv.3/10", and with true the result is "Lv.1/10".
    /// </summary>
    public void SetSkill(bool isMasterChara)
    {
        if (skillNameLabel != null)
        {
            // As with the center skill, a missing table leaves the labels untouched, and a SkillId
            // with no entry makes First throw.
            if (Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster != null)
            {
                skillMaster =
                    Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster.First(
                        x => x.SkillId == characterMaster.SkillId);

                skillNameLabel.text = skillMaster.Name;

                if (skillInfoLabel != null)
                {
                    skillInfoLabel.text = skillMaster.Desc;
                }

                if (skillLvLabel != null)
                {
                    if (!isMasterChara)
                    {
                        skillLvLabel.text = "Lv." + equipCharacter.SkillLevel + "/" + skillMaster.MaxLevel;
                    }
                    else
                    {
                        skillLvLabel.text = "Lv.1/" + skillMaster.MaxLevel;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ステータスにデータがない為、ダミーデータを表示する
    /// </summary>
    public virtual void SetNoData()
    {
        if (iconTexture != null)
        {
            iconTexture.mainTexture = null;
        }
        if (hpLabel != null)
            hpLabel.text = "00000";
        if (attackLabel != null)
            attackLabel.text = "00000";
        if (defenceLabel != null)
            defenceLabel.text = "00000";
        if (nameLabel != null)
            nameLabel.text = "-";
        if (rarityLabel != null)
            rarityLabel.text = "-";
        if (costLabel != null)
            costLabel.text = "000";
        if (centerSkillNameLabel != null)
            centerSkillNameLabel.text = "-";
        if (centerSkillInfoLabel != null)
            centerSkillInfoLabel.text = "-";
        if (skillNameLabel != null)
            skillNameLabel.text = "-";
        if (skillInfoLabel != null)
            skillInfoLabel.text = "-";
        if (skillLvLabel != null)
            skillLvLabel.text = "Lv.00/00";
    }
}


public class PartyCharaInfoPanelManager : UIPanelManager
{
    /// <summary>
    /// Card filled by Init; its equipCharacter is what the Detail button hands to the detail view.
    /// </summary>
    [SerializeField] private CharacterStatusInfo characterStatusInfo;

    // 保存用
    private CharacterIconBase iconBase;

    protected override void Awake()
    {
        base.Awake();

    }

    /// <summary>
    /// ボタンが押された時
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Back":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);

                // Back closes this popup.
                sceneUI.Pop(2);
                break;
            case "Button_Detail":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                // The popup is popped twice before the detail view opens on the shared UI.
                sceneUI.Pop(2);
                sceneUI.Pop(2);

                var target = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", 99, 1);
                // The close callback pushes a new character list panel initialised with false, so
                // the list's own Init is not re-run.
                target.Init(characterStatusInfo.equipCharacter, () =>
                {
                    var panelTarget = sceneUI.Push<PartyCharacterListPanelManager>("UI_Panel_PartyCharacterList", 1);
                    panelTarget.Init(false);
                    // iconBase is the icon stored by Init, so Init must have been called before
                    // Detail is pressed.
                    iconBase.SetLock();
                }, false);

                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="icon"></param>
    public void Init(CharacterIconBase icon)
    {
        // Stored so that the Detail close callback can reach the icon.
        iconBase = icon;
        characterStatusInfo.Init(icon.equipChara);
    }
}
