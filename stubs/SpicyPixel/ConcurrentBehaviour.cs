// Stand-in for the Concurrency Kit's ConcurrentBehaviour (SpicyPixel.Threading): a MonoBehaviour whose taskFactory runs routines as its coroutines.
using System.Threading.Tasks;
using UnityEngine;
using SpicyPixel.Threading.Unity;

namespace SpicyPixel.Threading
{
	public class ConcurrentBehaviour : MonoBehaviour
	{
		public TaskFactory taskFactory { get; private set; }

		public ConcurrentBehaviour()
		{
			taskFactory = new UnityTaskFactory(this);
		}
	}
}

namespace SpicyPixel.Threading.Unity
{
	/// <summary>The task factory of one behaviour, which StartNew(IEnumerator) runs the routine on.</summary>
	public class UnityTaskFactory : TaskFactory
	{
		public readonly MonoBehaviour behaviour;

		public UnityTaskFactory(MonoBehaviour behaviour)
		{
			this.behaviour = behaviour;
		}
	}
}
