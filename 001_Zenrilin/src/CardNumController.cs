/*
 * Marks each card slot with a look that follows the rarity of the character drawn into it, and
 * holds a callback for the end of the animation. Init turns each result's EquipId into a user
 * equip, turns that equip's CharacterId into a master row, and turns the row's Rarity into a slot
 * index for the CardTypeController at the same position.
 */
using UnityEngine;
using System.Linq;

using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class CardNumController : MonoBehaviour {

    [SerializeField]
    private CardTypeController[]        cardtypeLists;

    private System.Action endAction;

    // Use this for initialization
    public void Init(GachaResult[] gachaResult, System.Action endAction = null)
    {
        // cardtypeLists needs at least as many entries as gachaResult, and First throws if no user
        // equip matches the EquipId.
        for (int cnt = 0; cnt < gachaResult.Length; cnt++)
        {
            // EquipIDからユーザーキャラクターデータを取得
            var equipCharacter = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == gachaResult[cnt].EquipId);

            // キャラリストからカードレアリティを取得
            CharacterMasterViewModel master = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == equipCharacter.CharacterId);

            cardtypeLists[cnt].Init(GetLetterType(master.Rarity));
        }

        this.endAction = endAction;
    }

    /// <summary>
    /// Runs the callback passed to Init. endAction is optional, which is why it is checked for
    /// null.
    /// </summary>
    public void EndAction()
    {
        if (this.endAction != null)
        {
            this.endAction();
        }
    }

    /// <summary>
    /// Rarities 1, 2 and 3 map to slots 0, 1 and 2. Rarities 4 and 5, and any other value such as 0
    /// or 6, map to slot 3.
    /// </summary>
    private int GetLetterType(int rarity)
    {
        switch (rarity)
        {
            case 1:
                return 0;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
            case 5:
                return 3;
            default:
                return 3;
        }
    }
}
