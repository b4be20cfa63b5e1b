/*
 * Builds display text for an item from its category, id and count, picks the asset bundle file
 * name for its icon, and loads a texture from that bundle into a UI texture. ConvertItemName and
 * GetBundleFileName both switch on the ZenrilinCode.ItemCategory enum. For characters and passive
 * skills they look up rows in the master data held by the SystemManager singleton. Other
 * categories take their text from values read off the enum member itself.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Common.Scripts.Core
{
    public class ConvertItem
    {
        public ConvertItem()
        {
        }

        public string ConvertItemName(int itemCategory, int itemId, int itemNum, bool isColorFormat = true)
        {
            // Unknown category numbers return null before the cast, so callers must handle a null
            // name.
            if(!Enum.IsDefined(typeof(ZenrilinCode.ItemCategory), itemCategory))
            {
                return null;
            }

            var category = (ZenrilinCode.ItemCategory)itemCategory;

            string text;
            switch(category)
            {
                case ZenrilinCode.ItemCategory.キャラクター:
                {
                    // An id missing from the master falls back to the category's generic ItemName
                    // text instead of throwing.
                    if(Singleton<SystemManager>.Instance.masterData.CharacterMaster.Any(x => x.CharacterId == itemId))
                    {
                        text = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == itemId).NickName;
                    }
                    else
                    {
                        text = category.GetValue<string>("ItemName");
                    }
                    break;
                }
                case ZenrilinCode.ItemCategory.パッシブスキル:
                {
                    if(Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.Any(x => x.PassiveSkillId == itemId))
                    {
                        text = Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.First(x => x.PassiveSkillId == itemId).Name;
                    }
                    else
                    {
                        text = category.GetValue<string>("ItemName");
                    }
                    break;
                }
                default:
                {
                    text = category.GetValue<string>("ItemName");
                    break;
                }
            }

            // With isColorFormat false both tags stay empty, so the result is plain text.
            string col = string.Empty;
            string endcol = string.Empty;
            if(isColorFormat)
            {
                // Bracketed hex colour tags wrap the name; the second tag changes the colour back
                // after it.
                col = "[ffed1f]";
                endcol = "[ffffff]";
            }

            string unit = category.GetValue<string>("Unit");

            // Only a count of exactly 1 drops the count and unit; 0 or negatives still take the
            // second format, e.g. count 3 gives tag, name, "×3", unit, closing tag.
            if(itemNum == 1)
            {
                 return string.Format("{1}{0}{2}", text,col,endcol);
            }
            else
            {
                return string.Format("{3}{0}×{1}{2}{4}", text, itemNum, unit,col,endcol);                
            }
        }

        /// <summary>
        /// シンボルを記号に文字列変換します
        /// </summary>
        public string ConvertSymbol(string text)
        {
            // Calling this with null text throws NullReferenceException.
            return text.Replace("[Heart]", "♡").Replace("[br]", "\n");
        }

        /// <summary>
        /// アイテムカテゴリーごとに取得方法が違うためメソッドを分けます
        /// </summary>
		public string GetBundleFileName(int itemCategory, int itemId)
		{
			var fileName = (string)null;
			// Categories not listed here leave fileName null, and that null is returned.
			switch ((ZenrilinCode.ItemCategory)itemCategory)
			{
			case ZenrilinCode.ItemCategory.虹の結晶_無料:
			case ZenrilinCode.ItemCategory.虹の結晶_有料:
				fileName = "Item_Crystal_1";
				break;
			case ZenrilinCode.ItemCategory.パッシブスキル:
				var master = Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.FirstOrDefault(x => x.PassiveSkillId == itemId);
				var iconId = master == null ? 1 : master.IconId; // マスタに無ければアイコン1を表示する
				fileName = "Item_Music_" + iconId;
				break;
			case ZenrilinCode.ItemCategory.キャラクター:
				// First throws InvalidOperationException when the character id is absent, unlike
				// ConvertItemName, which falls back to generic text.
				var charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == itemId);
				fileName = "Character_Icon_" + charaMaster.TextureId;
				break;
			}
			return fileName;
		
		}

        public IEnumerator AssetBundleTextureLoad(string fileName,UITexture itemTexture){

            // On success the loaded texture replaces itemTexture.mainTexture; on failure the error
            // is only logged and the old texture stays.
            return AssetBundleResourceLoader.ResourceLoadFromCache<Texture>( fileName  ,     (succeeded, tex) => {
                itemTexture.mainTexture = tex;
            }  ,        (failed, reason) => {
                Debug.LogError( failed + ":" + reason + " AsssetBundleError Item " + fileName);
            }  ,
            false);

        }
    }
}
