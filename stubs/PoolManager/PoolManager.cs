// Stand-in for PathologicalGames' PoolManager: the table of spawn pools by name, which each SpawnPool joins in its Awake.
using System.Collections.Generic;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}
}
