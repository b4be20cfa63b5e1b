using System.Linq;
using Xunit;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;

namespace Tests.Rules
{
	/// <summary>
	/// MasterDataSelecter and the MasterData helpers the battle, party and fusion jobs select with,
	/// over masterData filled as getuserequipcharacter, getuserparty*, getuserfriends,
	/// getguestusers and getcharactermaster would fill it.
	/// </summary>
	public class MasterDataTests : RulesTest
	{
		public MasterDataTests()
		{
			Master.CharacterMaster = new[]
			{
				new CharacterMasterViewModel { CharacterId = 10, NickName = "Akane" },
				new CharacterMasterViewModel { CharacterId = 20, NickName = "Sora" },
				new CharacterMasterViewModel { CharacterId = 30, NickName = "Mio" },
			};
			Master.UserEquipCharacter = new[]
			{
				Equip(101, 10), Equip(102, 10), Equip(103, 20), Equip(104, 30), Equip(105, 99),
			};
			Master.UserPartyBase = new[]
			{
				new UserPartyBaseViewModel { PartyId = 1, UsingFlg = false },
				new UserPartyBaseViewModel { PartyId = 2, UsingFlg = true },
			};
			Master.UserPartyMember = new[]
			{
				Member(1, 1, 104),
				Member(2, 1, 102), Member(2, 2, 101), Member(2, 3, 105), Member(2, 4, 103),
			};
			Master.UserFriends = new[]
			{
				new UserFriendViewModel { GameId = 500, UserEquipCharacter = Equip(9001, 30) },
				new UserFriendViewModel { GameId = 600, UserEquipCharacter = Equip(9002, 20) },
			};
			Master.QuestGuestUsers = new QuestHelpViewModel
			{
				QuestGuestUser = new[]
				{
					new QuestGuestUserViewModel { GameId = 700, UserEquipCharacter = Equip(8001, 10) },
					new QuestGuestUserViewModel { GameId = 600, UserEquipCharacter = Equip(8002, 30) },
				},
			};
		}

		// The party's characters for preloading: the using party's members' masters, each character
		// once, in the order of the user's characters, none without a master; no using party means party 1.
		[Fact]
		public void MasterDataSelecter_DistinctCharactersOfTheUsingParty()
		{
			Assert.Equal(new[] { 10, 20 }, MasterDataSelecter.GetCharacterMasterDistinctByParty().Select(x => x.CharacterId));
			Assert.Equal(new[] { 30 }, MasterDataSelecter.GetCharacterMasterDistinctByParty(1).Select(x => x.CharacterId));
			Assert.Equal(new[] { 10, 30 }, MasterDataSelecter.GetCharacterMasterDistinct(new long[] { 104, 101, 102 }).Select(x => x.CharacterId));
			Assert.Equal(new[] { 10, 20, 30 }, MasterDataSelecter.GetCharacterMasterDistinctByUserEquipCharacter().Select(x => x.CharacterId));

			Master.UserPartyBase[1].UsingFlg = false;
			Assert.Equal(new[] { 30 }, MasterDataSelecter.GetCharacterMasterDistinctByParty().Select(x => x.CharacterId));
			Assert.Null(MasterDataSelecter.GetCharacterMaster(Equip(105, 99)));
		}

		// The chosen guest's character: MasterDataSelecter looks in the quest guests first, then in
		// the friends; MasterData (the battle's party) looks in the friends first.
		[Theory]
		[InlineData(700, 8001, 8001)]
		[InlineData(500, 9001, 9001)]
		[InlineData(600, 8002, 9002)]
		public void MasterDataSelecter_GuestCharacterFromGuestsOrFriends(int guestGameId, long selecterEquipId, long masterDataEquipId)
		{
			Singleton<SystemManager>.Instance.selectButtleGuestId = guestGameId;

			Assert.Equal(selecterEquipId, MasterDataSelecter.GetGuestUserEquipCharacter().EquipId);
			Assert.Equal(masterDataEquipId, Master.GetGuestEquipCharacter(guestGameId).EquipId);
		}

		// The quest party: the using party's members plus the guest after them (same party, next
		// position), and their characters; with no using party the first party is used.
		[Fact]
		public void MasterData_QuestPartyIsTheUsingPartyPlusTheGuest()
		{
			Assert.Equal(2, Master.GetActivePartyBase().PartyId);
			UserPartyMemberViewModel[] members = Master.GetQuestPartyMember(700);
			Assert.Equal(new long[] { 102, 101, 105, 103, 8001 }, members.Select(x => x.EquipId));
			Assert.Equal(2, members[4].PartyId);
			Assert.Equal(4, members[4].PositionId);
			Assert.Equal(new long[] { 101, 102, 103, 105, 8001 }, Master.GetQuestEquipCharacters(700).Select(x => x.EquipId));
			Assert.Equal(new long[] { 101, 102, 103, 105 }, Master.GetActivePartyEquipCharacters().Select(x => x.EquipId));

			Master.UserPartyBase[1].UsingFlg = false;
			Assert.Equal(1, Master.GetActivePartyBase().PartyId);
			Assert.Equal(new long[] { 104, 9001 }, Master.GetQuestPartyMember(500).Select(x => x.EquipId));
		}

		static UserEquipCharacterViewModel Equip(long equipId, int characterId)
		{
			return new UserEquipCharacterViewModel { EquipId = equipId, CharacterId = characterId, Level = 1 };
		}

		static UserPartyMemberViewModel Member(int partyId, int positionId, long equipId)
		{
			return new UserPartyMemberViewModel { PartyId = partyId, PositionId = positionId, EquipId = equipId };
		}
	}
}
