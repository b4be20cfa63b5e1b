/*
 * Turns server view models (master data, quest start data and user party, equipment and friend
 * data) into the battle system's records: animation sets, entity records for enemies, party
 * members and guests, skill and finish-blow records, passive skills and effect sets. Each public
 * method walks its input arrays in order and hands each item to a private overload that copies the
 * fields into a new record. Related records are found by id with First, so an id with no match
 * throws InvalidOperationException, and when ids repeat the first match wins. The class keeps no
 * state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;

/// <summary>
/// Holds no fields; every method builds its result only from its arguments.
/// </summary>
public class BattleDataConvert
{
    /// <summary>
    /// Maps one-to-one, so the result has the same length and order as models; an empty input gives
    /// an empty array.
    /// </summary>
    public AnimSetData[] ConvertToAnimationSet(AnimationSetMasterViewModel[] models)
    {
        return
            models.Select(
                    x =>
                        new AnimSetData()
                        {
                            id = x.Id,
                            idle = x.Idle,
                            run = x.Run,
                            atk = x.Atk,
                            dmg = x.Dmg,
                            win = x.Win,
                            lose = x.Lose,
                            combo1 = x.Combo1,
                            combo2 = x.Combo2,
                            combo3 = x.Combo3,
                            combo4 = x.Combo4,
                            fin = x.Fin,
                            skill = x.Skill
                        })
                .ToArray();
    }

    /// <summary>
    ///     クエストに登場する敵をEntityDataに変換して返す
    /// </summary>
    public EntityData[][] ConvertToEntityDataFromEnemy(QuestStartViewModel quest)
    {
        // Builds a jagged result with one inner array per wave, in WaveInfo order, and each inner
        // array follows that wave's MonsterPosition order.
        var allData = new List<EntityData[]>();
        foreach (var wave in quest.WaveInfo)
        {
            var waveDataList = new List<EntityData>();
            foreach (var monsterPositionViewModel in wave.MonsterPosition)
            {
                // Each position must name a MonsterId present in MonsterStatusViewModels, and that
                // status's EnemyId must exist in EnemyCharacterMasterViewModels; otherwise First
                // throws and no waves are returned.
                var enemyStatus =
                    quest.MonsterStatusViewModels.First(x => x.MonsterId == monsterPositionViewModel.MonsterId);
                var enemyCharacter =
                    quest.EnemyCharacterMasterViewModels.First(x => x.EnemyId == enemyStatus.EnemyId);

                // A SkillGroupId of 0 skips the skill-group lookup and passes null patterns, so
                // the entity gets no enemyAi array and enemy_first_attack is not set here.
                if (enemyStatus.SkillGroupId == 0)
                {
                    waveDataList.Add(ConvertToEntityDataFromEnemy(enemyCharacter, enemyStatus,
                        monsterPositionViewModel, null));
                    continue;
                }

                // Any nonzero group id must exist in EnemySkillGroupViewModels or First throws;
                // its patterns become the enemy's AI entries.
                EnemySkillGroupViewModel enemyskillgroups = quest.EnemySkillGroupViewModels.First(x => x.SkillGroupId == enemyStatus.SkillGroupId);
                waveDataList.Add(ConvertToEntityDataFromEnemy(enemyCharacter,enemyStatus,monsterPositionViewModel, enemyskillgroups.EnemySkillPatterns));
            }
            allData.Add(waveDataList.ToArray());
        }


        return allData.ToArray();
    }

    /// <summary>
    ///     敵のDataConvert
    /// </summary>
    private EntityData ConvertToEntityDataFromEnemy(EnemyCharacterMasterViewModel model, MonsterMasterViewModel status, MonsterPositionViewModel monsterPositionViewModel, EnemySkillPattern[] skills)
    {
        // entity and entityData point to the same new object, so the fields set on entityData are
        // the ones returned.
        EntityData entity;
        var entityData = new EntityData();
        // The key is the MonsterId, not the position, so two positions that use the same monster
        // produce entities with equal primary_key values.
        entityData.primary_key = status.MonsterId;
        // Appearance, motion and timing fields come from the enemy character master, while
        // element, skill and combat stats come from the monster status.
        entityData.enemy_type = model.EnemyType;
        entityData.character_id = model.CharacterId;
        entityData.has_voice = model.HasVoice;
        entityData.texture_id = model.TextureId;
        entityData.sprite_id = model.SpriteId;
        entityData.body_type = model.BodyType;
        entityData.aura_type = model.AuraType;
        entityData.animset_id = model.AnimSetId;
        entityData.atk_type = model.AtkType;
        entityData.effect_set_id = model.EffectSetId;
        entityData.element = status.Element;
        entityData.skill_id = status.SkillId;
        entityData.force = model.Force;
        entityData.up_speed = model.UpSpeed;
        entityData.down_speed = model.DownSpeed;
        entityData.good_h = model.GoodH;
        entityData.just_h = model.JustH;
        entityData.goodFactor = model.GoodFactor;
        entityData.justFactor = model.JustFactor;
        entityData.hp = status.Hp;
        entityData.def = status.Defence;
        entityData.atk = status.Attack;
        entityData.heal = status.Heal;
        entityData.turnMin = status.TurnMin;
        entityData.turnMax = status.TurnMax;
        // Position, reward and drop fields come from this wave slot, so the same monster can carry
        // different drops in different slots.
        entityData.PositionId = monsterPositionViewModel.PositionId;
        entityData.Exp = monsterPositionViewModel.Exp;
        entityData.GrowthPoint = monsterPositionViewModel.GrowthPoint;
        entityData.IsCharacterDrop = monsterPositionViewModel.IsCharacterDrop;
        entityData.DropCharacterRarity = monsterPositionViewModel.DropCharacterRarity;
        entityData.IsBonusGrowthPointDrop = monsterPositionViewModel.IsBonusGrowthPointDrop;
        entityData.BonusGrowthPoint = monsterPositionViewModel.BonusGrowthPoint;
        entityData.HeartDropRate = monsterPositionViewModel.HeartDropRate;
        // Only this enemy path sets Enemyflg to true; the party and guest conversions below leave
        // it at the EntityData default.
        entityData.Enemyflg = true;
        entityData.IsEventItemDrop = monsterPositionViewModel.IsEventItemDrop;
        entityData.EventItemBundleName = monsterPositionViewModel.EventItemBundleName;
        entityData.EventItemNum = monsterPositionViewModel.EventItemNum;
        entityData.enemy_skill_group_is = status.SkillGroupId;
        entity = entityData;
        // With null patterns enemyAi keeps its default value, so callers must handle an entity
        // that has no AI array.
        if (skills != null)
        {
            // The array is sized to the pattern count and filled in the same order; an empty
            // pattern list gives an empty array.
            entity.enemyAi = new EntityData.EnemyAi[skills.Length];
            for (int i = 0; i < skills.Length; i++)
            {
                entity.enemyAi[i] = new EntityData.EnemyAi();

                entity.enemyAi[i].enemy_skill_ids = skills[i].SkillId;
                entity.enemyAi[i].enemy_trigger_percentage = skills[i].TriggerPercentage;
                entity.enemyAi[i].enemy_hp_percent = skills[i].HpPercentage;
                entity.enemyAi[i].trigger_type = skills[i].TriggerType;
                entity.enemyAi[i].enemy_hp_percent_end = skills[i].HpPercentageEnd;
                // Any one pattern with the FirstAttack trigger turns the flag on. Later patterns
                // never turn it off, so for patterns [Normal, FirstAttack, Normal] the flag ends
                // up true.
                if (entity.enemyAi[i].trigger_type == (int)EnemySkillTriggerType.FirstAttack)
                    entity.enemy_first_attack = true;
            }
        }
        return entity;
    }

    /// <summary>
    ///     パーティに属しているキャラをEntityDataに変換して返す
    /// </summary>
    public EntityData[][] ConvertToEntityDataFromParty(
        CharacterMasterViewModel[] character, CharacterSkillMasterViewModel[] skills, CharacterFinishBlowMasterViewModel[] finishModels, int activePartyId, UserPartyBaseViewModel[] partyAll,
        UserPartyMemberViewModel[] memberAll, UserEquipCharacterViewModel[] equipAll)
    {
        var returnDataAll = new List<EntityData[]>();
        // Logs the starting index and an end value worked out from activePartyId and the party
        // count.
        Debug.LogLannorix("from " + (activePartyId - 1) + " to " + (partyAll.Length + activePartyId - 1));
        // activePartyId is used as a 1-based position in partyAll, not compared with PartyId. It
        // must lie between 1 and partyAll.Length, or the first partyAll[index] read throws.
        int index = activePartyId - 1;
        // Each party is visited exactly once, starting at the active one and wrapping around. With
        // 5 parties and activePartyId 3, the order of indexes is 2, 3, 4, 0, 1, so the active
        // party's entities are always at result index 0.
        for (int i = 0; i < partyAll.Length; i++)
        {
            var party = partyAll[index];
            // Members are chosen by PartyId and keep their order from memberAll.
            var member =
                memberAll.Where(x => x.PartyId == party.PartyId).ToArray();
            // Keeps only equipment that one of this party's members references. The member EquipId
            // projection is evaluated again for each equip entry.
            var equip =
                equipAll.Where(x => member.Select(y => y.EquipId).Contains(x.EquipId)).ToArray();

            returnDataAll.Add(ConvertToEntityDataFromParty(character, skills, finishModels, party, member, equip));

            index++;
            // Wraps back to the first party after the last index, which produces the rotation.
            if (index > partyAll.Length - 1)
            {
                index = 0;
            }
        }
        return returnDataAll.ToArray();
    }


    /// <summary>
    ///     全部のパーティに属しているキャラをEntityDataに変換して返す
    /// </summary>
    public EntityData[][] ConvertToEntityDataFromPartyAll(
        CharacterMasterViewModel[] character, CharacterSkillMasterViewModel[] skills, CharacterFinishBlowMasterViewModel[] finishModels,
        UserPartyBaseViewModel[] partyAll,
        UserPartyMemberViewModel[] memberAll, UserEquipCharacterViewModel[] equipAll)
    {
        var returnDataAll = new List<EntityData[]>();
        // Unlike the rotating overload, this keeps partyAll order, so result index i matches
        // partyAll[i].
        for (int i = 0; i < partyAll.Length; i++)
        {
            var party = partyAll[i];
            var member =
                memberAll.Where(x => x.PartyId == party.PartyId).ToArray();
            var equip =
                equipAll.Where(x => member.Select(y => y.EquipId).Contains(x.EquipId)).ToArray();

            returnDataAll.Add(ConvertToEntityDataFromParty(character, skills, finishModels, party, member, equip));
        }
        return returnDataAll.ToArray();
    }

    /// <summary>
    ///     ひとつのパーティに属しているキャラをEntityDataに変換して返す
    /// </summary>
    public EntityData[] ConvertToEntityDataFromParty(CharacterMasterViewModel[] character,
                                                     CharacterSkillMasterViewModel[] skills, CharacterFinishBlowMasterViewModel[] finishModels,
                                                     UserPartyBaseViewModel party,
                                                     UserPartyMemberViewModel[] member, UserEquipCharacterViewModel[] equip)
    {
        var returnData = new List<EntityData>();
        foreach (var memberdata in member)
        {
            // Each member must resolve to an equip, then a character master, then its skill and
            // finish blow, in that order. Any missing link throws and ends the whole conversion.
            var userEquip = equip.First(x => x.EquipId == memberdata.EquipId);
            var master = character.First(x => x.CharacterId == userEquip.CharacterId);
            var skill = skills.First(x => x.SkillId == master.SkillId);
            var finish = finishModels.First(x => x.FinishBlowId == master.FinishBlowId);
            // Output follows the order of the member array.
            returnData.Add(ConvertToEntityDataFromParty(master, skill, finish, memberdata, userEquip));
        }
        return returnData.ToArray();
    }

    /// <summary>
    ///     パーティのキャラをEntityDataに変換する
    /// </summary>
    private EntityData ConvertToEntityDataFromParty(CharacterMasterViewModel master, CharacterSkillMasterViewModel skill, CharacterFinishBlowMasterViewModel finish, UserPartyMemberViewModel model,
                                                    UserEquipCharacterViewModel character)
    {
        EntityData entity;

        // Identity and motion data come from the character master. Combat stats are the equip's
        // base value plus its Break value, e.g. Hp 1000 and BreakHp 200 give hp 1200. Fields not
        // listed here, such as def and Enemyflg, keep EntityData's defaults.
        entity = new EntityData
                    {
                        primary_key = character.EquipId,

                        character_id = master.CharacterId,
                        has_voice = true,
                        texture_id = master.TextureId,
                        sprite_id = master.SpriteId,
                        body_type = master.BodyType,
                        aura_type = master.AuraType,
                        animset_id = master.AnimSetId,
                        atk_type = master.AtkType,
                        effect_set_id = master.EffectSetId,
                        skill_id = skill.SkillId,
                        finish_blow_id = finish.FinishBlowId,
                        element = master.Element,
                        force = master.Force,
                        up_speed = master.UpSpeed,
                        down_speed = master.DownSpeed,
                        good_h = master.GoodH,
                        just_h = master.JustH,
                        hp = character.Hp + character.BreakHp,
                        atk = character.Attack + character.BreakAttack,
                        heal = character.Heal + character.BreakHeal,

                        jobType1 = master.JobType1,
                        jobType2 = master.JobType2,
                        MaxChargeTime = master.MaxChargeTime,
                        ChargeAddTime = master.ChargeAddTime,
                    };
        return entity;
    }

    /// <summary>
    ///     フレンドキャラをEntityデータに変換する
    /// </summary>
    public EntityData ConvertToEntityDataFromGuest(CharacterMasterViewModel[] masters, CharacterSkillMasterViewModel[] skills, CharacterFinishBlowMasterViewModel[] finishs, UserFriendViewModel[] friends, QuestGuestUserViewModel[] guests, int guestGameId)
    {
        // The friend list is searched first, so a GameId present in both lists takes the friend's
        // equipment. A GameId found in neither list makes the guests.First call throw.
        UserEquipCharacterViewModel character;
        if (friends.Any(x => x.GameId == guestGameId))
        {
            UserFriendViewModel guest = friends.First(x => x.GameId == guestGameId);
            character = guest.UserEquipCharacter;
        }
        else
        {
            QuestGuestUserViewModel guest = guests.First(x => x.GameId == guestGameId);
            character = guest.UserEquipCharacter;
        }
        // Master, skill and finish blow are resolved the same way as for party members, and a
        // missing id throws.
        CharacterMasterViewModel master = masters.First(x => x.CharacterId == character.CharacterId);
        CharacterSkillMasterViewModel skill = skills.First(x => x.SkillId == master.SkillId);
        CharacterFinishBlowMasterViewModel finish = finishs.First(x => x.FinishBlowId == master.FinishBlowId);

        EntityData entity;
        // Builds the same stat sums as the party version, but has_voice, job types and charge
        // times are not assigned here and keep their defaults.
        entity = new EntityData
                    {
                        primary_key = character.EquipId,
                        character_id = master.CharacterId,
                        sprite_id = master.SpriteId,
                        texture_id = master.TextureId,
                        body_type = master.BodyType,
                        animset_id = master.AnimSetId,
                        atk_type = master.AtkType,
                        aura_type = master.AuraType,
                        effect_set_id = master.EffectSetId,
                        skill_id = skill.SkillId,
                        finish_blow_id = finish.FinishBlowId,
                        element = master.Element,
                        force = master.Force,
                        up_speed = master.UpSpeed,
                        down_speed = master.DownSpeed,
                        good_h = master.GoodH,
                        just_h = master.JustH,
                        hp = character.Hp + character.BreakHp,
                        atk = character.Attack + character.BreakAttack,
                        heal = character.Heal + character.BreakHeal
                    };
        return entity;
    }

    /// <summary>
    ///     キャラのスキルをシステム用に変換
    /// </summary>
    public SkillData[] ConvertToSkillDataFromCharacter(CharacterMasterViewModel[] characters, CharacterSkillMasterViewModel[] model, UserEquipCharacterViewModel[] equips)
    {
        // Produces one SkillData per equip entry in equips order, each keyed by its EquipId.
        var returnData = new List<SkillData>();
        foreach (var equip in equips)
        {
            // The equip's character must exist in characters and its SkillId in model; otherwise
            // First throws.
            var character = characters.First(x => x.CharacterId == equip.CharacterId);
            returnData.Add(
                ConvertToSkillDataFromCharacter(
                    character.CharacterId,
                    model.First(x => x.SkillId == character.SkillId), equip));
        }
        return returnData.ToArray();
    }

    /// <summary>
    ///     キャラのスキルをシステム用に変換（単体）
    /// </summary>
    private SkillData ConvertToSkillDataFromCharacter(int characterId, CharacterSkillMasterViewModel model, UserEquipCharacterViewModel equip)
    {
        var returnData = new SkillData();

        //カウンターの計算
        var _counter = model.Counter - (equip.SkillLevel - 1);
        if (_counter < 0) _counter = 0;

        // The counter is the only field derived from the equip. All other fields are copied from
        // the skill master, with EquipId as the key.
        returnData = new SkillData
                        {
                            primary_key = equip.EquipId,
                            id = model.SkillId,
                            id_formula = model.FormulaId,
                            id_anim = model.AnimId,
                            skill_type = model.SkillType,
                            name = model.Name,
                            description = model.Desc,
                            value = model.Value,
                            element = model.Element,
                            match = model.Match,
                            counter = _counter,
                            eff1 = model.Eff1,
                            eff2 = model.Eff2,
                            eff3 = model.Eff3,
                            se1 = model.Se1,
                            se2 = model.Se2,
                            se3 = model.Se3,
                            eff4 = model.Eff4,
                            se4 = model.Se4
                        };
        return returnData;
    }

    /// <summary>
    /// Produces one finish-blow SkillData per equip in equips order, using each character's
    /// FinishBlowId.
    /// </summary>
    public SkillData[] ConvertToFinishBlowData(CharacterMasterViewModel[] characters,
        CharacterFinishBlowMasterViewModel[] model, UserEquipCharacterViewModel[] equips)
    {
        List<SkillData> returnData = new List<SkillData>();
        foreach (var equip in equips)
        {
            var character = characters.First(x => x.CharacterId == equip.CharacterId);
            returnData.Add(
                ConvertToFinishBlowData(
                    character.CharacterId,
                    model.First(x => x.FinishBlowId == character.FinishBlowId)));
        }
        return returnData.ToArray();
    }

    private SkillData ConvertToFinishBlowData(int characterId, CharacterFinishBlowMasterViewModel model)
    {
        // The key is the FinishBlowId, so equips that share a finish blow produce records with
        // equal keys. The counter is copied unchanged, with no skill-level reduction.
        return new SkillData
                    {
                        primary_key = model.FinishBlowId,
                        id = model.FinishBlowId,
                        id_formula = model.FormulaId,
                        id_anim = model.AnimId,
                        skill_type = model.SkillType,
                        name = model.Name,
                        description = model.Desc,
                        value = model.Value,
                        element = model.Element,
                        match = model.Match,
                        counter = model.Counter,
                        eff1 = model.Eff1,
                        eff2 = model.Eff2,
                        eff3 = model.Eff3,
                        se1 = model.Se1,
                        se2 = model.Se2,
                        se3 = model.Se3,
                        eff4 = model.Eff4,
                        se4 = model.Se4
                    };
    }

    /// <summary>
    ///     クエストに登場する敵スキルをSkillDataに変換して返す
    /// </summary>
    public SkillData[] ConvertToSkillDataFromCharacter(QuestStartViewModel quest)
    {
        // Gathers the SkillData for every skill in every enemy skill pattern the quest's monsters
        // use.
        var enemySkills = quest.EnemySkillMasterViewModels;
        var enemystats = quest.MonsterStatusViewModels;
        var enemySkillGroup = quest.EnemySkillGroupViewModels;
        var returnData = new List<SkillData>();

        // With no skill-group list the result is an empty array, and the status and skill lists
        // are never read.
        if (quest.EnemySkillGroupViewModels == null)
        {
            return returnData.ToArray();
        }

        // For each monster status, every group with a matching SkillGroupId adds its patterns in
        // order. A skill used by two monsters therefore appears twice, once for each MonsterId
        // key.
        foreach (var enemystatus in enemystats)
        {
            foreach (var esg in enemySkillGroup)
            {
                if (enemystatus.SkillGroupId == esg.SkillGroupId)
                {
                    foreach (var skill in esg.EnemySkillPatterns)
                    {
                        var enemySkillId = skill.SkillId;
                        // Skill ids missing from the enemy skill master are skipped quietly,
                        // whereas the entity conversion throws on a missing id.
                        if (enemySkills.Any(x => x.SkillId == enemySkillId))
                            returnData.Add(
                                ConvertToSkillDataFromCharacter(
                                    enemySkills.First(x => x.SkillId == enemySkillId),
                                    enemystatus));
                    }
                }
            }
        }
        return returnData.ToArray();
    }

    /// <summary>
    ///     敵のスキルデータをシステムのスキルに変換する
    /// </summary>
    private SkillData ConvertToSkillDataFromCharacter(EnemySkillMasterViewModel skill, MonsterMasterViewModel status)
    {
        // Keyed by MonsterId so each monster's copy of a skill can be told apart. turn_max is set
        // only in this enemy version.
        var returnData = new SkillData
                            {
                                primary_key = status.MonsterId,
                                id = skill.SkillId,
                                id_formula = skill.FormulaId,
                                id_anim = skill.AnimId,
                                skill_type = skill.SkillType,
                                name = skill.Name,
                                description = skill.Desc,
                                value = skill.Value,
                                element = skill.Element,
                                match = skill.Match,
                                counter = skill.Counter,
                                eff1 = skill.Eff1,
                                eff2 = skill.Eff2,
                                eff3 = skill.Eff3,
                                se1 = skill.Se1,
                                se2 = skill.Se2,
                                se3 = skill.Se3,
                                turn_max = skill.TurnMax,
                                eff4 = skill.Eff4,
                                se4 = skill.Se4
                            };
        return returnData;
    }

    /// <summary>
    ///     パッシブスキルデータをシステム用に変換
    /// </summary>
    public PassiveSkillData ConvertToPassiveSkillData(PassiveSkillMasterViewModel[] masters,
                                                      UserPartyBaseViewModel party)
    {
        // The party's PassiveSkillId must exist in masters, or First throws.
        PassiveSkillMasterViewModel master = masters.First(x => x.PassiveSkillId == party.PassiveSkillId);
        var returnData = new PassiveSkillData
                            {
                                id = master.PassiveSkillId,
                                id_formula = master.FomulaId,
                                value = master.Value,
                                element = master.Element,
                                jobType = master.JobType
                            };
        return returnData;
    }

    /// <summary>
    ///     エフェクトセットをシステム用に変換
    /// </summary>
    public EffectSetData[] ConvertToEffectSetData(EffectSetMasterViewModel[] masters)
    {
        // Maps each effect set master to one record, keeping the input order and length.
        return
            masters.Select(
                    x =>
                        new EffectSetData()
                        {
                            id = x.EffectSetId,
                            move = x.Move,
                            atk_start = x.AtkStart,
                            atk_middle = x.AtkMiddle,
                            atk_dmg = x.AtkDmg,
                            se_start = x.SeStart,
                            se_middle = x.SeMiddle,
                            se_dmg = x.SeDmg
                        })
                .ToArray();
    }
}
