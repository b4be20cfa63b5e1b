/*
 * Forwards a request to shake the background using the skill shake type.
 */
using UnityEngine;

public class BrackGroundShaker : MonoBehaviour
{
	public void ShakeBackground ()
	{
		Singleton<BackgroundManager>.Instance.ShakeBackGround (ShakeType.skill);		
	}
}
