using GameServer;
using Xunit;

namespace Tests.Server
{
	public class SignInTests : ServerTest
	{
		// A new user registers, and the next launch signs in with the saved UUID and GameId.
		[Fact]
		public void SignIn_RegisterThenLoginWithSavedIds()
		{
			UserState user = SignUp();
			UserSetting setting = System.UserSetting;
			Assert.Equal(user.UserId, setting.UserId);
			Assert.Equal(user.GameId, setting.GameId);
			Assert.Equal(user.UUID, setting.UUID);
			Assert.Equal(user.Secret, setting.SecretKey);
			Assert.Equal(user.SessionToken, setting.SessionToken);
			string firstSession = user.SessionToken;

			RestartClient();
			setting = System.UserSetting;
			Assert.Equal(user.UUID, setting.UUID);
			Assert.Equal(user.GameId, setting.GameId);
			Assert.True(Execute(new LoginConnection().ApplicationStartLogin(setting)));

			Assert.Equal(user.UserId, setting.UserId);
			Assert.Equal(user.SessionToken, setting.SessionToken);
			Assert.NotEqual(firstSession, setting.SessionToken);
			Assert.Equal(user.Secret, setting.SecretKey);
		}

		// A call made with a stale session fails with Code 1000; the client queues a
		// loginuser before the lost batch, and the retry signs in and runs that batch.
		[Fact]
		public void SignIn_StaleSessionLogsInAgainAndRetriesTheLostBatch()
		{
			UserState user = SignUp();
			string oldSession = user.SessionToken;
			Server.ExpireSessions();

			bool lostBatchDone = false;
			int failures = 0;
			ActionListener userBase = new UserinfoConnection().GetActionListenerUserBaseData();
			DataController.InitConnectionList();
			DataController.AddActionListener(userBase, () => lostBatchDone = true, () => failures++);
			DataController.StartCoroutine(DataController.ExecuteThread());
			Assert.True(RunUntil(() => failures == 1));
			Assert.Equal(StandInServer.CodeSessionLost, userBase.Code);
			Assert.Null(System.masterData.UserBase);

			DataController.Retry();
			Assert.True(RunUntil(() => lostBatchDone || failures > 1));
			Assert.True(lostBatchDone);
			Assert.Equal(1, failures);
			Assert.NotEqual(oldSession, System.UserSetting.SessionToken);
			Assert.Equal(user.SessionToken, System.UserSetting.SessionToken);
			Assert.Equal(user.Secret, System.UserSetting.SecretKey);
			Assert.Equal((int)user.UserBase["GachaPoint"], System.masterData.UserBase.GachaPoint);
		}

		// After a lost session the retry signs in and resumes at the lost batch; a batch
		// that had already succeeded (here a paid draw) is not sent again.
		[Fact]
		public void SignIn_StaleSessionRetryDoesNotRepeatFinishedBatches()
		{
			UserState user = SignUp();
			int draws = 0, refreshed = 0, failures = 0;
			DataController.InitConnectionList();
			// Gacha 1 costs 5 of the new user's 10 crystals; the session is lost right after it.
			DataController.AddActionListener(new GachaConnection().GetActionListenerExecute(1, 1, 1), () => { if (++draws == 1) Server.ExpireSessions(); });
			DataController.AddActionListener(new UserinfoConnection().GetActionListenerUserBaseData(), () => refreshed++, () => failures++);
			DataController.StartCoroutine(DataController.ExecuteThread());
			Assert.True(RunUntil(() => failures == 1));

			DataController.Retry();
			Assert.True(RunUntil(() => refreshed == 1 || failures > 1));
			Assert.Equal(1, refreshed);
			Assert.Equal(1, draws);
			Assert.Equal(5, user.Crystals);
			Assert.Equal(5, System.masterData.UserBase.GetTotalCrystal());
		}
	}
}
