using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its objects in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
	/// <summary>
	/// Starts each test on a clean engine: no objects, a fresh data folder (PlayerPrefs, persistent data).
	/// </summary>
	public abstract class TestEngine : IDisposable
	{
		protected TestEngine()
		{
			EngineHost.Reset();
			EngineHost.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			EngineHost.LogSink = message => { };
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
		}
	}
}
