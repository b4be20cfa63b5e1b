/*
 * Builds asset bundle names from per-category name templates. Each AssetBundleCategory member
 * carries a template in its EnumValue attribute under the key "AssetBundleName". The string
 * overload fills the template's {0} slot with one key, and the string-array overload does this for
 * many keys. The two character-array overloads pick an ID from each character model and pass the
 * IDs on as strings.
 */
using System;
using System.Linq;

using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// AssetBundleNameを取得するリゾルバー
/// </summary>
public static class AssetBundleNameSelecter
{
    public enum AssetBundleCategory
    {
        [EnumValue("AssetBundleName", "Character_Icon_{0}")]
        CharacterIcon,
        [EnumValue("AssetBundleName", "Character_Full_{0}")]
        CharacterFull,
        [EnumValue("AssetBundleName", "Character_Battle_{0}")]
        CharacterBattle,
        [EnumValue("AssetBundleName", "Character_Adventure_{0}")]
        CharacterAdventure,
        [EnumValue("AssetBundleName", "Bg_HomeBg_{0}")]
        HomeBg,
        [EnumValue("AssetBundleName", "Bg_BattleBg1_{0}")]
        BattleBg1,
        [EnumValue("AssetBundleName", "Bg_BattleBg2_{0}")]
        BattleBg2,
        [EnumValue("AssetBundleName", "Bg_BattleBg3_{0}")]
        BattleBg3,
        [EnumValue("AssetBundleName", "Bg_AdventureBg_{0}")]
        AdventureBg,
        [EnumValue("AssetBundleName", "Bg_AreaBg_{0}")]
        QuestAreaBg,
    }

    /// <summary>
    /// For CharacterBattle the key is each character's SpriteId, and every other category uses
    /// TextureId. For example, CharacterIcon with a character whose TextureId is 12 yields
    /// "Character_Icon_12".
    /// </summary>
    public static string[] GetAssetBundleName(AssetBundleCategory category, CharacterMasterViewModel [] characters) {
		if (category == AssetBundleCategory.CharacterBattle) {
			return GetAssetBundleName(category, characters.Select(x => x.SpriteId.ToString()).ToArray());
		} else {
			return GetAssetBundleName(category, characters.Select(x => x.TextureId.ToString()).ToArray());
		}
	}
	
	/// <summary>
	/// Enemy models get the same choice of ID as the player-character overload: SpriteId for
	/// CharacterBattle and TextureId otherwise.
	/// </summary>
	public static string[] GetAssetBundleName(AssetBundleCategory category, EnemyCharacterMasterViewModel[] characters) {
		if (category == AssetBundleCategory.CharacterBattle) {
			return GetAssetBundleName(category, characters.Select(x => x.SpriteId.ToString()).ToArray());
		} else {
			return GetAssetBundleName(category, characters.Select(x => x.TextureId.ToString()).ToArray());
		}
	}
    
	/// <summary>
	/// キャラアセットバンドル名取得メソッド
	/// </summary>
	/// <param name="category"></param>
	/// <param name="textureIds"></param>
	/// <returns></returns>
    public static string[] GetAssetBundleName(AssetBundleCategory category, string[] textureIds) {
        // The result keeps the order and length of textureIds, so an empty array gives an empty
        // result.
        return textureIds.Select(textureId=>GetAssetBundleName(category,textureId)).ToArray();
    }

    /// <summary>
    /// アセットバンドル名を取得します。
    /// </summary>
    public static string GetAssetBundleName(AssetBundleCategory category, string key) {
        // The template is read from the category's EnumValue attribute through GetValue.
        var resolvingString = category.GetValue<string>("AssetBundleName");
        // A template without {0} is returned as it is, and the key is then ignored.
        if (resolvingString.Contains("{0}")) {
            return string.Format(resolvingString, key);
        }
        return resolvingString;
    }
}
