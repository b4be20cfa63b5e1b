// Stand-in for the game's server: the sign-in calls (/authentication/*), sent Base64-encoded.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class StandInServer
    {
        private Dictionary<string, Func<JToken, JToken>> SignInCalls()
        {
            return new Dictionary<string, Func<JToken, JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                ["/authentication/initialize"] = Initialize,
                ["/authentication/loginuser"] = LoginUser,
                ["/authentication/gettransferinfo"] = GetTransferInfo,
                ["/authentication/transferregist"] = TransferRegist,
                ["/authentication/transferexecute"] = TransferExecute,
                ["/authentication/transfercommit"] = TransferCommit,
            };
        }

        /// <summary>
        /// A new user from Data/user.json, signed in at once (InitialViewModel).
        /// </summary>
        private JToken Initialize(JToken param)
        {
            var user = new UserState((JObject)data.Table("user"));
            user.UserId = nextUserId++;
            user.GameId = 100000000 + user.UserId;
            user.UUID = string.IsNullOrEmpty((string)param["UUID"]) ? Guid.NewGuid().ToString("D") : (string)param["UUID"];
            user.InviteCode = "INV" + user.GameId;
            user.InviteRemainingNum = (int)data.Table("invite")["RemainingNum"];
            NewSession(user);
            users.Add(user);
            return new JObject
            {
                ["UserId"] = user.UserId,
                ["InGameId"] = user.GameId,
                ["UUID"] = user.UUID,
                ["Secret"] = user.Secret,
                ["SessionToken"] = user.SessionToken,
                ["Expires"] = user.Expires,
                ["FlgToUpgrade"] = false,
            };
        }

        /// <summary>
        /// The user whose UUID and GameId match gets a new session and secret (UserLoginViewModel).
        /// </summary>
        private JToken LoginUser(JToken param)
        {
            UserState user = SignedUser(param);
            NewSession(user);
            return new JObject
            {
                ["UserId"] = user.UserId,
                ["SessionToken"] = user.SessionToken,
                ["Secret"] = user.Secret,
            };
        }

        /// <summary>
        /// The user's transfer id, made on the first ask (TransferViewModel).
        /// </summary>
        private JToken GetTransferInfo(JToken param)
        {
            UserState user = SignedUser(param);
            if (user.TransferId == null)
            {
                const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
                var random = new Random();
                user.TransferId = new string(Enumerable.Range(0, 10).Select(x => letters[random.Next(letters.Length)]).ToArray());
            }
            return new JObject { ["TransferId"] = user.TransferId, ["Expires"] = null };
        }

        private JToken TransferRegist(JToken param)
        {
            UserState user = SignedUser(param);
            if (user.TransferId == null || user.TransferId != (string)param["TransferId"])
            {
                throw new Refusal(CodeTransferRefused, 4, "Unknown transfer id.");
            }
            user.TransferPassword = (string)param["Password"];
            return null;
        }

        private JToken TransferExecute(JToken param)
        {
            TransferUser(param);
            return null;
        }

        /// <summary>
        /// Moves the user to the UUID of the device that asks (a new one if it has none); the old
        /// device's UUID no longer signs in (TransferExecuteViewModel).
        /// </summary>
        private JToken TransferCommit(JToken param)
        {
            UserState user = TransferUser(param);
            user.UUID = string.IsNullOrEmpty((string)param["UUID"]) ? Guid.NewGuid().ToString("D") : (string)param["UUID"];
            user.TransferId = null;
            user.TransferPassword = null;
            return new JObject { ["GameId"] = user.GameId, ["UUID"] = user.UUID };
        }

        private UserState SignedUser(JToken param)
        {
            int gameId = param.Value<int?>("GameId") ?? 0;
            string uuid = (string)param["UUID"];
            UserState user = users.FirstOrDefault(x => x.GameId == gameId && x.UUID == uuid);
            if (user == null)
            {
                throw new Refusal(CodeSignInRefused, 1, "No user with this UUID and GameId.");
            }
            return user;
        }

        private UserState TransferUser(JToken param)
        {
            string transferId = (string)param["TransferId"];
            string password = (string)param["Password"];
            UserState user = users.FirstOrDefault(x => x.TransferId != null && x.TransferId == transferId && x.TransferPassword != null && x.TransferPassword == password);
            if (user == null)
            {
                throw new Refusal(CodeTransferRefused, 4, "Transfer id or password does not match.");
            }
            return user;
        }

        private static void NewSession(UserState user)
        {
            user.Secret = Guid.NewGuid().ToString("N");
            user.SessionToken = Guid.NewGuid().ToString("N");
            user.Expires = DateTime.Now.Add(SessionLifetime);
        }
    }
}
