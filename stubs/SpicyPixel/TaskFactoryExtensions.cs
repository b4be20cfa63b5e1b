// Stand-in for the Concurrency Kit's TaskFactory extensions (SpicyPixel.Threading.Tasks): StartNew(IEnumerator) runs the routine as a coroutine of the factory's behaviour.
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using SpicyPixel.Threading.Unity;

namespace SpicyPixel.Threading.Tasks
{
	public static class TaskFactoryExtensions
	{
		public static Coroutine StartNew(this TaskFactory taskFactory, IEnumerator routine)
		{
			return ((UnityTaskFactory)taskFactory).behaviour.StartCoroutine(routine);
		}
	}
}
