/*
 * Static lookups over the MasterData held by SystemManager, used to resolve the battle guest and
 * to turn equip characters into character master rows. Every party and equip-id overload funnels
 * into GetCharacterMasterDistinct, which removes repeated characters. Its results can therefore be
 * shorter than the equip list given to it.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MasterDataSelecter
{
    /// <summary>
    /// Quest guests are searched before friends, the reverse of MasterData.GetGuestEquipCharacter.
    /// If neither list holds selectButtleGuestId, userFriendViewModel is null and the return line
    /// throws NullReferenceException.
    /// </summary>
    public static UserEquipCharacterViewModel GetGuestUserEquipCharacter()
    {
        QuestGuestUserViewModel questGuestUser = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.QuestGuestUser
            /**/.FirstOrDefault(x => x.GameId == Singleton<SystemManager>.Instance.selectButtleGuestId);

        if (questGuestUser == null)
        {
            UserFriendViewModel userFriendViewModel = Singleton<SystemManager>.Instance.masterData.UserFriends
                /**/.FirstOrDefault(x => x.GameId == Singleton<SystemManager>.Instance.selectButtleGuestId);

            return userFriendViewModel.UserEquipCharacter;
        }

        return questGuestUser.UserEquipCharacter;
    }

    public static EnemyCharacterMasterViewModel[] GetEnemyCharacterMasterDistinct()
    {
        // Returns the array stored in QuestStart as is, with no filtering done here.
        return Singleton<SystemManager>.Instance.masterData.QuestStart.EnemyCharacterMasterViewModels;
    }

    public static CharacterMasterViewModel[] GetCharacterMasterDistinctByParty()
    {
        UserPartyBaseViewModel partyMember = Singleton<SystemManager>.Instance.masterData.UserPartyBase
            /**/.FirstOrDefault(x=> x.UsingFlg);
        // With no flagged party, this falls back to party id 1, whereas
        // MasterData.GetActivePartyBase falls back to the first party in the list.
        int partyId = partyMember != null ? partyMember.PartyId : 1;
        return GetCharacterMasterDistinctByParty(partyId);
    }
    public static CharacterMasterViewModel[] GetCharacterMasterDistinctByParty(int partyId)
    {
        UserPartyMemberViewModel[] partyMember = Singleton<SystemManager>.Instance.masterData.UserPartyMember
            /**/.Where(x => x.PartyId == partyId).ToArray();

        UserEquipCharacterViewModel[] userEquipCharacters = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter
            .Where(x => partyMember.Select(y => y.EquipId).ToArray().Contains(x.EquipId)).ToArray();

        return GetCharacterMasterDistinct(userEquipCharacters);
    }
    public static CharacterMasterViewModel[] GetCharacterMasterDistinctByUserEquipCharacter()
    {
        return GetCharacterMasterDistinct(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter);
    }

    public static CharacterMasterViewModel[] GetCharacterMasterDistinct(long[] equipIds)
    {
        UserEquipCharacterViewModel[] userEquipCharacters = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter
            .Where(x => equipIds.Contains(x.EquipId)).ToArray();

        return GetCharacterMasterDistinct(userEquipCharacters);
    }

    /// <summary>
    /// Maps each equip character to its master row, skips ids with no row, and keeps only the first
    /// row per CharacterId in input order. For example, equips with character ids 7, 7 and 9 yield
    /// masters 7 and 9.
    /// </summary>
    public static CharacterMasterViewModel[] GetCharacterMasterDistinct(UserEquipCharacterViewModel[] userEquipCharacters)
    {
        var chList = new List<CharacterMasterViewModel>();

        foreach (UserEquipCharacterViewModel userEquipCharacter in userEquipCharacters)
        {
            CharacterMasterViewModel characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster
                /**/.FirstOrDefault(x => x.CharacterId == userEquipCharacter.CharacterId);

            if (characterMaster != null && !chList.Any(x => x.CharacterId == characterMaster.CharacterId))
            {
                chList.Add(characterMaster);
            }
        }

        return chList.ToArray();
    }

    /// <summary>
    /// Returns null when CharacterMaster has no row for the character id.
    /// </summary>
    public static CharacterMasterViewModel GetCharacterMaster(UserEquipCharacterViewModel userEquipCharacter)
    {
        return Singleton<SystemManager>.Instance.masterData.CharacterMaster
            /**/.FirstOrDefault(x => x.CharacterId == userEquipCharacter.CharacterId);
    }
}
