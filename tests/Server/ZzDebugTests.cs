using UnityEngine;
using Xunit;
namespace Tests.Server
{
	public class ZzDebugTests : ServerTest
	{
		[Fact]
		public void Dbg()
		{
			var all = Object.FindObjectsOfType<SystemManager>();
			string s = "count=" + all.Length;
			foreach (var m in all) s += " [" + m.gameObject.name + " dl=" + (m.AssetBundleDownloader == null) + " id=" + m.GetInstanceID() + "]";
			s += " inst=" + System.GetInstanceID();
			Assert.Fail(s);
		}
	}
}
