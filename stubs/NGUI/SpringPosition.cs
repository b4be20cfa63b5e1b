// Stand-in for NGUI's SpringPosition: when enabled it puts the object at its target on the next Update and sends callWhenFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public string callWhenFinished;

	void Update()
	{
		transform.localPosition = target;
		enabled = false;
		if (!string.IsNullOrEmpty(callWhenFinished))
			SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}
}
