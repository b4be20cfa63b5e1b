// Stand-in for the game's server: what it keeps in memory for one user.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One user: the sign-in values and the rows the client reads back, in the shape of the client's
    /// view models (UserBaseViewModel, UserEquipCharacterViewModel[], ...). A new user starts as a
    /// copy of Data/user.json.
    /// </summary>
    public class UserState
    {
        public int UserId;
        public int GameId;
        public string UUID;
        public string Secret;
        public string SessionToken;
        public DateTime Expires;

        public JObject UserBase;
        public JArray EquipCharacters;
        public JArray PartyBase;
        public JArray PartyMembers;
        public JArray PassiveSkills;
        public JArray Gifts;
        public JArray GiftHistory;
        public JArray Quests;
        public JArray Friends;
        public JArray FriendRequests;
        public JObject DeviceToken;

        public string TransferId;
        public string TransferPassword;
        public string InviteCode;
        public bool InviteCodeEntered;
        /// <summary>Invites left that still bring this user the reward (RemainingNum).</summary>
        public int InviteRemainingNum;
        public DateTime LoginGiftDay;
        public JObject PanelGacha;
        public int PanelSheetNumber = 1;

        /// <summary>Friend requests this user sent, by the other player's GameId.</summary>
        public readonly List<int> SentRequests = new List<int>();
        /// <summary>Serial codes this user has entered.</summary>
        public readonly List<string> SerialCodesUsed = new List<string>();
        /// <summary>Started quests: QuestStartId to StageId.</summary>
        public readonly Dictionary<long, int> QuestStarts = new Dictionary<long, int>();
        /// <summary>Started quests: QuestStartId to the helper's GameId.</summary>
        public readonly Dictionary<long, int> QuestGuests = new Dictionary<long, int>();
        /// <summary>Opened purchases: PurchaseId to item id; removed when finished.</summary>
        public readonly Dictionary<long, string> Purchases = new Dictionary<long, string>();
        /// <summary>Event points: EventId to the points of the event items collected.</summary>
        public readonly Dictionary<int, long> EventPoints = new Dictionary<int, long>();

        public long NextEquipId;
        public long NextGiftId;

        public UserState(JObject start)
        {
            UserBase = (JObject)start["UserBase"];
            EquipCharacters = (JArray)start["UserEquipCharacters"];
            PartyBase = (JArray)start["UserPartyBase"];
            PartyMembers = (JArray)start["UserPartyMember"];
            PassiveSkills = (JArray)start["UserPassiveSkills"];
            Gifts = (JArray)start["UserGifts"];
            GiftHistory = (JArray)start["UserGiftHistory"];
            Quests = (JArray)start["UserQuests"];
            Friends = (JArray)start["Friends"];
            FriendRequests = (JArray)start["FriendRequests"];
            DeviceToken = (JObject)start["DeviceToken"];
            NextEquipId = EquipCharacters.Max(x => (long)x["EquipId"]) + 1;
            NextGiftId = Gifts.Count == 0 ? 1 : Gifts.Max(x => (long)x["GiftId"]) + 1;
            UserBase["StaminaLasthealtime"] = DateTime.Now;
        }

        public JObject FindCharacter(long equipId)
        {
            return EquipCharacters.OfType<JObject>().FirstOrDefault(x => (long)x["EquipId"] == equipId);
        }

        /// <summary>
        /// Adds a character of the given master row at level 1 and returns it.
        /// </summary>
        public JObject AddCharacter(JObject master)
        {
            var equip = new JObject
            {
                ["EquipId"] = NextEquipId++,
                ["CharacterId"] = master["CharacterId"],
                ["Level"] = 1,
                ["Exp"] = 0,
                ["SkillLevel"] = 1,
                ["Hp"] = master["BaseHp"],
                ["Attack"] = master["BaseAttack"],
                ["Heal"] = master["BaseHeal"],
                ["BreakHp"] = 0,
                ["BreakAttack"] = 0,
                ["BreakHeal"] = 0,
                ["IsLocked"] = false,
                ["Addtime"] = DateTime.Now,
            };
            EquipCharacters.Add(equip);
            return equip;
        }

        public void AddGift(int giftCategory, string giftParams, JArray items)
        {
            Gifts.Add(new JObject
            {
                ["GiftId"] = NextGiftId++,
                ["GiftCategory"] = giftCategory,
                ["GiftParams"] = giftParams,
                ["IsLocked"] = false,
                ["ReadFlg"] = false,
                ["Addtime"] = DateTime.Now,
                ["GiftItems"] = items,
            });
        }

        public int Crystals
        {
            get { return (int)UserBase["CrystalFreeNum"] + (int)UserBase["CrystalPayNum"]; }
        }

        /// <summary>
        /// Takes free crystals first, then paid ones. The caller checks Crystals first.
        /// </summary>
        public void SpendCrystals(int count)
        {
            int free = Math.Min(count, (int)UserBase["CrystalFreeNum"]);
            UserBase["CrystalFreeNum"] = (int)UserBase["CrystalFreeNum"] - free;
            UserBase["CrystalPayNum"] = (int)UserBase["CrystalPayNum"] - (count - free);
        }

        /// <summary>
        /// A UserFriendViewModel of this user as another player sees it: name, rank and leader.
        /// </summary>
        public JObject AsFriend()
        {
            JObject leader = null;
            JObject party = PartyBase.OfType<JObject>().FirstOrDefault(x => (bool)x["UsingFlg"]);
            if (party != null)
            {
                leader = FindCharacter((long)party["LeaderEquipId"]);
            }
            return new JObject
            {
                ["GameId"] = GameId,
                ["NickName"] = UserBase["NickName"],
                ["UserRank"] = UserBase["UserRank"],
                ["LastPlayDate"] = DateTime.Now,
                ["RegistrationDate"] = DateTime.Now,
                ["IsFavorite"] = false,
                ["IsNew"] = true,
                ["UserEquipCharacter"] = leader != null ? leader.DeepClone() : EquipCharacters[0].DeepClone(),
            };
        }
    }
}
