using UnityEngine;
using Xunit;
namespace Tests.Server
{
	public class ZzDebugTests : Tests.Support.TestEngine
	{
		[Fact]
		public void Dbg()
		{
			var log = new System.Text.StringBuilder();
			EngineHost.LogSink = m => log.AppendLine(m);
			var server = new GameServer.StandInServer();
			BaseScene.Start(server.Start(0));
			log.AppendLine("=== built, count=" + Object.FindObjectsOfType<SystemManager>().Length);
			EngineHost.RunFrame();
			log.AppendLine("=== frame, count=" + Object.FindObjectsOfType<SystemManager>().Length);
			server.Dispose();
			System.IO.File.WriteAllText("/tmp/tserver1-dbg.txt", log.ToString());
		}
	}
}
