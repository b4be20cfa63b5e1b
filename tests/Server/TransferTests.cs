using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests.Server
{
	public class TransferTests : ServerTest
	{
		// Transfer: the old device gets its transfer id and registers a password; a new
		// device runs transferexecute and transfercommit and holds the account's GameId and new
		// UUID, saved for the next launch, with which it signs in.
		[Fact]
		public void Transfer_OutWithPasswordThenInOnNewDevice()
		{
			UserState user = SignUp();
			string oldUuid = user.UUID;
			InitialConnection initial = new InitialConnection();
			// As MenuListPanelManager opens the device change, then CellPhoneChangePanelManager.
			Assert.True(Execute(initial.TransferGetInfoActionListener()));
			string transferId = System.masterData.Transfer.TransferId;
			Assert.Equal(user.TransferId, transferId);
			Assert.True(Execute(initial.TransferRegistActionListener("pass1234"), initial.TransferGetInfoActionListener()));
			Assert.Equal("pass1234", user.TransferPassword);

			// The new device: an empty data folder.
			EngineHost.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			RestartClient();
			Assert.Equal(0, System.UserSetting.GameId);
			initial = new InitialConnection();
			Assert.True(Execute(initial.TransferExecuteActionListener(transferId, "pass1234"), initial.TransferCommitActionListener(transferId, "pass1234")));

			Assert.Equal(user.GameId, System.UserSetting.GameId);
			Assert.Equal(user.UUID, System.UserSetting.UUID);
			Assert.NotEqual(oldUuid, user.UUID);
			SecurePlayerPrefs saved = new SecurePlayerPrefs();
			Assert.Equal(user.GameId, saved.GetInt(ZenrilinCode.SecurityLock.GameID));
			Assert.Equal(user.UUID, saved.GetString(ZenrilinCode.SecurityLock.UUID));

			RestartClient();
			Assert.True(Execute(new LoginConnection().ApplicationStartLogin(System.UserSetting)));
			Assert.Equal(user.UserId, System.UserSetting.UserId);
			Assert.Equal(user.SessionToken, System.UserSetting.SessionToken);
		}
	}
}
