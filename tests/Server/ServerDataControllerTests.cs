using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Assets.Common.Scripts.Const;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests.Server
{
	public class ServerDataControllerTests : ServerTest
	{
		// Rule: batches run in the order queued, each one sent only after the one before succeeded.
		[Fact]
		public void Batches_RunInOrderEachAfterTheEarlierSucceeded()
		{
			SignUp();
			UserinfoConnection user = new UserinfoConnection();
			ActionListener first = user.GetActionListenerUserBaseData();
			ActionListener second = user.GetActionListenerGetDeviceToken();
			ActionListener third = new MasterConnection().GetActionListenerGameStandardMaster();
			List<string> ended = new List<string>();
			bool secondWaited = false, thirdWaited = false;

			DataController.InitConnectionList();
			DataController.AddActionListener(first, () => { ended.Add("first"); secondWaited = second.Id == null; });
			DataController.AddActionListener(second, () => { ended.Add("second"); thirdWaited = third.Id == null; });
			DataController.AddActionListener(third, () => ended.Add("third"));
			DataController.StartCoroutine(DataController.ExecuteThread());

			Assert.True(RunUntil(() => ended.Count == 3));
			Assert.Equal(new[] { "first", "second", "third" }, ended);
			Assert.True(secondWaited);
			Assert.True(thirdWaited);
			Assert.NotNull(System.masterData.GameStandardMaster);
		}

		// Rule: a batch fails when one of its listeners gets a non-zero Code, even if the others
		// succeeded; the failure callback and the error dialog run, later batches wait, and Retry()
		// resumes at the failed batch without running the finished ones again.
		[Fact]
		public void Batches_FailureStopsTheRunAndRetryResumesAtTheFailedBatch()
		{
			UserState user = SignUp();
			List<string> log = new List<string>();
			EngineHost.LogSink = line => { lock (log) log.Add(line); };
			UserinfoConnection info = new UserinfoConnection();
			ActionListener userBase = info.GetActionListenerUserBaseData();
			ActionListener deviceToken = info.GetActionListenerGetDeviceToken();
			// Gacha 1 costs 5 crystals a draw; 3 draws need 15 and the new user has 10.
			ActionListener draw = new GachaConnection().GetActionListenerExecute(1, 1, 3);
			ActionListener standard = new MasterConnection().GetActionListenerGameStandardMaster();
			int firstEnded = 0, secondEnded = 0, secondFailed = 0, thirdEnded = 0;

			DataController.InitConnectionList();
			DataController.AddActionListener(userBase, () => firstEnded++);
			DataController.AddActionListeners(new[] { deviceToken, draw }, () => secondEnded++, () => secondFailed++);
			DataController.AddActionListener(standard, () => thirdEnded++);
			DataController.StartCoroutine(DataController.ExecuteThread());

			Assert.True(RunUntil(() => secondFailed == 1));
			EngineHost.RunFrames(5);
			Assert.Equal(StandInServer.CodeShortage, draw.Code);
			Assert.Equal(ErrorControl.WindowTypes.Type7, draw.WindowType);
			Assert.NotNull(System.masterData.UserDeviceToken);
			Assert.Equal(0, secondEnded);
			Assert.Null(standard.Id);
			Assert.Null(System.masterData.GameStandardMaster);
			lock (log) Assert.Contains(log, line => line.Contains("PushPouUpConnectionError"));

			user.UserBase["CrystalFreeNum"] = 20;
			DataController.Retry();
			Assert.True(RunUntil(() => thirdEnded == 1 || secondFailed > 1));
			Assert.Equal(1, firstEnded);
			Assert.Equal(1, secondEnded);
			Assert.Equal(1, secondFailed);
			Assert.Equal(5, user.Crystals);
			Assert.Equal(3, System.GachaResult.GachaResults.Length);
			Assert.NotNull(System.masterData.GameStandardMaster);
		}

		// Rule: when the first listener of a batch fails, the others, stopped with it, count as
		// failed too, so the failure callback runs at once and not at the 45-second timeout.
		[Fact]
		public void Batches_FailureOfTheFirstListenerEndsTheBatchAtOnce()
		{
			SignUp();
			int failed = 0;
			// Gacha 1 costs 5 crystals a draw; 3 draws need 15 and the new user has 10.
			ActionListener draw = new GachaConnection().GetActionListenerExecute(1, 1, 3);

			DataController.InitConnectionList();
			DataController.AddActionListeners(new[] { draw, new UserinfoConnection().GetActionListenerUserBaseData() }, () => { }, () => failed++);
			DataController.StartCoroutine(DataController.ExecuteThread());

			Assert.True(RunUntil(() => failed == 1));
		}

		// Rule: a sign-in call (IsSecret) is sent as Base64 of the JSON, a game call as
		// _AES.OpenSSLEncrypt text under UserSetting's secret; the server's side reads both.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Encoding_RequestIsBase64ForSignInAndAesForGameCalls(bool isSecret)
		{
			const string secret = "3f2a9c0d5e6b4a718293a4b5c6d7e8f9";
			System.UserSetting.SecretKey = secret;
			ActionListener listener = new ActionListener("/authentication/loginuser", new Dictionary<string, object> { { "GameId", 100000001 } }, null, null, isSecret);

			string body = (string)typeof(ServerDataController).GetMethod("EncordAction", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DataController, new object[] { listener });

			string json = isSecret ? Encoding.UTF8.GetString(global::System.Convert.FromBase64String(body)) : OpenSslText.Decrypt(body, secret);
			Assert.Equal("{\"GameId\":100000001}", json);
		}

		// Rule: a reply is decoded the way its call was sent, and a reply that is not Base64 (the
		// server's plain refusal) passes through unchanged.
		[Theory]
		[InlineData(true, true)]
		[InlineData(false, true)]
		[InlineData(true, false)]
		[InlineData(false, false)]
		public void Decoding_ReplyDecodesAndPlainTextPassesThrough(bool isSecret, bool encoded)
		{
			const string secret = "0a1b2c3d4e5f60718293a4b5c6d7e8f9";
			const string reply = "{\"Code\":1000,\"WindowType\":2,\"Message\":\"The session has ended.\"}";
			System.UserSetting.SecretKey = secret;
			string sent = !encoded ? reply
				: isSecret ? global::System.Convert.ToBase64String(Encoding.UTF8.GetBytes(reply))
				: OpenSslText.Encrypt(reply, secret);

			Assert.Equal(reply, DataController.DecordAction(sent, isSecret));
		}
	}
}
