// Stand-in for the game's server: the game calls (/user, /master, /quest, ...), sent AES-encrypted.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Each call answers with the AppData the client's *Connection class parses, and keeps what the
    /// client changes. Plain bookkeeping: no odds, no battle checks.
    /// </summary>
    public partial class StandInServer
    {
        private const int StaminaSeconds = 300;

        private Dictionary<string, Func<UserState, JToken, JToken>> GameCalls()
        {
            var calls = new Dictionary<string, Func<UserState, JToken, JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                ["/user/getuserbase"] = (u, p) => { SettleStamina(u); return u.UserBase; },
                ["/user/getuserequipcharacter"] = (u, p) => u.EquipCharacters,
                ["/user/getuserpartybase"] = (u, p) => u.PartyBase,
                ["/user/getuserpartymember"] = (u, p) => u.PartyMembers,
                ["/user/getuserpassiveskill"] = (u, p) => u.PassiveSkills,
                ["/user/getdevicetoken"] = (u, p) => u.DeviceToken,
                ["/user/setdevicetoken"] = SetDeviceToken,
                ["/user/GetDayChangeExpireDate"] = (u, p) => DateTime.Today.AddDays(1),
                ["/user/ChangeUserEquipCharacterLockStatus"] = ChangeLock,
                ["/user/getuserfriends"] = (u, p) => u.Friends,
                ["/user/getfriendrequests"] = (u, p) => u.FriendRequests,
                ["/user/getfriendbadgeInfo"] = (u, p) => new JObject { ["FriendNum"] = u.Friends.Count, ["FriendRequestNum"] = u.FriendRequests.Count },
                ["/user/changefavoritestatus"] = ChangeFavorite,
                ["/user/searchfriend"] = SearchFriend,
                ["/user/changefriendrequeststatus"] = ChangeFriendRequest,
                ["/user/setfriendlistchecked"] = SetFriendListChecked,
                ["/user/deletefriend"] = DeleteFriend,

                ["/master/getstoryandcharactermaster"] = (u, p) => Story((int)p["StoryId"]),

                ["/quest/getquest"] = (u, p) => u.Quests,
                ["/quest/getguestusers"] = (u, p) => new JObject { ["QuestGuestUser"] = data.Rows("guests"), ["HideGameIds"] = new JArray(), ["AlreadyGachaPointGameIds"] = new JArray() },
                ["/quest/queststart"] = (u, p) => StartQuest(u, (int)p["StageId"], (int)p["GuestGameId"]),
                ["/quest/queststaminaconsumption"] = SpendQuestStamina,
                ["/quest/clear"] = ClearQuest,
                ["/quest/userquestkpi"] = (u, p) => null,

                ["/party/saleusercharacter"] = SellCharacters,
                ["/party/changeuserparty"] = ChangeParty,

                ["/gacha/execute"] = (u, p) => DrawGacha(u, (int)p["GachaId"], Math.Max(1, (int)p["ExecuteNum"]), true),
                ["/gacha/GetGachaSheet"] = (u, p) => PanelSheet(u),
                ["/gacha/SkipGachaSheet"] = SkipGachaSheet,

                ["/fusion/executefusion"] = Fuse,
                ["/fusion/executeevolution"] = Evolve,

                ["/gift/getusergift"] = (u, p) => new JObject { ["UserGift"] = u.Gifts, ["UserGiftHistory"] = u.GiftHistory, ["GiftWord"] = data.Rows("giftwords") },
                ["/gift/logingift"] = LoginGift,
                ["/gift/beginnerlogingift"] = (u, p) => null,
                ["/gift/usergiftopen"] = OpenGifts,
                ["/gift/deletegift"] = DeleteGifts,
                ["/gift/changelockstatus"] = LockGifts,

                ["/menu/changenickname"] = (u, p) => { u.UserBase["NickName"] = (string)p["NewNickName"]; return null; },
                ["/menu/getinvitecode"] = GetInviteCode,
                ["/menu/InputInviteCode"] = InputInviteCode,
                ["/menu/inputserialcode"] = InputSerialCode,
                ["/menu/getbookcharacter"] = BookCharacters,
                ["/menu/getsnsmessagemaster"] = SnsMessage,

                ["/shop/healstamina"] = HealStamina,
                ["/shop/addcharacternum"] = (u, p) => { SpendOneCrystal(u); u.UserBase["MaxCharacterPayNum"] = (int)u.UserBase["MaxCharacterPayNum"] + (int)data.Table("gamestandard")["PayCharacterCapacity"]; return null; },
                ["/shop/addfriendnum"] = (u, p) => { SpendOneCrystal(u); u.UserBase["MaxFriendPayNum"] = (int)u.UserBase["MaxFriendPayNum"] + (int)data.Table("gamestandard")["PayFriendCapacity"]; return null; },
                ["/shop/IsChargeable"] = (u, p) => new JObject { ["IsChargeable"] = true },
                ["/shop/openpurchase"] = OpenPurchase,
                ["/shop/finishpurchase"] = FinishPurchase,

                ["/tutorial/inituser"] = (u, p) => { u.UserBase["NickName"] = (string)p["NickName"]; u.UserBase["TutorialStatus"] = 1; return null; },
                ["/tutorial/gachaexecute"] = (u, p) => DrawGacha(u, (int)data.Rows("gachas")[0]["GachaId"], 1, false),
                ["/tutorial/queststart"] = (u, p) => StartQuest(u, (int)data.Rows("queststages")[0]["StageId"], 0),
                ["/tutorial/tutorialend"] = (u, p) => { u.UserBase["TutorialStatus"] = 999; return null; },

                ["/story/playstory"] = (u, p) => Story((int)p["StoryId"]),
                ["/bundle/getcriwarerevisionsubmasterbyneedsection"] = (u, p) => new JArray(),
                ["/bundle/getcriwarerevisionsubmasterbyspecifickey"] = (u, p) => new JArray(),
                ["/banner/getbanner"] = (u, p) => data.Rows("banners"),
                ["/event/getevent"] = GetEvent,
                ["/eventcollection/geteventcollection"] = GetEventCollection,
            };

            // The masters are sent as the Data files hold them.
            var masters = new Dictionary<string, string>
            {
                ["/master/getcharactermaster"] = "characters",
                ["/master/getcharacterskillmaster"] = "skills",
                ["/master/getcharacterfinishblowmaster"] = "finishblows",
                ["/master/getevolutionmaster"] = "evolutions",
                ["/master/getpassiveskillmaster"] = "passiveskills",
                ["/master/getsongmaster"] = "songs",
                ["/master/getanimationsetmaster"] = "animationsets",
                ["/master/gettelopmaster"] = "telops",
                ["/master/getcharactertalkmaster"] = "charactertalks",
                ["/master/getgachamaster"] = "gachas",
                ["/master/getquestworldmaster"] = "questworlds",
                ["/master/getquestareamaster"] = "questareas",
                ["/master/getqueststagemaster"] = "queststages",
                ["/master/getgamestandardmaster3"] = "gamestandard",
                ["/master/GetCurrentPurchaseCristalMaster"] = "purchasecrystals",
            };
            foreach (var master in masters)
            {
                string table = master.Value;
                calls[master.Key] = (u, p) => data.Table(table);
            }
            return calls;
        }

        private static Refusal BadRequest(string message)
        {
            return new Refusal(CodeBadRequest, 4, message);
        }

        // ---- user ----

        private JToken SetDeviceToken(UserState user, JToken param)
        {
            user.DeviceToken["DeviceToken"] = (string)param["DeviceToken"];
            user.DeviceToken["Enable"] = (bool)param["DeviceEnable"];
            return null;
        }

        private JToken ChangeLock(UserState user, JToken param)
        {
            foreach (long equipId in param["TargetEquipId"].Select(x => (long)x))
            {
                JObject equip = user.FindCharacter(equipId) ?? throw BadRequest("No character " + equipId);
                equip["IsLocked"] = (bool)param["LockFlg"];
            }
            return null;
        }

        /// <summary>
        /// Recovers one stamina per 300 s since StaminaLasthealtime, up to MaxStamina, as the
        /// client's header shows it.
        /// </summary>
        private static void SettleStamina(UserState user)
        {
            int stamina = (int)user.UserBase["Stamina"];
            int max = (int)user.UserBase["MaxStamina"];
            DateTime last = (DateTime)user.UserBase["StaminaLasthealtime"];
            DateTime now = DateTime.Now;
            if (stamina >= max)
            {
                user.UserBase["StaminaLasthealtime"] = now;
                return;
            }
            int steps = (int)((now - last).TotalSeconds / StaminaSeconds);
            stamina = Math.Min(max, stamina + steps);
            user.UserBase["Stamina"] = stamina;
            user.UserBase["StaminaLasthealtime"] = stamina >= max ? now : last.AddSeconds(steps * StaminaSeconds);
        }

        // ---- friends ----

        private JObject FindFriend(JArray list, int gameId)
        {
            return list.OfType<JObject>().FirstOrDefault(x => (int)x["GameId"] == gameId);
        }

        private JToken ChangeFavorite(UserState user, JToken param)
        {
            JObject friend = FindFriend(user.Friends, (int)param["TargetGameId"]) ?? throw BadRequest("Not a friend.");
            friend["IsFavorite"] = !(bool)friend["IsFavorite"];
            return null;
        }

        /// <summary>
        /// Another user of this server, or one of the players in Data (friends, requests, guests).
        /// </summary>
        private JToken SearchFriend(UserState user, JToken param)
        {
            int gameId = (int)param["TargetGameId"];
            UserState other = users.FirstOrDefault(x => x.GameId == gameId && x != user);
            if (other != null) return other.AsFriend();
            JObject known = FindFriend(user.Friends, gameId) ?? FindFriend(user.FriendRequests, gameId);
            if (known != null) return known;
            JObject guest = data.Rows("guests").OfType<JObject>().FirstOrDefault(x => (int)x["GameId"] == gameId);
            if (guest == null) throw BadRequest("No player " + gameId);
            return new JObject
            {
                ["GameId"] = guest["GameId"],
                ["NickName"] = guest["NickName"],
                ["UserRank"] = guest["UserRank"],
                ["LastPlayDate"] = guest["LastPlayDate"],
                ["RegistrationDate"] = guest["LastPlayDate"],
                ["IsFavorite"] = false,
                ["IsNew"] = true,
                ["UserEquipCharacter"] = guest["UserEquipCharacter"],
            };
        }

        /// <summary>
        /// AfterStatus 0 sends a request (it reaches another user of this server), 1 approves a
        /// received one (both become friends), 2 refuses it.
        /// </summary>
        private JToken ChangeFriendRequest(UserState user, JToken param)
        {
            int status = (int)param["AfterStatus"];
            foreach (int gameId in param["TargetGameIds"].Select(x => (int)x))
            {
                UserState other = users.FirstOrDefault(x => x.GameId == gameId && x != user);
                if (status == 0)
                {
                    if (!user.SentRequests.Contains(gameId)) user.SentRequests.Add(gameId);
                    if (other != null && FindFriend(other.FriendRequests, user.GameId) == null && FindFriend(other.Friends, user.GameId) == null)
                    {
                        other.FriendRequests.Add(user.AsFriend());
                    }
                    continue;
                }
                JObject request = FindFriend(user.FriendRequests, gameId) ?? throw BadRequest("No request from " + gameId);
                request.Remove();
                if (status == 1)
                {
                    request["IsNew"] = true;
                    user.Friends.Add(request);
                    if (other != null && FindFriend(other.Friends, user.GameId) == null)
                    {
                        other.SentRequests.Remove(user.GameId);
                        other.Friends.Add(user.AsFriend());
                    }
                }
            }
            return null;
        }

        private JToken SetFriendListChecked(UserState user, JToken param)
        {
            foreach (int gameId in param["TargetGameIds"].Select(x => (int)x))
            {
                JObject friend = FindFriend(user.Friends, gameId);
                if (friend != null) friend["IsNew"] = false;
            }
            return null;
        }

        private JToken DeleteFriend(UserState user, JToken param)
        {
            JObject friend = FindFriend(user.Friends, (int)param["TargetGameId"]) ?? throw BadRequest("Not a friend.");
            friend.Remove();
            return null;
        }

        // ---- quest ----

        /// <summary>
        /// The stage's waves (Data/stagecontents.json) with the monsters they place and the enemy
        /// rows those monsters name (QuestStartViewModel). The helper is kept for the clear.
        /// </summary>
        private JToken StartQuest(UserState user, int stageId, int guestGameId)
        {
            JObject content = data.Find("stagecontents", "StageId", stageId) ?? throw BadRequest("No stage " + stageId);
            JArray waves = (JArray)content["Waves"];
            var monsterIds = waves.SelectMany(x => x["MonsterPosition"]).Select(x => (int)x["MonsterId"]).ToList();
            var monsters = data.Rows("monsters").Where(x => monsterIds.Contains((int)x["MonsterId"])).ToList();
            var groupIds = monsters.Select(x => (int)x["SkillGroupId"]).ToList();
            var groups = data.Rows("enemyskillgroups").Where(x => groupIds.Contains((int)x["SkillGroupId"])).ToList();
            var skillIds = monsters.Select(x => (int)x["SkillId"]).Concat(groups.SelectMany(x => x["EnemySkillPatterns"]).Select(x => (int)x["SkillId"])).ToList();
            var enemyIds = monsters.Select(x => (int)x["EnemyId"]).ToList();

            long questStartId = nextQuestStartId++;
            user.QuestStarts[questStartId] = stageId;
            user.QuestGuests[questStartId] = guestGameId;
            return new JObject
            {
                ["QuestStartId"] = questStartId,
                ["ContinuePossibleNum"] = content["ContinuePossibleNum"],
                ["WaveInfo"] = waves,
                ["MonsterStatusViewModels"] = new JArray(monsters),
                ["EnemyCharacterMasterViewModels"] = new JArray(data.Rows("enemycharacters").Where(x => enemyIds.Contains((int)x["EnemyId"]))),
                ["EnemySkillMasterViewModels"] = new JArray(data.Rows("enemyskills").Where(x => skillIds.Contains((int)x["SkillId"]))),
                ["EnemySkillGroupViewModels"] = new JArray(groups),
                ["EffectSetMasterViewModels"] = data.Rows("effectsets"),
            };
        }

        private int StartedStage(UserState user, JToken param)
        {
            long questStartId = (long)param["QuestStartId"];
            int stageId;
            if (!user.QuestStarts.TryGetValue(questStartId, out stageId))
            {
                throw BadRequest("No started quest " + questStartId);
            }
            return stageId;
        }

        private JToken SpendQuestStamina(UserState user, JToken param)
        {
            JObject stage = data.Find("queststages", "StageId", StartedStage(user, param)) ?? throw BadRequest("No stage.");
            SettleStamina(user);
            int stamina = (int)user.UserBase["Stamina"];
            if (stamina < (int)stage["Stamina"])
            {
                throw new Refusal(CodeShortage, 4, "Not enough stamina.");
            }
            if (stamina >= (int)user.UserBase["MaxStamina"])
            {
                user.UserBase["StaminaLasthealtime"] = DateTime.Now;
            }
            user.UserBase["Stamina"] = stamina - (int)stage["Stamina"];
            return null;
        }

        /// <summary>
        /// Gives the stage's exp, growth points and reward items and the drops of its waves (a
        /// character of the dropped rarity at random from the table, bonus growth points, event
        /// items) and marks it cleared (QuestClearViewModel). A friend request is offered for a
        /// helper who is not a friend and has not been sent one.
        /// </summary>
        private JToken ClearQuest(UserState user, JToken param)
        {
            int stageId = StartedStage(user, param);
            user.QuestStarts.Remove((long)param["QuestStartId"]);
            user.QuestGuests.Remove((long)param["QuestStartId"], out int guestGameId);
            JObject stage = data.Find("queststages", "StageId", stageId);
            JObject content = data.Find("stagecontents", "StageId", stageId);

            int beforeRank = (int)user.UserBase["UserRank"];
            long beforeExp = (long)user.UserBase["UserExp"];
            long exp = (long)content["GetExp"];
            List<JToken> drops = content["Waves"].SelectMany(x => x["MonsterPosition"]).ToList();
            long growthPoint = (long)content["GetGrowthPoint"] + drops.Where(x => (bool)x["IsBonusGrowthPointDrop"]).Sum(x => (long)x["BonusGrowthPoint"]);
            user.UserBase["GrowthPoint"] = (long)user.UserBase["GrowthPoint"] + growthPoint;
            AddExp(user, exp);
            JArray rewards = (JArray)content["RewardItems"];
            foreach (JObject item in rewards)
            {
                GiveItem(user, (int)item["ItemCategory"], (int)item["ItemId"], (int)item["ItemNum"]);
            }
            int afterRank = (int)user.UserBase["UserRank"];
            var dropCharacters = new JArray();
            foreach (JToken drop in drops.Where(x => (bool)x["IsCharacterDrop"]))
            {
                var lineup = data.Rows("characters").Where(x => (int)x["Rarity"] == (int)drop["DropCharacterRarity"]).ToList();
                JObject master = (JObject)lineup[Random.Shared.Next(lineup.Count)];
                bool isNew = !user.EquipCharacters.Any(x => (int)x["CharacterId"] == (int)master["CharacterId"]);
                dropCharacters.Add(new JObject { ["EquipId"] = user.AddCharacter(master)["EquipId"], ["IsNew"] = isNew });
            }

            JObject quest = user.Quests.OfType<JObject>().FirstOrDefault(x => (int)x["StageId"] == stageId);
            if (quest == null)
            {
                quest = new JObject
                {
                    ["StageId"] = stageId,
                    ["WorldId"] = stage["WorldId"],
                    ["AreaId"] = stage["AreaId"],
                    ["FromDate"] = new DateTime(2000, 1, 1),
                    ["ToDate"] = new DateTime(2099, 12, 31),
                    ["StageBonuses"] = new JArray(),
                };
                user.Quests.Add(quest);
            }
            quest["IsNew"] = false;
            quest["IsClear"] = true;

            return new JObject
            {
                ["BeforeRank"] = beforeRank,
                ["AfterRank"] = afterRank,
                ["BeforeExp"] = beforeExp,
                ["GetExp"] = exp,
                ["GetGrowthPoint"] = growthPoint,
                ["UserRankUps"] = new JArray(data.Rows("userranks").Where(x => (int)x["UserRank"] >= beforeRank && (int)x["UserRank"] <= afterRank)),
                ["StatusUpdateInfo"] = "",
                ["DropCharacters"] = dropCharacters,
                ["RewardItems"] = rewards,
                ["CanSubmitFriendRequest"] = guestGameId != 0 && FindFriend(user.Friends, guestGameId) == null && !user.SentRequests.Contains(guestGameId),
                ["OpenType"] = 3,
                ["OpenId"] = stage["AreaId"],
                ["BattleResultViewModel"] = new JObject { ["MaxCombo"] = param["MaxCombo"], ["MaxDamage"] = param["MaxDamage"] },
                ["EventResultViewModel"] = SettleEvent(user, (int)stage["WorldId"], drops.Where(x => (bool)x["IsEventItemDrop"]).ToList()),
            };
        }

        /// <summary>
        /// The event item drops go to the running event that opens the stage's world (OpenType 2,
        /// OpenId): their EventItemNum adds to the user's points, and each reward whose
        /// NextRewardPoint the points pass is given. The EventResultViewModel of the event's
        /// category (1 collection, 2 mansion) with the rewards still ahead, or null without drops
        /// or such an event.
        /// </summary>
        private JToken SettleEvent(UserState user, int worldId, List<JToken> items)
        {
            JToken row = data.Rows("events").FirstOrDefault(x => (int)x["EventCommonMasterViewModel"]["OpenType"] == 2 && (int)x["EventCommonMasterViewModel"]["OpenId"] == worldId);
            if (items.Count == 0 || row == null) return null;
            JToken common = row["EventCommonMasterViewModel"];
            if (DateTime.Now < (DateTime)common["FromDate"] || DateTime.Now > (DateTime)common["ToDate"]) return null;
            int eventId = (int)common["EventId"];
            long before = user.EventPoints.GetValueOrDefault(eventId);
            long after = before + items.Sum(x => (long)x["EventItemNum"]);
            user.EventPoints[eventId] = after;
            foreach (JToken reward in row["EventRewardViewModels"].Where(x => (long)x["NextRewardPoint"] > before && (long)x["NextRewardPoint"] <= after))
            {
                GiveItem(user, (int)reward["ItemCategory"], (int)reward["ItemId"], (int)reward["ItemNum"]);
            }
            var result = new JObject { ["EventCategory"] = common["EventCategory"] };
            if ((int)common["EventCategory"] == 1)
            {
                JToken collection = ByIdOrFirst(data.Rows("eventcollections"), x => x["CollectionSceneMasterViewModel"]["EventId"], eventId);
                var item = new JObject { ["EventItemName"] = collection["EventItemName"], ["EventItemNum"] = after - before, ["EventItemBundleName"] = items[0]["EventItemBundleName"], ["EventTitleLable"] = common["Name"] };
                result["CollectionResultViewModel"] = new JObject
                {
                    ["CollectionItemViewModels"] = new JArray(item),
                    ["CollectionRewardViewModel"] = new JObject { ["EventRewardViewModels"] = RewardsAhead(row, after, true) },
                    ["CollectTextFormat"] = collection["CollectionSceneMasterViewModel"]["CollectTextFormat"],
                    ["BeforeCollectNum"] = before,
                    ["AfterCollectNum"] = after,
                };
            }
            else
            {
                JToken next = row["EventRewardViewModels"].FirstOrDefault(x => (long)x["NextRewardPoint"] > after);
                result["MansionResultViewModel"] = new JObject
                {
                    ["MansionPointViewModel"] = new JObject { ["PointTitle"] = common["TextFormat"], ["OldMansionPoint"] = before, ["NewMansionPoint"] = after },
                    ["MansionRewardViewModel"] = new JObject { ["EventRewardViewModels"] = RewardsAhead(row, after), ["NextFloor"] = next == null ? "" : next["RewardTitleText"] },
                };
            }
            return result;
        }

        /// <summary>
        /// The event's rewards whose NextRewardPoint is above the points. When none are left the
        /// list is empty, or for the collection result (noneLeftEntry) one entry with
        /// NextRewardPoint 0 (no further reward).
        /// </summary>
        private static JArray RewardsAhead(JToken row, long points, bool noneLeftEntry = false)
        {
            var ahead = new JArray(row["EventRewardViewModels"].Where(x => (long)x["NextRewardPoint"] > points));
            if (ahead.Count == 0 && noneLeftEntry) ahead.Add(new JObject { ["NextRewardPoint"] = 0, ["RewardTitleText"] = "" });
            return ahead;
        }

        /// <summary>
        /// Adds user exp and takes the rank whose LowerExp it has reached (Data/userranks.json).
        /// </summary>
        private void AddExp(UserState user, long exp)
        {
            long total = (long)user.UserBase["UserExp"] + exp;
            user.UserBase["UserExp"] = total;
            JToken rank = data.Rows("userranks").Where(x => (long)x["LowerExp"] <= total).LastOrDefault();
            if (rank != null && (int)rank["UserRank"] > (int)user.UserBase["UserRank"])
            {
                user.UserBase["UserRank"] = rank["UserRank"];
                user.UserBase["LowerExp"] = rank["LowerExp"];
                user.UserBase["UpperExp"] = rank["UpperExp"];
            }
        }

        // ---- items ----

        /// <summary>
        /// Adds an item by ZenrilinCode.ItemCategory.
        /// </summary>
        private void GiveItem(UserState user, int category, int itemId, int num)
        {
            JObject userBase = user.UserBase;
            switch (category)
            {
                case 1: userBase["CrystalFreeNum"] = (int)userBase["CrystalFreeNum"] + num; break;
                case 2: userBase["CrystalPayNum"] = (int)userBase["CrystalPayNum"] + num; break;
                case 3:
                    JObject master = data.Find("characters", "CharacterId", itemId) ?? throw BadRequest("No character master " + itemId);
                    for (int i = 0; i < num; i++) user.AddCharacter(master);
                    break;
                case 4: userBase["GrowthPoint"] = (long)userBase["GrowthPoint"] + num; break;
                case 5: AddExp(user, num); break;
                case 6: userBase["MaxFriendFreeNum"] = (int)userBase["MaxFriendFreeNum"] + num; break;
                case 7: userBase["MaxFriendPayNum"] = (int)userBase["MaxFriendPayNum"] + num; break;
                case 8: userBase["MaxCharacterFreeNum"] = (int)userBase["MaxCharacterFreeNum"] + num; break;
                case 9: userBase["MaxCharacterPayNum"] = (int)userBase["MaxCharacterPayNum"] + num; break;
                case 10: userBase["GachaPoint"] = (long)userBase["GachaPoint"] + num; break;
                case 11:
                    if (!user.PassiveSkills.Any(x => (int)x["PassiveSkillId"] == itemId))
                    {
                        user.PassiveSkills.Add(new JObject { ["PassiveSkillId"] = itemId });
                    }
                    break;
                default: throw BadRequest("No item category " + category);
            }
        }

        // ---- party, fusion, evolution ----

        private bool InParty(UserState user, long equipId)
        {
            return user.PartyMembers.Any(x => (long)x["EquipId"] == equipId);
        }

        /// <summary>
        /// The listed characters, none of them in a party.
        /// </summary>
        private List<JObject> Materials(UserState user, IEnumerable<long> equipIds)
        {
            var list = new List<JObject>();
            foreach (long equipId in equipIds)
            {
                JObject equip = user.FindCharacter(equipId) ?? throw BadRequest("No character " + equipId);
                if (InParty(user, equipId)) throw BadRequest("Character " + equipId + " is in a party.");
                list.Add(equip);
            }
            return list;
        }

        private JToken SellCharacters(UserState user, JToken param)
        {
            List<JObject> sold = Materials(user, param.Select(x => (long)x["EquipId"]));
            foreach (JObject equip in sold)
            {
                JObject master = data.Find("characters", "CharacterId", (int)equip["CharacterId"]);
                user.UserBase["GrowthPoint"] = (long)user.UserBase["GrowthPoint"] + (long)master["SaleBaseValue"];
                equip.Remove();
            }
            return null;
        }

        /// <summary>
        /// Takes the sent rows for each party named in them.
        /// </summary>
        private JToken ChangeParty(UserState user, JToken param)
        {
            JArray bases = (JArray)param["UpdateUserPartyBase"];
            JArray members = (JArray)param["UpdatePartyMember"];
            foreach (JToken member in members)
            {
                if (user.FindCharacter((long)member["EquipId"]) == null) throw BadRequest("No character " + member["EquipId"]);
            }
            foreach (JToken partyBase in bases)
            {
                int partyId = (int)partyBase["PartyId"];
                if (user.FindCharacter((long)partyBase["LeaderEquipId"]) == null) throw BadRequest("No character " + partyBase["LeaderEquipId"]);
                JObject row = user.PartyBase.OfType<JObject>().FirstOrDefault(x => (int)x["PartyId"] == partyId);
                if (row == null)
                {
                    row = new JObject { ["PartyId"] = partyId };
                    user.PartyBase.Add(row);
                }
                row["UsingFlg"] = partyBase["UsingFlg"];
                row["LeaderEquipId"] = partyBase["LeaderEquipId"];
                row["PassiveSkillId"] = partyBase["PassiveSkillId"];
            }
            var partyIds = bases.Concat(members).Select(x => (int)x["PartyId"]).Distinct().ToList();
            foreach (JToken old in user.PartyMembers.Where(x => partyIds.Contains((int)x["PartyId"])).ToList())
            {
                old.Remove();
            }
            foreach (JToken member in members)
            {
                user.PartyMembers.Add(new JObject { ["PartyId"] = member["PartyId"], ["PositionId"] = member["PositionId"], ["EquipId"] = member["EquipId"] });
            }
            return null;
        }

        private static JObject FusionResult(JObject equip, bool isLevelUp, bool isSkillLevelUp)
        {
            return new JObject { ["EquipId"] = equip["EquipId"], ["SuccessLevel"] = 1, ["IsLevelUp"] = isLevelUp, ["IsSkillLevelUp"] = isSkillLevelUp };
        }

        private void SpendGrowthPoint(UserState user, long cost)
        {
            if ((long)user.UserBase["GrowthPoint"] < cost)
            {
                throw new Refusal(CodeShortage, 4, "Not enough growth points.");
            }
            user.UserBase["GrowthPoint"] = (long)user.UserBase["GrowthPoint"] - cost;
        }

        /// <summary>
        /// Removes the materials and adds their exp to the base's as the client's preview counts it
        /// (CalcMaster.GetAddExpPoint: FusionBaseValue x level, x2 for the same character, x1.5 for
        /// the same element), for the growth points the client shows (base level x 100 x
        /// materials). The exp stops at the lowest exp of MaxLevel, as the preview does, and the
        /// level is the row of the exp table (Data/characterexp + ExpTableId) that it has reached.
        /// Each material of the base's skill at its own MaxLevel raises the skill one level
        /// (FusionChecker.IsSkillLevelOverUp), up to the skill's MaxLevel.
        /// </summary>
        private JToken Fuse(UserState user, JToken param)
        {
            long baseId = (long)param["BaseEquipId"];
            JObject equip = user.FindCharacter(baseId) ?? throw BadRequest("No character " + baseId);
            JObject baseMaster = data.Find("characters", "CharacterId", (int)equip["CharacterId"]);
            List<JObject> materials = Materials(user, param["MaterialEquipIds"].Select(x => (long)x).Where(x => x != baseId));
            SpendGrowthPoint(user, (long)(int)equip["Level"] * 100 * materials.Count);
            long exp = (long)equip["Exp"];
            int skillLevel = (int)equip["SkillLevel"];
            foreach (JObject material in materials)
            {
                JObject master = data.Find("characters", "CharacterId", (int)material["CharacterId"]);
                double rate = (int)master["CharacterId"] == (int)baseMaster["CharacterId"] ? 2 : (int)master["Element"] == (int)baseMaster["Element"] ? 1.5 : 1;
                exp += (long)Math.Round((long)master["FusionBaseValue"] * (int)material["Level"] * rate, MidpointRounding.AwayFromZero);
                if ((int)master["SkillId"] == (int)baseMaster["SkillId"] && (int)material["Level"] >= (int)master["MaxLevel"]) skillLevel++;
                material.Remove();
            }
            JArray expTable = data.Rows("characterexp" + baseMaster["ExpTableId"]);
            exp = Math.Min(exp, (long)expTable.First(x => (int)x["Level"] == (int)baseMaster["MaxLevel"])["LowerExp"]);
            int level = (int)expTable.Last(x => (long)x["LowerExp"] <= exp)["Level"];
            skillLevel = Math.Min(skillLevel, (int)data.Find("skills", "SkillId", (int)baseMaster["SkillId"])["MaxLevel"]);
            bool isLevelUp = level > (int)equip["Level"];
            bool isSkillLevelUp = skillLevel > (int)equip["SkillLevel"];
            equip["Exp"] = exp;
            equip["Level"] = level;
            equip["SkillLevel"] = skillLevel;
            return FusionResult(equip, isLevelUp, isSkillLevelUp);
        }

        /// <summary>
        /// Removes the materials and turns the base into the evolution's AfterCharacterId.
        /// </summary>
        private JToken Evolve(UserState user, JToken param)
        {
            long baseId = (long)param["BaseEquipId"];
            JObject equip = user.FindCharacter(baseId) ?? throw BadRequest("No character " + baseId);
            JObject evolution = data.Rows("evolutions").OfType<JObject>().FirstOrDefault(x => (int)x["BeforeCharacterId"] == (int)equip["CharacterId"]) ?? throw BadRequest("No evolution.");
            List<JObject> materials = Materials(user, param["MaterialEquipIds"].Select(x => (long)x).Where(x => x != baseId));
            SpendGrowthPoint(user, (long)evolution["GrowthPoint"]);
            foreach (JObject material in materials) material.Remove();
            equip["CharacterId"] = evolution["AfterCharacterId"];
            return FusionResult(equip, false, false);
        }

        // ---- gacha ----

        /// <summary>
        /// Price x draws of the gacha's currency (1 crystals, 2 gacha points); each draw gives one of
        /// the gacha's featured characters at random. The tutorial draw is free. ResultText says how
        /// many were drawn and how many are new.
        /// </summary>
        private JToken DrawGacha(UserState user, int gachaId, int count, bool pay)
        {
            JObject gacha = data.Find("gachas", "GachaId", gachaId) ?? throw BadRequest("No gacha " + gachaId);
            if (pay)
            {
                int cost = (int)gacha["Price"] * count;
                switch ((int)gacha["CurrencyType"])
                {
                    case 1:
                        if (user.Crystals < cost) throw new Refusal(CodeShortage, 7, "Not enough crystals.");
                        user.SpendCrystals(cost);
                        break;
                    case 2:
                        if ((long)user.UserBase["GachaPoint"] < cost) throw new Refusal(CodeShortage, 4, "Not enough gacha points.");
                        user.UserBase["GachaPoint"] = (long)user.UserBase["GachaPoint"] - cost;
                        break;
                    default:
                        throw BadRequest("No currency " + gacha["CurrencyType"]);
                }
            }
            JArray lineup = (JArray)gacha["GachaFeaturedMasters"];
            var results = new JArray();
            for (int i = 0; i < count; i++)
            {
                int characterId = (int)lineup[Random.Shared.Next(lineup.Count)]["CharacterId"];
                bool isNew = !user.EquipCharacters.Any(x => (int)x["CharacterId"] == characterId);
                JObject equip = user.AddCharacter(data.Find("characters", "CharacterId", characterId));
                results.Add(new JObject { ["EquipId"] = equip["EquipId"], ["IsNew"] = isNew, ["EffectId"] = 1 });
            }
            var panels = new JArray();
            if ((int)gacha["GachaType"] == 4)
            {
                panels.Add(new JObject { ["Number"] = AcquirePanel(user) });
            }
            return new JObject { ["GachaResults"] = results, ["ResultText"] = string.Format("{0} drawn, {1} new", count, results.Count(x => (bool)x["IsNew"])), ["PanelResults"] = panels };
        }

        /// <summary>
        /// The user's panel gacha (Data/panelgacha.json), with the current sheet and what it got.
        /// </summary>
        private JObject PanelSheet(UserState user)
        {
            if (user.PanelGacha == null) user.PanelGacha = (JObject)data.Table("panelgacha");
            user.PanelGacha["CurrentSheetNumber"] = user.PanelSheetNumber;
            return user.PanelGacha;
        }

        private JObject CurrentSheet(UserState user)
        {
            return PanelSheet(user)["PanelGachaSheetViewModels"].OfType<JObject>().FirstOrDefault(x => (int)x["SheetNumber"] == user.PanelSheetNumber);
        }

        /// <summary>
        /// Marks one of the current sheet's panels not yet got, at random, and gives its rewards; a
        /// finished sheet moves on to the next.
        /// </summary>
        private int AcquirePanel(UserState user)
        {
            JObject sheet = CurrentSheet(user);
            if (sheet == null) return 0;
            List<JObject> open = sheet["PanelGachaContentViewModels"].OfType<JObject>().Where(x => !(bool)x["IsAcquired"]).ToList();
            if (open.Count == 0) return 0;
            JObject panel = open[Random.Shared.Next(open.Count)];
            panel["IsAcquired"] = true;
            foreach (JToken reward in panel["PanelGachaRewardViewModels"])
            {
                GiveItem(user, (int)reward["ItemCategory"], (int)reward["ItemId"], (int)reward["ItemNum"]);
            }
            if (sheet["PanelGachaContentViewModels"].All(x => (bool)x["IsAcquired"]))
            {
                sheet["SheetStatus"] = 2;
                SkipGachaSheet(user, null);
            }
            return (int)panel["PanelNumber"];
        }

        private JToken SkipGachaSheet(UserState user, JToken param)
        {
            if (PanelSheet(user)["PanelGachaSheetViewModels"].Any(x => (int)x["SheetNumber"] == user.PanelSheetNumber + 1))
            {
                user.PanelSheetNumber++;
            }
            return null;
        }

        // ---- gifts ----

        /// <summary>
        /// The login bonus (Data/logingifts.json), once a day; its items arrive as gifts.
        /// </summary>
        private JToken LoginGift(UserState user, JToken param)
        {
            if (user.LoginGiftDay == DateTime.Today) return new JArray();
            user.LoginGiftDay = DateTime.Today;
            JArray gifts = data.Rows("logingifts");
            foreach (JToken gift in gifts)
            {
                user.AddGift(1, (string)gift["LoginTitle"], (JArray)gift["ItemViewModels"].DeepClone());
            }
            return gifts;
        }

        private JObject FindGift(UserState user, long giftId)
        {
            return user.Gifts.OfType<JObject>().FirstOrDefault(x => (long)x["GiftId"] == giftId) ?? throw BadRequest("No gift " + giftId);
        }

        private JToken OpenGifts(UserState user, JToken param)
        {
            foreach (long giftId in param.Select(x => (long)x["GiftId"]))
            {
                JObject gift = FindGift(user, giftId);
                foreach (JToken item in gift["GiftItems"])
                {
                    GiveItem(user, (int)item["ItemCategory"], (int)item["ItemId"], (int)item["ItemNum"]);
                    user.GiftHistory.Add(new JObject { ["ItemCategory"] = item["ItemCategory"], ["ItemId"] = item["ItemId"], ["ItemNum"] = item["ItemNum"], ["OpenTime"] = DateTime.Now });
                }
                gift["ReadFlg"] = true;
            }
            return null;
        }

        /// <summary>
        /// Deletes the listed gifts, except locked ones.
        /// </summary>
        private JToken DeleteGifts(UserState user, JToken param)
        {
            foreach (long giftId in param.Select(x => (long)x["GiftId"]))
            {
                JObject gift = FindGift(user, giftId);
                if (!(bool)gift["IsLocked"]) gift.Remove();
            }
            return null;
        }

        private JToken LockGifts(UserState user, JToken param)
        {
            foreach (long giftId in param["GiftIds"].Select(x => (long)x))
            {
                FindGift(user, giftId)["IsLocked"] = (bool)param["IsLock"];
            }
            return null;
        }

        // ---- menu ----

        private JToken GetInviteCode(UserState user, JToken param)
        {
            JToken invite = data.Table("invite");
            return new JObject
            {
                ["InviteCode"] = user.InviteCode,
                ["Reward"] = invite["Reward"],
                ["RemainingNum"] = user.InviteRemainingNum,
                ["CanInputInviteCode"] = user.InviteCodeEntered ? 0 : 1,
            };
        }

        /// <summary>
        /// Another user's invite code, once per user; the reward arrives as a gift, and the same
        /// gift to the inviter while their remaining count is above 0, which it counts down.
        /// </summary>
        private JToken InputInviteCode(UserState user, JToken param)
        {
            string code = (string)param["InviteCode"];
            UserState inviter = users.FirstOrDefault(x => x != user && x.InviteCode == code);
            if (user.InviteCodeEntered || inviter == null)
            {
                throw BadRequest("This invite code can not be used.");
            }
            user.InviteCodeEntered = true;
            JToken invite = data.Table("invite");
            user.AddGift((int)invite["GiftCategory"], code, (JArray)invite["GiftItems"]);
            if (inviter.InviteRemainingNum > 0)
            {
                inviter.InviteRemainingNum--;
                inviter.AddGift((int)invite["GiftCategory"], code, (JArray)invite["GiftItems"].DeepClone());
            }
            return null;
        }

        /// <summary>
        /// A serial code of Data/serialcodes.json, once per user; its gift arrives in the gift list.
        /// </summary>
        private JToken InputSerialCode(UserState user, JToken param)
        {
            string code = (string)param["SerialCode"];
            JToken serial = data.Rows("serialcodes").FirstOrDefault(x => (string)x["SerialCode"] == code);
            if (serial == null || user.SerialCodesUsed.Contains(code))
            {
                throw BadRequest("This serial code can not be used.");
            }
            user.SerialCodesUsed.Add(code);
            user.AddGift((int)serial["GiftCategory"], (string)serial["GiftParams"], (JArray)serial["GiftItems"]);
            return new JObject { ["BookNumbers"] = new JArray() };
        }

        private JToken BookCharacters(UserState user, JToken param)
        {
            var numbers = user.EquipCharacters.Select(x => (long)data.Find("characters", "CharacterId", (int)x["CharacterId"])["BookNumber"]).Distinct().OrderBy(x => x);
            return new JObject { ["BookNumbers"] = new JArray(numbers) };
        }

        /// <summary>
        /// The share text for the SNS (Data/snsmessages.json), with the user's invite code for {0}.
        /// </summary>
        private JToken SnsMessage(UserState user, JToken param)
        {
            JToken message = ByIdOrFirst(data.Rows("snsmessages"), x => x["TargetSns"], (int)param["TargetSns"]);
            return new JObject { ["Title"] = message["Title"], ["Message"] = ((string)message["Message"]).Replace("{0}", user.InviteCode) };
        }

        private JToken Story(int storyId)
        {
            JToken story = ByIdOrFirst(data.Rows("stories"), x => x["StoryId"], storyId);
            return new JObject { ["StoryTalkMaster"] = story["StoryTalkMaster"], ["StoryImageMaster"] = story["StoryImageMaster"] };
        }

        /// <summary>
        /// The event (Data/events.json) with the user's points and the rewards still ahead.
        /// </summary>
        private JToken GetEvent(UserState user, JToken param)
        {
            JToken row = ByIdOrFirst(data.Rows("events"), x => x["EventCommonMasterViewModel"]["EventId"], (int)param["EventId"]).DeepClone();
            long points = user.EventPoints.GetValueOrDefault((int)row["EventCommonMasterViewModel"]["EventId"]);
            row["EventUserViewModel"]["Point"] = points;
            row["EventRewardViewModels"] = RewardsAhead(row, points);
            return row;
        }

        /// <summary>
        /// The collection event (Data/eventcollections.json) with the user's points as its count.
        /// </summary>
        private JToken GetEventCollection(UserState user, JToken param)
        {
            JToken row = ByIdOrFirst(data.Rows("eventcollections"), x => x["CollectionSceneMasterViewModel"]["EventId"], (int)param["EventId"]).DeepClone();
            row["UserCollectionViewModel"]["CollectNum"] = user.EventPoints.GetValueOrDefault((int)row["CollectionSceneMasterViewModel"]["EventId"]);
            return row;
        }

        private static JToken ByIdOrFirst(JArray rows, Func<JToken, JToken> key, int id)
        {
            return rows.FirstOrDefault(x => (int)key(x) == id) ?? rows.First();
        }

        // ---- shop ----

        private static void SpendOneCrystal(UserState user)
        {
            if (user.Crystals < 1) throw new Refusal(CodeShortage, 7, "Not enough crystals.");
            user.SpendCrystals(1);
        }

        /// <summary>
        /// One crystal; UseType 1 fills the stamina, UseType 2 is a battle continue.
        /// </summary>
        private JToken HealStamina(UserState user, JToken param)
        {
            SpendOneCrystal(user);
            if ((int)param["UseType"] == 1)
            {
                SettleStamina(user);
                user.UserBase["Stamina"] = Math.Max((int)user.UserBase["Stamina"], (int)user.UserBase["MaxStamina"]);
                user.UserBase["StaminaLasthealtime"] = DateTime.Now;
            }
            return null;
        }

        private JToken OpenPurchase(UserState user, JToken param)
        {
            string itemId = (string)param["item_id"];
            if (data.Rows("purchasecrystals").All(x => (string)x["ItemId"] != itemId)) throw BadRequest("No item " + itemId);
            long purchaseId = nextPurchaseId++;
            user.Purchases[purchaseId] = itemId;
            return new JObject { ["PurchaseId"] = purchaseId };
        }

        /// <summary>
        /// Completes an open purchase only with a receipt the store really paid (AcceptReceipt):
        /// the item's crystals become paid crystals, its bonus free ones.
        /// </summary>
        private JToken FinishPurchase(UserState user, JToken param)
        {
            long purchaseId;
            string itemId;
            string receipt = (string)param["receipt"];
            if (!long.TryParse((string)param["purchase_id"], out purchaseId)
                || !user.Purchases.TryGetValue(purchaseId, out itemId)
                || itemId != (string)param["item_id"]
                || receipt == null || !paidReceipts.Contains(receipt))
            {
                throw new Refusal(CodePurchaseRefused, 4, "No paid purchase to finish.");
            }
            paidReceipts.Remove(receipt);
            user.Purchases.Remove(purchaseId);
            JToken item = data.Rows("purchasecrystals").First(x => (string)x["ItemId"] == itemId);
            GiveItem(user, 2, 0, (int)item["CristalCount"]);
            GiveItem(user, 1, 0, (int)item["BonusCount"]);
            return null;
        }
    }
}
