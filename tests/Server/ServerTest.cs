using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Tests.Support;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

namespace Tests.Server
{
	/// <summary>
	/// A test against the game server stand-in: starts a <see cref="StandInServer"/> on a free
	/// loopback port, builds the base scene pointed at it (BaseScene.Start) and runs one frame, so
	/// every Awake and Start of the base scene has run. Dispose clears the engine and stops the server.
	/// </summary>
	public abstract class ServerTest : TestEngine
	{
		/// <summary>The default frame cap of <see cref="RunUntil"/> and <see cref="Execute"/>.</summary>
		protected const int MaxFrames = 2000;

		/// <summary>The server stand-in the client's settings point at.</summary>
		protected readonly StandInServer Server;

		protected ServerTest()
		{
			Server = new StandInServer();
			BaseScene.Start(Server.Start(0));
			EngineHost.RunFrame();
		}

		/// <summary>
		/// The base scene's SystemManager (UserSetting, masterData, connector). In a derived class
		/// this name hides the System namespace: write global::System.IO... for the latter.
		/// </summary>
		protected static SystemManager System
		{
			get { return Singleton<SystemManager>.Instance; }
		}

		/// <summary>The base scene's ServerDataController.</summary>
		protected static ServerDataController DataController
		{
			get { return Singleton<ServerDataController>.Instance; }
		}

		/// <summary>
		/// Runs engine frames until the condition holds or maxFrames frames have run, giving the
		/// server thread a millisecond between frames. Returns whether the condition holds.
		/// </summary>
		protected static bool RunUntil(Func<bool> condition, int maxFrames = MaxFrames)
		{
			return EngineHost.RunUntil(() =>
			{
				if (condition())
				{
					return true;
				}
				Thread.Sleep(1);
				return false;
			}, maxFrames);
		}

		/// <summary>
		/// Runs the listeners the way the game does: ServerDataController.InitConnectionList, one
		/// AddActionListener each (one batch per listener, in order), StartCoroutine(ExecuteThread()),
		/// then frames until every batch has succeeded or one has failed (its failure callback ran),
		/// at most maxFrames. Returns true when every batch succeeded.
		/// </summary>
		protected static bool Execute(int maxFrames, params ActionListener[] listeners)
		{
			int succeeded = 0;
			bool failed = false;
			DataController.InitConnectionList();
			foreach (ActionListener listener in listeners)
			{
				DataController.AddActionListener(listener, () => succeeded++, () => failed = true);
			}
			DataController.StartCoroutine(DataController.ExecuteThread());
			RunUntil(() => failed || succeeded == listeners.Length, maxFrames);
			return !failed && succeeded == listeners.Length;
		}

		/// <summary><see cref="Execute(int, ActionListener[])"/> with the frame cap <see cref="MaxFrames"/>.</summary>
		protected static bool Execute(params ActionListener[] listeners)
		{
			return Execute(MaxFrames, listeners);
		}

		/// <summary>
		/// Registers a new user as TitlePanelManager does for a device without an account
		/// (InitialConnection.InitializeActionListener run by ServerDataController), so the test
		/// starts signed in. Returns the server's state of that user; throws when registration fails.
		/// </summary>
		protected UserState SignUp()
		{
			if (!Execute(new InitialConnection().InitializeActionListener("Init User")))
			{
				throw new InvalidOperationException("Registration (/authentication/initialize) failed.");
			}
			return Server.FindUser(System.UserSetting.UserId);
		}

		/// <summary>
		/// The title's art download, as TitlePanelManager runs it once the game standard master is
		/// in: the bundle list of its AssetBundleRevision through the connector, then
		/// DownloadController.AssetBundleDownload in its download mode. Returns once the list is saved
		/// (every bundle cached); throws when a step fails.
		/// </summary>
		protected static void DownloadArt()
		{
			string list = null;
			if (!Execute(new MasterConnection().GetActionListenerGameStandardMaster()))
			{
				throw new InvalidOperationException("The game standard master did not load.");
			}
			GameStandardMaster3ViewModel standard = System.masterData.GameStandardMaster;
			System.connector.Get(AssetBundleSettings.GetAssetBundleDownloadListPath(standard.AssetBundleRevision), new Dictionary<string, object>(), (id, json) => list = json, (id, error) => { });
			bool done = false;
			if (!RunUntil(() => list != null))
			{
				throw new InvalidOperationException("The asset bundle list did not load.");
			}
			Singleton<DownloadController>.Instance.AssetBundleDownload(() => done = true, list, (ZenrilinCode.AssetBundleDownloadMode)standard.AssetBundleDownloadMode);
			if (!RunUntil(() => done))
			{
				throw new InvalidOperationException("The asset bundle download did not finish.");
			}
		}

		/// <summary>
		/// Starts the client again as a new launch of the app would: the engine is cleared (the
		/// saved PlayerPrefs stay in the data folder), the base scene is built again and one frame
		/// runs. The server keeps its users.
		/// </summary>
		protected static void RestartClient()
		{
			EngineHost.Reset();
			BaseScene.Build();
			EngineHost.RunFrame();
		}

		public override void Dispose()
		{
			base.Dispose();
			Server.Dispose();
		}
	}
}
