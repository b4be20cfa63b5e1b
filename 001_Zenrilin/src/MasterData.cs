/*
 * Holds the game's server and master data as settable view-model properties and answers party and
 * quest questions from them. The active party is the one flagged UsingFlg, or the first party when
 * none is flagged. GetActivePartyMember and GetActivePartyEquipCharacters build on that choice.
 * The quest helpers then add one guest, taken from the friend list or the quest guest list, to the
 * player's active party. Some methods read through Singleton<SystemManager>.Instance.masterData
 * rather than this instance, so they see whichever MasterData the SystemManager holds.
 */
using Assets.Common.Scripts.Master.ViewModel.Story;
using Zenrilin.Core.ViewModel.Banner;
using Zenrilin.Core.ViewModel.Fusion;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.Shop;
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using UnityEngine;

public class MasterData
{
    private const string jsonFileDirectory = "JsonDatas/";
    private JsonReader _jsonReader;
    private bool _localMasterData = true;

    #region Propertys
    public UserBaseViewModel UserBase { get; set; }
    public UserEquipCharacterViewModel[] UserEquipCharacter { get; set; }
    public UserPartyMemberViewModel[] UserPartyMember { get; set; }
    public UserPartyBaseViewModel[] UserPartyBase { get; set; }
    public UserFriendViewModel[] UserFriends { get; set; }
    public UserFriendViewModel[] UserFriendRequests { get; set; }
    public UserFriendBadgeViewModel UserFriendBadge { get; set; }
    public UserGiftInfoViewModel UserGiftsInfo { get; set; }
    public UserPassiveSkillViewModel[] UserPassiveSkill { get; set; }
    public BannerViewModel[] Banners { get; set; }
    public LoginGiftViewModel[] LoginGift { get; set; }
    public BeginnerLoginGiftViewModel BeginnerLoginGift { get; set; }
    public GachaMasterViewModel[] GachaMaster { get; set; }
    public CharacterTalkMasterViewModel[] CharacterTalkMasterViewModel { get; set; }
    public System.DateTimeOffset? DayChangeExpireDate { get; set; }
    public QuestWorldMasterViewModel[] QuestWorldMaster { get; set; }
    public QuestAreaMasterViewModel[] QuestAreaMaster { get; set; }
    public QuestStageMasterViewModel[] QuestStageMaster { get; set; }
    public UserQuestStageViewModel[] UserQuest { get; set; }
    public QuestStartViewModel QuestStart { get; set; }
    public QuestClearViewModel QuestClear { get; set; }
    public QuestHelpViewModel QuestGuestUsers { get; set; }
    public CharacterMasterViewModel[] CharacterMaster { get; set; }
    public CharacterSkillMasterViewModel[] CharacterSkillMaster { get; set; }
    public CharacterFinishBlowMasterViewModel[] CharacterFinishBlowMaster { get; set; }
    public UserFriendViewModel SearchFriend { get; set; }
    public FusionResultViewModel FusionResult { get; set; }
    public FusionResultViewModel EvolutionResult { get; set; }
    public EvolutionMasterViewModel[] EvolutionMaster { get; set; }
    public StoryInfoMasterViewModel StoryData { get; set; }
    public PassiveSkillMasterViewModel[] PassiveSkillMaster { get; set; }
    public SongMasterViewModel[] SongMaster { get; set; }
    public InviteCodeViewModel InviteCodeViewMode { get; set; }
    public SnsMessageMasterViewModel SnsMessageMaster { get; set; }
    public AnimationSetMasterViewModel[] AnimationSetMaster { get; set; }
    public TelopMasterViewModel[] TelopMaster { get; set; }
    public TransferViewModel Transfer { get; set; }
    public string TransferUUID { get; set; }
    public GameStandardMaster3ViewModel GameStandardMaster { get; set; }
    public ShopResultViewModel ShopResultMaster { get; set; }
    public OpenPurchaseViewModel OpenPurchase { get; set; }
    public PurchaseCristalMasterViewModel[] PurchaseCristalMaster { get; set; }
    public CriwareRevisionMasterViewModel[] CriwareRevisionMaster { get; set; }
    public UserDeviceTokenViewModel UserDeviceToken { get; set; }
    public EventCollectionViewModel EventCollectionViewModel { get; set; }
    public EventIndexViewModel EventIndexViewModel { get; set; }
    public UserQuestKpiViewModel UserQuestKpiViewModel { get; set; }
    #endregion

    public MasterData(JsonReader jsonReader)
    {
        this._jsonReader = jsonReader;
    }

    /// <summary>
    /// Collects equip ids from every party member row, not only the active party's. Duplicates are
    /// kept.
    /// </summary>
    public long[] GetPartyEquipIds()
    {
        return Singleton<SystemManager>.Instance.masterData.UserPartyMember
            .Select(x => x.EquipId).ToArray();
    }

    /// <summary>
    /// If no party is flagged, the first party is used. First throws InvalidOperationException when
    /// UserPartyBase is empty.
    /// </summary>
    public UserPartyBaseViewModel GetActivePartyBase()
    {
        return !UserPartyBase.Any(x => x.UsingFlg)
            ? UserPartyBase.First()
            : UserPartyBase.First(x => x.UsingFlg);
    }

    public UserPartyMemberViewModel[] GetActivePartyMember()
    {
        UserPartyBaseViewModel partyBase = GetActivePartyBase();

        return UserPartyMember.Where(x => x.PartyId == partyBase.PartyId).ToArray();
    }

    /// <summary>
    /// Returns 0 unless the party's passive skill exists in PassiveSkillMaster and its SongId
    /// exists in SongMaster. For example, a party with PassiveSkillId 5 whose master row has SongId
    /// 3 returns 0 when no song 3 is listed, and returns 5 otherwise.
    /// </summary>
    public int GetActivePartyMusicPassiveSkillId()
    {
        UserPartyBaseViewModel party = GetActivePartyBase();

        if (Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster
            /**/.All(x => x.PassiveSkillId != party.PassiveSkillId))
        {
            return 0;
        }

        PassiveSkillMasterViewModel passive = Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster
            /**/.First(x => x.PassiveSkillId == party.PassiveSkillId);

        if (Singleton<SystemManager>.Instance.masterData.SongMaster
            /**/.All(x => x.SongId != passive.SongId))
        {
            return 0;
        }

        return passive.PassiveSkillId;
    }

    /// <summary>
    /// Result order follows UserEquipCharacter, not the members' PositionId. An equip id shared by
    /// several members yields one entry.
    /// </summary>
    public UserEquipCharacterViewModel[] GetActivePartyEquipCharacters()
    {
        UserPartyMemberViewModel[] member = GetActivePartyMember();

        return UserEquipCharacter
            .Where(x => member.Select(y => y.EquipId).Contains(x.EquipId))
            .ToArray();
    }

    /// <summary>
    /// Returns null when the selected stage id has no master row.
    /// </summary>
    public QuestStageMasterViewModel GetActiveStageMaster()
    {
        int stageId = Singleton<SystemManager>.Instance.selectStage.StageId;

        return QuestStageMaster.FirstOrDefault(x => x.StageId == stageId);
    }

    /// <summary>
    /// The guest's PositionId is the member count taken before the add. With three party members,
    /// the guest gets position 3. An active party with no members makes memberList[0] throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public UserPartyMemberViewModel[] GetQuestPartyMember(int gameId)
    {
        var memberList = GetActivePartyMember().ToList();
        var guest = GetGuestEquipCharacter(gameId);

        memberList.Add(new UserPartyMemberViewModel()
        {
        	EquipId = guest.EquipId,
        	PartyId = memberList[0].PartyId,
        	PositionId = memberList.Count()
        });

        return memberList.ToArray();
    }

    /// <summary>
    /// Friends are checked before quest guests. QuestGuestUsers is dereferenced before that check,
    /// so it must be set even when a friend matches. If neither list holds gameId, First throws
    /// InvalidOperationException.
    /// </summary>
    public UserEquipCharacterViewModel GetGuestEquipCharacter(int gameId)
    {
        UserFriendViewModel[] friend = UserFriends;
        QuestGuestUserViewModel[] guest = QuestGuestUsers.QuestGuestUser;

        return friend != null && friend.Any(x => x.GameId == gameId)
            ? friend.First(x => x.GameId == gameId).UserEquipCharacter
            : guest.First(x => x.GameId == gameId).UserEquipCharacter;
    }

    /// <summary>
    /// The guest is always appended last, after the party's equip characters in UserEquipCharacter
    /// order.
    /// </summary>
    public UserEquipCharacterViewModel[] GetQuestEquipCharacters(int gameId)
    {
        UserEquipCharacterViewModel guest = GetGuestEquipCharacter(gameId);
        UserPartyMemberViewModel[] member = GetActivePartyMember();

        var allUser = UserEquipCharacter
            .Where(x => member.Select(y => y.EquipId).Contains(x.EquipId)).ToList();

        allUser.Add(guest);

        return allUser.ToArray();
    }
}
