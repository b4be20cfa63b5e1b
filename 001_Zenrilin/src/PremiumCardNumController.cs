/*
 * Premium version of the card styling. Init picks a normal or rare look for each slot from the
 * drawn character's rarity and records the highest rarity seen. CutinAction then shows one of two
 * cut-ins based on that maximum, and EndAction runs the callback passed to Init.
 */
using UnityEngine;
using System.Linq;

using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class PremiumCardNumController : MonoBehaviour {

    [SerializeField]
    private CardTypeController[]cardtypeLists;

    [SerializeField]
    private GameObject cutin_1;

    [SerializeField]
    private GameObject cutin_2;
	
	private System.Action endAction;

	private int maxRarity;

    // Use this for initialization
    public void Init(GachaResult[] gachaResult, System.Action endAction = null)
	{
		// Reset on each Init so that an earlier draw cannot raise the cut-in choice.
		this.maxRarity = 0;
        for (int cnt = 0; cnt < gachaResult.Length; cnt++)
        {
            // EquipIDからユーザーキャラクターデータを取得
            var equipCharacter = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == gachaResult[cnt].EquipId);

            // キャラリストからカードレアリティを取得
            CharacterMasterViewModel master = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == equipCharacter.CharacterId);
            
            // cardtypeLists needs at least as many entries as there are results, and First throws
            // if no user equip matches.
            cardtypeLists[cnt].Init(GetLetterType(master.Rarity));
			this.maxRarity = Mathf.Max(this.maxRarity,master.Rarity); 
        }

       	this.endAction = endAction;
    }

    public void EndAction()
    {
        if (this.endAction != null)
        {
            this.endAction();
        }
    }

    /// <summary>
    /// For example, rarities 3, 4 and 5 give a maximum of 5 and show cutin_1 only. A maximum of 4
    /// shows cutin_2, and 3 or less shows neither. Cut-ins are only turned on here, never off.
    /// </summary>
    public void CutinAction()
    {
        if (this.maxRarity >= 5)
        {
            this.cutin_1.SetActive(true);
        }
        else if (this.maxRarity >= 4)
        {
            this.cutin_2.SetActive(true);
        }
    }

    /// <summary>
    /// Rarities 1 to 3 map to slot 0. Rarities 4 and 5, and any other value such as 0 or 6, map to
    /// slot 1.
    /// </summary>
    private int GetLetterType(int rarity)
    {
        switch (rarity)
        {
            case 1:
            case 2:
            case 3:
                return 0;
            case 4:
            case 5:
                return 1;
            default:
                return 1;
        }
    }
}
