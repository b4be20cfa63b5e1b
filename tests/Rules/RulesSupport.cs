using Tests.Support;
using UnityEngine;

namespace Tests.Rules
{
	/// <summary>
	/// A rules test on a clean engine with the base scene built (BaseScene.Build), so that
	/// Singleton&lt;SystemManager&gt;.Instance is the base scene's, with its own MasterData.
	/// </summary>
	public abstract class RulesTest : TestEngine
	{
		protected RulesTest()
		{
			BaseScene.Build();
		}

		/// <summary>The base scene's master data, which each test fills as the server's answers would.</summary>
		protected static MasterData Master
		{
			get { return Singleton<SystemManager>.Instance.masterData; }
		}
	}
}
