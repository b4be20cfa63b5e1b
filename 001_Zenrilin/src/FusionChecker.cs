/*
 * Answers fusion rule questions for one base equip character and its materials, using character
 * and skill master arrays passed in by the caller. Character masters are found by CharacterId, and
 * skill masters are reached through the character master's SkillId. IsSkillLevelOverUp is the only
 * method that uses the stored base and materials; the other checks take their arguments directly.
 */
using System.Linq;
using Zenrilin.Common.Constant;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

public class FusionChecker {

    private readonly UserEquipCharacterViewModel _baseUserEquipCharacter;
    private readonly UserEquipCharacterViewModel[] _materialUserEquipCharacters;
    private readonly CharacterMasterViewModel[] _characterMasters;
    private readonly CharacterSkillMasterViewModel[] _skillMasters;

    public FusionChecker(CharacterMasterViewModel[] characterMasters, CharacterSkillMasterViewModel[] skillMasters, UserEquipCharacterViewModel baseUserEquipCharacter, UserEquipCharacterViewModel[] materialUserEquipCharacters) {
        _baseUserEquipCharacter = baseUserEquipCharacter;
        _materialUserEquipCharacters = materialUserEquipCharacters;
        _characterMasters = characterMasters;
        _skillMasters = skillMasters;
    }

    // キャラクターマスタを取得
    private CharacterMasterViewModel GetCharacterMaster(UserEquipCharacterViewModel userEquipCharacter)
    {
        // Returns null when no master has the character's id.
        return _characterMasters.FirstOrDefault(x => x.CharacterId == userEquipCharacter.CharacterId);
    }

    // スキルマスタを取得する
    private CharacterSkillMasterViewModel GetCharacterSkillMaster(UserEquipCharacterViewModel userEquipCharacter)
    {
        var characterMaster = GetCharacterMaster(userEquipCharacter);
        // Follows two lookups: the equip character's master, then the skill master with that
        // master's SkillId.
        return _skillMasters.FirstOrDefault(x => x.SkillId == characterMaster.SkillId);
    }

    /// <summary>
    /// 成長ポイントが足りなく、合成をすることができない
    /// </summary>
    /// <returns></returns>
    public bool  ShortageGrowthPoint(long userGrowthPoint, long needPoint) {
        // The comparison is strict, so having exactly the needed points is not a shortage.
        if (userGrowthPoint < needPoint) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// キャラのレベルが限界
    /// </summary>
    /// <returns></returns>
    public bool IsCharacterLevelLimit(UserEquipCharacterViewModel userEquipCharacter) {
        // Reaching MaxLevel counts as the limit; for example, level 60 with MaxLevel 60 returns
        // true.
        if (userEquipCharacter.Level >= GetCharacterMaster(userEquipCharacter).MaxLevel) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// スキルのレベルが限界
    /// </summary>
    /// <returns></returns>
    public bool IsSkillLevelLimit(UserEquipCharacterViewModel userEquipCharacter) {
        // Like the character check, but it compares SkillLevel with the skill master's MaxLevel.
        if (userEquipCharacter.SkillLevel >= GetCharacterSkillMaster(userEquipCharacter).MaxLevel) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ベースと選択したキャラクター
    /// </summary>
    /// <returns></returns>
    public bool IsSameCharacterId(UserEquipCharacterViewModel userEquipCharacter1, UserEquipCharacterViewModel userEquipCharacter2) {

        var character1 = GetCharacterMaster(userEquipCharacter1);
        var character2 = GetCharacterMaster(userEquipCharacter2);

        // Compares the ids of the looked-up masters, so both equip characters must resolve to a
        // master.
        return character1.CharacterId == character2.CharacterId;
    }

    /// <summary>
    /// ベースと選択したキャラクター
    /// </summary>
    /// <returns></returns>
    public bool IsSameSkillId(UserEquipCharacterViewModel userEquipCharacter1, UserEquipCharacterViewModel userEquipCharacter2) {

        // Two different characters share a skill when their masters point to the same SkillId.
        var skill1 = GetCharacterSkillMaster(userEquipCharacter1);
        var skill2 = GetCharacterSkillMaster(userEquipCharacter2);

        return skill1.SkillId == skill2.SkillId;
    }

    /// <summary>
    /// スキルレベル上限を超えるかどうか
    /// triue  : 超える 
    /// false  : 超えない
    /// </summary>
    /// <returns></returns>
    public bool IsSkillLevelOverUp() {

        // Only materials that share the base's skill are counted; the rest are ignored.
        int upMaxLevel = 0;       // スキルの上限を突破
        int notLevelOverUp = 0 ;  // スキルの上限突破してない

        var skillMaster = GetCharacterSkillMaster(_baseUserEquipCharacter);

        foreach (var material in _materialUserEquipCharacters) {
            // A same-skill material counts toward upMaxLevel only if it is at its own character
            // level limit; otherwise it goes into notLevelOverUp.
            if (IsSameSkillId(_baseUserEquipCharacter, material) && IsCharacterLevelLimit(material)) {
                ++upMaxLevel; ;
            } else if (IsSameSkillId(_baseUserEquipCharacter, material) && !IsCharacterLevelLimit(material)) {
                ++notLevelOverUp;
            }
        }

        // Worked example with MaxLevel 5 and base skill level 3: two maxed materials give 3+2=5,
        // which returns true only if an unmaxed same-skill material is also chosen. Three maxed
        // materials give 6>5, which returns true.
        if (_baseUserEquipCharacter.SkillLevel + upMaxLevel == skillMaster.MaxLevel && notLevelOverUp > 0) {
            return true;
        } else if (_baseUserEquipCharacter.SkillLevel + upMaxLevel > skillMaster.MaxLevel) {
            return true;
        }

        return false;
    }
}
