/*
 * Loads the data one battle needs from the master data held by SystemManager into private arrays,
 * then answers linear lookups by id or key from those arrays. FetchData fills every array in one
 * pass and must run after Awake, because the element table and the effect-set fallback read
 * through the JsonReader taken there. Party entities and all wave enemies are merged into one
 * array, while party and enemy skills stay apart and a flag chooses between them. Lookups log on a
 * miss; some return null, others fall back to the first entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using JsonFx.Json;


public class BattleSystemManager : Singleton<BattleSystemManager>
{
    /// <summary>
    /// Path prefix for JSON files read through _jsonReader; joined with "EffectSetDatas" and
    /// "EllementsMD" below.
    /// </summary>
    private const string jsonFileDirectory = "JsonBDatas/";

    //ViewModel
    private QuestWaveViewModel[] _questWaveViewModel;

    //Entity Data
    private EntityData[] _entityDatas;
    /// <summary>
    /// One inner array per wave of enemies, as returned by the converter; FethcEntityData also
    /// flattens it into _entityDatas.
    /// </summary>
    private EntityData[][] _waveEnemyEntityDatas;
    /// <summary>
    /// Kept apart from the party's _skillDatas because both are searched by primary_key, and the
    /// enemy_flg argument picks which array.
    /// </summary>
    private SkillData[] _enemySkillDatas;
    private EntityData[] _characterDatas;

    //AnimSetData
    private AnimSetData[] _animSetData;

    //Skill Data
    private SkillData[] _skillDatas;

    //Finish Blow Data
    private SkillData[] _finishBlowData;

    //Effect SetData
    private EffectSetData[] _effectSetData;

    //PassiveData
    private PassiveSkillData _passiveSkillData;

    //元素相性
    private float[][] _ellementData;

    /// <summary>
    /// Taken from the same GameObject in Awake; without a JsonReader component this stays null and
    /// FetchEllementsData throws a NullReferenceException.
    /// </summary>
    private JsonReader _jsonReader;

    public QuestWaveViewModel[] waveInfo { get { return _questWaveViewModel; } }
    public EntityData[] entityDatas { get { return _entityDatas; } }
    public EntityData[][] WaveEnemyEntityDatas { get { return _waveEnemyEntityDatas; } }
    public EntityData[] CharacterDatas { get { return _characterDatas; } }


    private int _continue_count;
    /// <summary>
    /// Seeded from QuestStart.ContinuePossibleNum by FetchContinueData; the setter lets battle code
    /// change the count, and a later FetchData resets it.
    /// </summary>
    public int continue_count { get { return _continue_count; } set { _continue_count = value; } }


    void Awake()
    {
        _jsonReader = GetComponent<JsonReader>();
    }

    //从服务器中获得数据
    public void FetchData()
    {
        // Each step writes only its own field from SystemManager's master data and
        // selectButtleGuestId, so calling FetchData again rebuilds every array from the current
        // quest and party selection.
        FetchBattleModelView();
        FethcEntityData();
        FetchAnimSetData();
        FetchSkillDatas();
        FetchFinishBlowData();
        FetchEffectSetData();
        FetchPassiveSkillData();
        FetchEllementsData();
        FetchContinueData();
    }

    private void FetchContinueData()
    {
        _continue_count = Singleton<SystemManager>.Instance.masterData.QuestStart.ContinuePossibleNum;
    }

    private void FetchBattleModelView()
    {
        _questWaveViewModel = Singleton<SystemManager>.Instance.masterData.QuestStart.WaveInfo;
    }

    //戦闘用のモデルデータをとってくる
    void FethcEntityData()
    {
        // Each wave's enemies become one inner array; the party conversion below uses the active
        // party base plus the members and equipment of the quest picked by selectButtleGuestId.
        _waveEnemyEntityDatas = new BattleDataConvert().ConvertToEntityDataFromEnemy(Singleton<SystemManager>.Instance.masterData.QuestStart);
        _characterDatas = new BattleDataConvert().
            ConvertToEntityDataFromParty(
                Singleton<SystemManager>.Instance.masterData.CharacterMaster,
                Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster,
                Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster,
                Singleton<SystemManager>.Instance.masterData.GetActivePartyBase(),
                Singleton<SystemManager>.Instance.masterData.GetQuestPartyMember(Singleton<SystemManager>.Instance.selectButtleGuestId),
                Singleton<SystemManager>.Instance.masterData.GetQuestEquipCharacters(Singleton<SystemManager>.Instance.selectButtleGuestId)
                );
        // Party comes first, then enemies wave by wave, so GetEntityDataById finds a party
        // character before any enemy with the same character_id; e.g. party [7] and waves
        // [[3],[7]] give [7,3,7], and id 7 returns the party entry.
        _entityDatas = _characterDatas.Concat(_waveEnemyEntityDatas.SelectMany(x => x)).ToArray();
    }

    /// <summary>
    /// Linear scan returning the first entity whose character_id matches; logs an error and returns
    /// null when none does, so callers must check.
    /// </summary>
    public EntityData GetEntityDataById(int id)
    {
        // _entityDatas is filled by FethcEntityData, so this loop depends on FetchData having
        // run before use.
        foreach (EntityData entity in _entityDatas)
        {
            if (entity.character_id == id)
            {
                return entity;
            }
        }

        Debug.LogError("No entity for ID:" + id);
        return null;
    }

    void FetchAnimSetData()
    {
        _animSetData = new BattleDataConvert().ConvertToAnimationSet(Singleton<SystemManager>.Instance.masterData.AnimationSetMaster);
    }

    /// <summary>
    /// Returns the first set with a matching id; on a miss it logs and falls back to element 0, and
    /// with an empty array that index throws IndexOutOfRangeException.
    /// </summary>
    public AnimSetData GetAnimSetDataById(int id)
    {
        AnimSetData value = null;
        foreach (AnimSetData animSetData in _animSetData)
        {
            if (animSetData.id == id)
            {
                value = animSetData;
                break;
            }
        }

        if (value == null)
        {
            Debug.LogError("No anim set data for id:" + id);
            value = _animSetData[0]; //デフォルト代入
        }

        return value;
    }


    //skill(加入時)
    private void FetchSkillDatas()
    {
        // Enemy skills come from QuestStart, party skills from the character and skill masters
        // with the selected quest's equipped characters; both lists are later searched by
        // primary_key.
        _enemySkillDatas = new BattleDataConvert().ConvertToSkillDataFromCharacter(Singleton<SystemManager>.Instance.masterData.QuestStart);
        _skillDatas = new BattleDataConvert().ConvertToSkillDataFromCharacter(
            Singleton<SystemManager>.Instance.masterData.CharacterMaster,
            Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster,
            Singleton<SystemManager>.Instance.masterData.GetQuestEquipCharacters(Singleton<SystemManager>.Instance.selectButtleGuestId)
            );
    }




    /// <summary>
    /// An equipId of 0 returns a fresh default SkillData (id 0, match 1.2f) rather than null; any
    /// other id is searched in the enemy or party list by primary_key, and a miss returns null with
    /// a warning, so callers see three outcomes.
    /// </summary>
    public SkillData GetSkillDataByPrimaryKey(long equipId,bool enemy_flg)
    {
        if (equipId == 0)
        {
            return new SkillData(); //もしないなら0番のスキル
        }

        SkillData value = null;

        if (enemy_flg)
        {
            foreach (SkillData skillData in _enemySkillDatas)
            {
                if (skillData.primary_key == equipId)
                {
                    value = skillData;
                    break;
                }
            }
        }
        else
        {
            foreach (SkillData skillData in _skillDatas)
            {
                if (skillData.primary_key == equipId)
                {
                    value = skillData;
                    break;
                }
            }
        }

        if (value == null)
        {
            Debug.LogWarning("No skill data for equip_id:" + equipId);
        }
        return value;
    }


    /// <summary>
    /// Same rules as GetSkillDataByPrimaryKey, but an entry must match both primary_key and id;
    /// with equipId 5 holding skills 3 and 4, skill_id 4 returns only the second entry. The warning
    /// on a miss names only equipId.
    /// </summary>
    public SkillData GetSkillDataByPrimaryKeyAndSkillId(long equipId, int skill_id, bool enemy_flg)
    {
        if (equipId == 0)
        {
            return new SkillData(); //もしないなら0番のスキル
        }

        SkillData value = null;

        if (enemy_flg)
        {
            foreach (SkillData skillData in _enemySkillDatas)
            {
                if ((skillData.primary_key == equipId)&&(skillData.id == skill_id))
                {
                    value = skillData;
                    break;
                }
            }
        }
        else
        {
            foreach (SkillData skillData in _skillDatas)
            {
                if ((skillData.primary_key == equipId) && (skillData.id == skill_id))
                {
                    value = skillData;
                    break;
                }
            }
        }

        if (value == null)
        {
            Debug.LogWarning("No skill data for equip_id:" + equipId);
        }
        return value;
    }

    private void FetchFinishBlowData()
    {
        _finishBlowData = new BattleDataConvert().ConvertToFinishBlowData(
            Singleton<SystemManager>.Instance.masterData.CharacterMaster,
            Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster,
            Singleton<SystemManager>.Instance.masterData.GetQuestEquipCharacters(Singleton<SystemManager>.Instance.selectButtleGuestId)
            );
    }

    /// <summary>
    /// Matches on id, not primary_key, and searches party finish blows only; a miss logs an error
    /// and returns null.
    /// </summary>
    public SkillData GetFinishBlowDataById(int id)
    {
        SkillData value = null;

        foreach (SkillData data in _finishBlowData)
        {
            if (data.id == id)
            {
                value = data;
                break;
            }
        }
        if (value == null)
        {
            Debug.LogError("No finishBlow data for id:" + id);
        }
        return value;
    }

    //EffectSet
    private void FetchEffectSetData()
    {
        // Effect sets come from the quest's own view models, so each FetchData replaces any set
        // loaded from the local file in the fallback below.
        _effectSetData = new BattleDataConvert().ConvertToEffectSetData(Singleton<SystemManager>.Instance.masterData.QuestStart.EffectSetMasterViewModels);
    }

    /// <summary>
    /// Resolution order: the first set with the requested id, else element 0 of the current array,
    /// else, when that array is empty, a simple panel is shown and the sets are reloaded from the
    /// local JSON file, whose first entry is returned.
    /// </summary>
    public EffectSetData GetEffectSETDataById(int id)
    {
        EffectSetData value = null;

        if (_effectSetData == null)
        {
            Debug.LogError("Effect Set Data is null");
        }

        foreach (EffectSetData data in _effectSetData)
        {
            if (data.id == id)
            {
                value = data;
                break;
            }
        }
        if (value == null)
        {
            Debug.LogError("No effect set data for id:" + id);
            if (_effectSetData.Length > 0)
            {
                value = _effectSetData[0];
            }
            else
            {
                SimplePanelManager simplePanelManager = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
                simplePanelManager.Init("bad effect master data bad");

                // The reload replaces _effectSetData, so later lookups in this battle search the
                // file contents until the next FetchData.
                _effectSetData = _jsonReader.GetJsonFromFileToList<EffectSetData>(jsonFileDirectory + "EffectSetDatas");
                value = _effectSetData[0];
            }
        }

        return value;
    }

    //パッシブデータ
    private void FetchPassiveSkillData()
    {
        BattleDataConvert convert = new BattleDataConvert();
        // One PassiveSkillData is built for the active party base, and GetPassivSkillData hands
        // out this same instance.
        PassiveSkillData stataphanData = convert.ConvertToPassiveSkillData(
            Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster,
            Singleton<SystemManager>.Instance.masterData.GetActivePartyBase()
        );
        _passiveSkillData = stataphanData; 
    }

    public PassiveSkillData GetPassivSkillData()
    {
        return _passiveSkillData;
    }

    //元素相性配列
    void FetchEllementsData()
    {
        // Unlike the other data, the element table is read from a local JSON file, not from
        // SystemManager; rows are indexed by attacker element and columns by defender element,
        // both 1-based.
        _ellementData = _jsonReader.GetJsonFromFileToList<float[]>(jsonFileDirectory + "EllementsMD");
        return;   
    }

    public float[][] GetEllementData()
    {
        return _ellementData;
    }

    /// <summary>
    /// Element numbers start at 1, so both are shifted down, and only the defender index is clamped
    /// at 0. Example: attacker 2, defender 0 reads _ellementData[1][0]; attacker 2, defender 3
    /// reads _ellementData[1][2].
    /// </summary>
    public float GetEllementAttackFactor(int attackerEllement, int defencerElement)
    {
        return _ellementData[attackerEllement - 1][Mathf.Max(defencerElement - 1, 0)];
    }

}

/// <summary>
/// Effect and sound names for one attack's phases, matched by id in GetEffectSETDataById and loaded
/// either from quest data or the local EffectSetDatas file.
/// </summary>
public class EffectSetData
{
    public int id;
    public string atk_start;
    public string atk_middle;
    public string atk_dmg;
    public string move;
    public string se_start;
    public string se_middle;
    public string se_dmg;
}

/// <summary>
/// Battle stats and presentation ids for one party member or enemy; Enemyflg tells the two apart.
/// Fields with initializers keep those values whenever a converter leaves them untouched.
/// </summary>
public class EntityData
{

    public long primary_key; //誰が誰に使うかの逆引きするためのキー
    public int character_id;
    public int texture_id;
    public int sprite_id;
    public int body_type;
    public int animset_id;
    public int skill_id; //アクティブスキル戦闘と基本攻撃
    public int finish_blow_id;
    public int atk_type;
    public int aura_type; //エフェクト
    public int effect_set_id;
    /// <summary>
    /// Defaults to 1 so an unset entity maps to row or column 0 of the element table after the
    /// 1-based shift.
    /// </summary>
    public int element = 1;
    public int jobType1; //戦士とか
    public int jobType2; //筋力とか
    public int turnMin;//使用条件
    public int turnMax;
    public float force;
    public float up_speed;
    public float down_speed;
    public float good_h = 20f; //オリジナル
    public float just_h = 70f; //オリジナル

    public float justFactor = 0.06f; //JUST判定値 + justFactor*Lv
    public float goodFactor = 0.01f; //GOOD判定値 + justFactor*Lv
    public float MaxChargeTime = 2; //SKILL最大チャージ時間
    public float ChargeAddTime = 1.5f; //タッチ増加時間

    //Status
    public int hp;
    public int def;
    public int atk;
    public int heal;
    public long Exp;
    public long GrowthPoint;

    public bool IsCharacterDrop;
    public int DropCharacterRarity;

    public bool IsBonusGrowthPointDrop;
    public long BonusGrowthPoint;
    
    public int PositionId;
    public float HeartDropRate;

    public bool IsEventItemDrop;
    public string EventItemBundleName;
    public long EventItemNum;


    //パーティ判別
    public bool Enemyflg;
    public int enemy_type;
    public bool has_voice;
    public int enemy_skill_group_is;
    public bool enemy_first_attack;
    public int skill_use_index;
    public EnemyAi[] enemyAi;
  


    /// <summary>
    /// One entry of an enemy's enemyAi list; enemy_hp_percent_end stays -1 unless the data sets it.
    /// </summary>
    public class EnemyAi
    {
        public int enemy_skill_ids;
        public int enemy_trigger_percentage;
        public int enemy_hp_percent;
        public int enemy_hp_percent_end = -1;
        public int trigger_type;
    }

}

/// <summary>
/// Builds one EntityData per featured gacha slot in slot order; a slot with CharacterId 0 gets an
/// empty EntityData, so indices still line up with GachaFeaturedMasters.
/// </summary>
public class GachaDataConvert
{
    public EntityData[] ConvertToEntityDataFromGacha(CharacterMasterViewModel[] character, CharacterSkillMasterViewModel[] skills,CharacterFinishBlowMasterViewModel[] finishModels,GachaMasterViewModel gacha_data){
        List<EntityData> valList = new List<EntityData>();

        for (int i = 0; i < gacha_data.GachaFeaturedMasters.Length; i++)
        {
            if (gacha_data.GachaFeaturedMasters[i].CharacterId != 0)
            {

                // The character master is found first because the skill and finish-blow lookups
                // key off its SkillId and FinishBlowId.
                CharacterMasterViewModel _character = character.FirstOrDefault(x => x.CharacterId == gacha_data.GachaFeaturedMasters[i].CharacterId);
                CharacterSkillMasterViewModel skill = skills.FirstOrDefault(x => x.SkillId == _character.SkillId);
                CharacterFinishBlowMasterViewModel finish = finishModels.FirstOrDefault(x => x.FinishBlowId == _character.FinishBlowId);
                valList.Add(ConvertToEntityDataFromGacha(_character, skill, finish));
            }
            else
            {
                valList.Add(ConvertToEntityDataFromGachaEmpty());
            }
        }


        return valList.ToArray();
    }

    /// <summary>
    /// Copies presentation, fight and base status fields; def, Exp, drop fields and enemy fields
    /// keep their defaults, and justFactor and goodFactor keep their initializers.
    /// </summary>
    private EntityData ConvertToEntityDataFromGacha(CharacterMasterViewModel master, CharacterSkillMasterViewModel skill, CharacterFinishBlowMasterViewModel finish)
    {
        EntityData returnValue;
        EntityData entity = new EntityData();

        entity.character_id = master.CharacterId;
        entity.sprite_id = master.SpriteId;
        entity.texture_id = master.TextureId;
        entity.body_type = master.BodyType;
        entity.animset_id = master.AnimSetId;
        entity.atk_type = master.AtkType;
        entity.aura_type = master.AuraType;
        entity.effect_set_id = master.EffectSetId;

        entity.skill_id = skill.SkillId;
        entity.finish_blow_id = finish.FinishBlowId;


        //Fight elements
        entity.element = master.Element;
        entity.force = master.Force;
        entity.up_speed = master.UpSpeed;
        entity.down_speed = master.DownSpeed;
        entity.good_h = master.GoodH;
        entity.just_h = master.JustH;

        //status
        entity.hp = master.BaseHp;
        entity.atk = master.BaseAttack;
        entity.heal = master.BaseHeal;

        entity.jobType1 = master.JobType1;
        entity.jobType2 = master.JobType2;

        entity.MaxChargeTime = master.MaxChargeTime;
        entity.ChargeAddTime = master.ChargeAddTime;

        returnValue = entity;

        return returnValue;

    }

    //パーティがヌルだった時
    private EntityData ConvertToEntityDataFromGachaEmpty()
    {
        // Every field at its default, e.g. character_id 0, element 1, good_h 20 and just_h 70.
        EntityData entity = new EntityData();
        return entity;

    }


}


public class PassiveSkillData
{
    public int id;
    public int id_formula;
    public float value;
    public int element; //パッシブを付与している元素
    public int jobType;

}

/// <summary>
/// Also the shape of new SkillData() returned for equipId 0: id 0, null names and effect strings,
/// match 1.2f.
/// </summary>
public class SkillData
{
    public long primary_key; //UnitだとuserUnityメタテーブル参照。MasterはないのでvirtualなID
    public int id;
    public int id_formula;
    public int id_anim; //使っていない
    public int skill_type;
    public string name;
    public string description;
    public float value;
    public int element;
    public int counter;
    public string eff1; //エフェクトのファイル名
    public string eff2;
    public string eff3;
    public string se1;
    public string se2;
    public string se3;
    public int turn_max;
    public string eff4;
    public string se4;
    public float match = 1.2f; //オリジナル

}



public class WaveMonsterData
{
    public int entityId;
    public int lvl;
}
