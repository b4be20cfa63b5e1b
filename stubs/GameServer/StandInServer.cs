// Stand-in for the game's server: an HTTP server on loopback that speaks the client's protocol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Serves on http://127.0.0.1:port/ the paths the client's settings (sydazaProjectSettings) name:
    /// POST /auth + sign-in call (body and reply Base64 of the JSON), POST /api + game call (body and
    /// reply _AES.OpenSSLEncrypt text under the user's Secret), POST /api/kpi (taken and dropped),
    /// GET /api/maintenance (the version list), GET /web/* (a small page), GET /assetbundle/Android/
    /// versionedList.JSON (the bundle list) and /assetbundle/Android/&lt;bundle&gt; (a blank bundle, see
    /// AssetBundles.cs) and GET /sound/* (no files). A reply is a ContentResponse JSON:
    /// Code (0 on success), WindowType, Message and AppData. A refused call gets its reply as plain
    /// JSON, which the client's DecordAction passes on unchanged because it is not Base64.
    /// Requests are answered one at a time on one thread.
    /// </summary>
    public partial class StandInServer : IDisposable
    {
        /// <summary>First field of the Authorization header, as sydazaProjectSettings sends it.</summary>
        public const string AuthorizationKey = "zenrilin-local-key";

        /// <summary>Unknown or stale session: ServerDataController signs in again and resends.</summary>
        public const int CodeSessionLost = 1000;
        /// <summary>Sign-in refused: unknown UUID/GameId, or a foreign authorization key.</summary>
        public const int CodeSignInRefused = 1001;
        /// <summary>Transfer id or password that does not match.</summary>
        public const int CodeTransferRefused = 1002;
        /// <summary>Not enough crystals, points, stamina or growth points.</summary>
        public const int CodeShortage = 2000;
        /// <summary>An id the user or the masters do not have.</summary>
        public const int CodeBadRequest = 2001;
        /// <summary>A purchase finish without an open purchase and a paid receipt.</summary>
        public const int CodePurchaseRefused = 2002;
        /// <summary>A game call the server does not know.</summary>
        public const int CodeUnknownApi = 404;

        public static readonly TimeSpan SessionLifetime = TimeSpan.FromDays(1);

        private readonly object gate = new object();
        private readonly GameData data;
        private readonly List<UserState> users = new List<UserState>();
        private readonly HashSet<string> paidReceipts = new HashSet<string>();
        private readonly Dictionary<string, Func<UserState, JToken, JToken>> gameCalls;
        private readonly Dictionary<string, Func<JToken, JToken>> signInCalls;
        private readonly Dictionary<string, string> assetBundles;
        private HttpListener listener;
        private Thread thread;
        private int nextUserId = 1;
        private long nextQuestStartId = 1;
        private long nextPurchaseId = 1;

        public StandInServer() : this(GameData.DefaultFolder)
        {
        }

        public StandInServer(string dataFolder)
        {
            data = new GameData(dataFolder);
            signInCalls = SignInCalls();
            gameCalls = GameCalls();
            assetBundles = AssetBundleBodies();
        }

        public int Port { get; private set; }

        /// <summary>
        /// Starts listening on 127.0.0.1; port 0 picks a free one. Returns the port.
        /// </summary>
        public int Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Port = port;
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
            return port;
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            thread.Join();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// For tests: makes every session stale, so the next game call gets CodeSessionLost.
        /// </summary>
        public void ExpireSessions()
        {
            lock (gate)
            {
                foreach (var user in users) user.Expires = DateTime.Now.AddSeconds(-1);
            }
        }

        /// <summary>
        /// For tests: a receipt the store has really paid. No finish succeeds without one.
        /// </summary>
        public void AcceptReceipt(string receipt)
        {
            lock (gate)
            {
                paidReceipts.Add(receipt);
            }
        }

        /// <summary>
        /// For tests: a user's state, or null. Read it while no call is running.
        /// </summary>
        public UserState FindUser(int userId)
        {
            lock (gate)
            {
                return users.FirstOrDefault(x => x.UserId == userId);
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                try
                {
                    lock (gate)
                    {
                        Answer(context);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("[GameServer] " + context.Request.Url + ": " + ex);
                    try
                    {
                        Send(context, 500, "text/plain", ex.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "GET")
            {
                string bundleBody;
                if (path.StartsWith("/assetbundle/") && path.EndsWith("/versionedList.JSON"))
                {
                    Send(context, 200, "application/json", AssetBundleList());
                }
                else if (path.StartsWith("/assetbundle/") && assetBundles.TryGetValue(path.Substring(path.LastIndexOf('/') + 1), out bundleBody))
                {
                    Send(context, 200, "application/octet-stream", bundleBody);
                }
                else if (path == "/api/maintenance")
                {
                    // MaintenanceController.AppVersionVerify reads this version list as plain JSON.
                    Send(context, 200, "application/json", data.Table("appversions").ToString(Formatting.None));
                }
                else if (path.StartsWith("/web/"))
                {
                    string title = WebUtility.HtmlEncode(path.Substring(4));
                    Send(context, 200, "text/html; charset=utf-8", "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1><p>No content on the local server.</p></body></html>");
                }
                else
                {
                    Send(context, 404, "text/plain", "not found");
                }
                return;
            }

            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            if (path.StartsWith("/auth/"))
            {
                AnswerSignIn(context, path.Substring(5), body);
            }
            else if (path == "/api/kpi")
            {
                // KPISender's milestones are taken and dropped.
                Send(context, 200, "application/json", "{}");
            }
            else if (path.StartsWith("/api/"))
            {
                AnswerGameCall(context, path.Substring(4), body);
            }
            else
            {
                Send(context, 404, "text/plain", "not found");
            }
        }

        private void AnswerSignIn(HttpListenerContext context, string apiName, string body)
        {
            Func<JToken, JToken> call;
            if (!signInCalls.TryGetValue(apiName, out call))
            {
                SendRefusal(context, CodeUnknownApi, 4, "Unknown call " + apiName);
                return;
            }
            if (KeyOf(context.Request.Headers["Authorization"]) != AuthorizationKey)
            {
                SendRefusal(context, CodeSignInRefused, 1, "Authorization key is not this server's.");
                return;
            }
            try
            {
                JToken param = JToken.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(body)));
                string reply = Reply(call(param));
                Send(context, 200, "application/json", Convert.ToBase64String(Encoding.UTF8.GetBytes(reply)));
            }
            catch (Refusal refusal)
            {
                SendRefusal(context, refusal.Code, refusal.WindowType, refusal.Message);
            }
        }

        private void AnswerGameCall(HttpListenerContext context, string apiName, string body)
        {
            Func<UserState, JToken, JToken> call;
            if (!gameCalls.TryGetValue(apiName, out call))
            {
                SendRefusal(context, CodeUnknownApi, 4, "Unknown call " + apiName);
                return;
            }
            // AuthorizationKey/UserId/GameId/Version/SessionToken/ProtectMode/DeviceType
            string[] fields = (context.Request.Headers["Authorization"] ?? "").Split('/');
            UserState user = null;
            int userId;
            if (fields.Length >= 7 && int.TryParse(fields[fields.Length - 6], out userId))
            {
                user = users.FirstOrDefault(x => x.UserId == userId);
            }
            if (user == null || user.SessionToken != fields[fields.Length - 3] || user.Expires < DateTime.Now)
            {
                SendRefusal(context, CodeSessionLost, 2, "The session has ended. Sign in again.");
                return;
            }
            if (KeyOf(context.Request.Headers["Authorization"]) != AuthorizationKey)
            {
                SendRefusal(context, CodeSignInRefused, 1, "Authorization key is not this server's.");
                return;
            }
            JToken param;
            try
            {
                param = JToken.Parse(OpenSslText.Decrypt(body, user.Secret));
            }
            catch (Exception)
            {
                // Not encrypted with this session's secret: an old secret, so an old session.
                SendRefusal(context, CodeSessionLost, 2, "The session has ended. Sign in again.");
                return;
            }
            try
            {
                string reply = Reply(call(user, param));
                Send(context, 200, "application/json", OpenSslText.Encrypt(reply, user.Secret));
            }
            catch (Refusal refusal)
            {
                SendRefusal(context, refusal.Code, refusal.WindowType, refusal.Message);
            }
        }

        /// <summary>
        /// Everything before the six fields that follow it; the key itself has no '/'.
        /// </summary>
        private static string KeyOf(string authorization)
        {
            string[] fields = (authorization ?? "").Split('/');
            return fields.Length >= 7 ? string.Join("/", fields.Take(fields.Length - 6)) : null;
        }

        private static string Reply(JToken appData)
        {
            var reply = new JObject
            {
                ["Code"] = 0,
                ["WindowType"] = 0,
                ["Message"] = "",
                ["AppData"] = appData ?? JValue.CreateNull(),
            };
            return reply.ToString(Formatting.None);
        }

        private static void SendRefusal(HttpListenerContext context, int code, int windowType, string message)
        {
            var reply = new JObject { ["Code"] = code, ["WindowType"] = windowType, ["Message"] = message };
            Send(context, 200, "application/json", reply.ToString(Formatting.None));
        }

        private static void Send(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Thrown by a call to answer with a non-zero Code.
        /// </summary>
        private class Refusal : Exception
        {
            public readonly int Code;
            public readonly int WindowType;

            public Refusal(int code, int windowType, string message) : base(message)
            {
                Code = code;
                WindowType = windowType;
            }
        }
    }
}
