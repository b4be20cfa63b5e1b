/*
 * Fills a character detail panel from master data alone or from an equipped-character record,
 * adding a full-body image, level and EXP figures, job types and rarity stars to the base status
 * display. Both Init overloads call base.Init before the Set methods, which read the inherited
 * characterMaster and equipCharacter. The full image loads asynchronously, and isLoadFullTexture
 * stays true until the load either succeeds or fails. OnDisable unloads that character's full
 * asset bundle and clears both textures. EXP figures come from a JSON table in Resources, chosen
 * by the master's ExpTableId and matched on the current level.
 */
using UnityEngine;
using System.Linq;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System;


public class CharacterStatusDetailInfo : CharacterStatusInfo
{
    /// <summary>
    /// Prefix for the EXP tables; SetExpGauge appends "Type" plus ExpTableId, so ExpTableId 3 loads
    /// "AssetBundle/JsonDatas/CharacterExp/Type3".
    /// </summary>
    const string MAMSTER_PATH = "AssetBundle/JsonDatas/CharacterExp/";
    public UITexture fullTexture;      // フルテクスチャ
    public UITexture shadowTexture;    // フルテクスチャ(影用)
    public UILabel        noLabel;        // ナンバー
    public UILabel        nowLv;          // 現在のレベル
    public UILabel        maxLv;          // 現在の最大レベル
    public UISprite       expGaugeSprite; // 経験値ゲージ
    public UILabel        remainderExpLabel; // あと何EXPでレベルアップする表示
    public UILabel        type1Label;     // ジョブタイプ１
    public UILabel        type2Label;     // ジョブタイプ2
    public GameObject type2Parent;    // 職種タイプ枠
    public UISprite[] rarityStarSprites;// レアリティ☆

    /// <summary>
    /// Whole table parsed by the last SetExpGauge call; expMaster is its row for the character's
    /// current level.
    /// </summary>
    public ExpMaster[] expMasters;
    public ExpMaster expMaster;

    /// <summary>
    /// True from the start of a full-texture request until either of its callbacks runs.
    /// </summary>
    [HideInInspector]
    public bool isLoadFullTexture;

    /// <summary>
    /// One row of an EXP table: the EXP range [LowerExp, UpperExp] for Level, in the same scale as
    /// the character's Exp.
    /// </summary>
    public class ExpMaster
    {
        public int Level;
        public long LowerExp;
        public long UpperExp;
    }

    /// <summary>
    /// The bundle name is built from the CharacterFull category and CharacterId; nothing is
    /// unloaded while characterMaster is null.
    /// </summary>
    void OnDisable()
    {
        if (characterMaster != null)
        {
            // フルシルエットのアンロード処理を行う
            var fullAssetBundle = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, characterMaster.CharacterId.ToString());
            AssetBundleResourceLoader.UnloadByFileName(fullAssetBundle);

            if (fullTexture != null)
            {
                fullTexture.mainTexture = null;
            }
            if (shadowTexture != null)
            {
                shadowTexture.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Master-only view with no equip record, so the level shows 1 and no EXP gauge is set.
    /// </summary>
    public override void Init(CharacterMasterViewModel characterMaster)
    {
        base.Init(characterMaster);

        SetFullTexture();
        SetLv(false);
        SetType();
        SetRarityStar();
    }

    /// <summary>
    /// EquipId 0 marks an empty slot; it gets placeholder values and no texture load.
    /// </summary>
    public override void Init(UserEquipCharacterViewModel equipChara)
    {
        base.Init(equipChara);

        if (equipCharacter.EquipId == 0)
        {
            SetNoData();

            return;
        }

        SetFullTexture();
        SetLv(true);
        SetExpGauge();
        SetType();
        SetRarityStar();
    }

    /// <summary>
    /// The texture is cleared before the request so the previous character is not shown while
    /// loading. The coroutine runs on the SystemManager object, so it keeps going if this panel is
    /// disabled.
    /// </summary>
    public void SetFullTexture()
    {
        if (fullTexture != null)
        {
            isLoadFullTexture = true;
            fullTexture.mainTexture = null;

            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<UnityEngine.Texture>("Character_Full_" + characterMaster.TextureId,
                (string succeeded, UnityEngine.Texture tex) =>
            {
                isLoadFullTexture = false;

                fullTexture.mainTexture = tex;

                // The shadow uses the same texture; MakePixelPerfect resizes the widget to that
                // texture's native size.
                if (shadowTexture != null)
                {
                    shadowTexture.mainTexture = fullTexture.mainTexture;
                    shadowTexture.MakePixelPerfect();
                }
            },
                (string failed, string reason) =>
            {
                // The flag is cleared on failure as well, so anything polling it does not wait
                // forever.
                isLoadFullTexture = false;
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + characterMaster.TextureId);
            }));
        }
    }

    /// <summary>
    /// isCharaMaster true (equip overload) shows the equipped level, false shows "1"; BookNumber 12
    /// gives "No.12".
    /// </summary>
    public void SetLv(bool isCharaMaster)
    {
        if (noLabel != null)
        {
            noLabel.text = "No." + string.Format("{0}", characterMaster.BookNumber);
        }
        if (nowLv != null)
        {
            if (isCharaMaster)
            {
                nowLv.text = string.Format("{0}", equipCharacter.Level);
            }
            else
            {
                nowLv.text = "1";
            }
        }
        if (maxLv != null)
        {
            maxLv.text = string.Format("{0}", characterMaster.MaxLevel);
        }
    }

    /// <summary>
    /// Gauge fill is (Exp − LowerExp) / (UpperExp − LowerExp); with Lower 100, Upper 300 and Exp
    /// 150 that is 50/200 = 0.25. Casting the numerator to float prevents integer division of the
    /// longs.
    /// </summary>
    public void SetExpGauge()
    {
        if (characterMaster == null)
            return;

        // Returning here when neither widget exists skips the Resources load and JSON parse.
        if (expGaugeSprite == null && remainderExpLabel == null)
            return;

            TextAsset asset = Resources.Load<TextAsset>(MAMSTER_PATH + "Type" + characterMaster.ExpTableId);

            expMasters = JsonUtil.DeserializeJsonDataArray<ExpMaster>(asset.text);
            // First throws InvalidOperationException when no row has the character's level.
            expMaster = expMasters.First(x => x.Level == equipCharacter.Level);

            if (expGaugeSprite != null)
            {
                var per = (float)(equipCharacter.Exp - expMaster.LowerExp) / (expMaster.UpperExp - expMaster.LowerExp);
                expGaugeSprite.fillAmount = per;
            }

            if (remainderExpLabel != null)
            {
                // 最低ゲージは、次のレベル-現EXP
                long exp = equipCharacter.Level < characterMaster.MaxLevel ? expMaster.UpperExp - equipCharacter.Exp : 0;
                remainderExpLabel.text = "あと" + string.Format("{0}", exp);
            }
    }

    /// <summary>
    /// Job types are shown as ZenrilinCode.JobType enum names; the second frame appears only when
    /// JobType2 is above 0, though its label is set either way.
    /// </summary>
    public void SetType()
    {
        if (type1Label != null)
        {
            type1Label.text = ((ZenrilinCode.JobType)characterMaster.JobType1).ToString();
        }

        if (type2Label != null)
        {
            if (type2Parent != null)
            {
                type2Parent.SetActive(characterMaster.JobType2 > 0 ? true : false);
            }
            type2Label.text = ((ZenrilinCode.JobType)characterMaster.JobType2).ToString();
        }
    }

    /// <summary>
    /// Star i (zero-based) is shown when i + 1 ≤ Rarity: Rarity 3 with five sprites turns on the
    /// first three, and Rarity 0 turns on none.
    /// </summary>
    public void SetRarityStar()
    {
        if (rarityStarSprites != null)
        {
            for (int i = 0; i < rarityStarSprites.Length; i++)
            {
                bool active = i + 1 <= characterMaster.Rarity ? true : false;
                rarityStarSprites[i].gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Placeholder state for an empty slot; the second type frame still follows the master's
    /// JobType2.
    /// </summary>
    public override void SetNoData()
    {
        if (fullTexture != null)
        {
            fullTexture.mainTexture = null;
        }
        if (noLabel != null)
        {
            noLabel.text = "No.";
        }
        if (nowLv != null)
        {
            nowLv.text = "00";
        }
        if (maxLv != null)
        {
            maxLv.text = "00";
        }
        if (expGaugeSprite != null)
        {
            expGaugeSprite.fillAmount = 0f;
        }
        if (remainderExpLabel != null)
        {
            remainderExpLabel.text = "あと00000000";
        }
        if (type1Label != null)
        {
            type1Label.text = "-";
        }
        if (type2Label != null)
        {
            if (type2Parent != null)
            {
                type2Parent.SetActive(characterMaster.JobType2 > 0 ? true : false);
            }
            type2Label.text = "-";
        }
        if (rarityStarSprites != null)
        {
            for (int i = 0; i < rarityStarSprites.Length; i++)
            {
                rarityStarSprites[i].gameObject.SetActive(false);
            }
        }
    }
}
