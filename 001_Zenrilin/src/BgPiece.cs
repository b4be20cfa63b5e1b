/*
 * Each tile listens for the wave's motion stop; a tile whose world x is left of -40 then jumps to
 * just past the rightmost tile, keeping the row continuous.
 */
using UnityEngine;

public class BgPiece : MonoBehaviour {

	public BackGroundController parentBgcontroller;
	// Use this for initialization
	void Awake ()
	{
		Singleton<WaveController>.Instance.OnWaveMotionStop += HandleOnWaveMotionStop;
	}

	void HandleOnWaveMotionStop ()
	{
		if (transform.position.x <-40)
			{
				MoveToRight();
			}
	}

	
	void OnBecameInvisible()
	{
	}
	
	void MoveToRight()
	{
		transform.position = new Vector3(parentBgcontroller.getExtremX(),transform.position.y,transform.position.z);
	}

}
