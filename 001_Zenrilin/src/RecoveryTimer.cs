using UnityEngine;
using System;

/// <summary>
/// A ScriptableObject, so create it with CreateInstance. Only the exit time is persisted; hearts
/// live in memory.
/// </summary>
public class RecoveryTimer : ScriptableObject
{
	public float delay { get; private set;}
	public int hearts { get; private set; }
	private float thisFrameTime; //The time on the current frame
	private float lastFrameTime; //The time on the last frame
	private float duration; //The duration of the timer
	private bool forceUpdate;
	private float lastSavedTime; //The time when we last saved
	
	private float timeBeforeRecovery = 300f; //after 5 minutes, +1 heart
	
	public void Initialize( ) //Call this function during scene initialization
	{
		if(PlayerPrefs.HasKey( "Recovery" ))
		{
			// SaveTime writes this with DateTime.ToString, and Parse reads it back using the
			// current culture's format.
			DateTime timeOfExit = DateTime.Parse( PlayerPrefs.GetString( "Recovery" ) );
			lastFrameTime = Time.realtimeSinceStartup - (float)( DateTime.Now - timeOfExit ).TotalSeconds;
			duration = timeBeforeRecovery;
		}
		else
		{
			duration = timeBeforeRecovery;
		}
		
	}
	
	public void DoUpdate() //Call this every frame
	{
		thisFrameTime = Time.realtimeSinceStartup;
		// lastFrameTime holds the time of the last recovery, not of the previous frame, and it
		// starts at 0.
		delay = (thisFrameTime - lastFrameTime) - duration;
		if(delay > 0)
		{
			//Calculate how many hearts to give
			int heartsToGive = 0;
			
			if((thisFrameTime - lastFrameTime) < timeBeforeRecovery)
			{
				heartsToGive = 1;
			}
			else
			{
				// RoundToInt rounds halves to even: a 750 s gap gives 2.5, which becomes 2, and
				// 900 s gives 3.
				heartsToGive = Mathf.RoundToInt( (thisFrameTime - lastFrameTime) / timeBeforeRecovery );
			}
			
			//give the hearts
			hearts += heartsToGive;
			
			Debug.Log("time now: " + thisFrameTime);
			Debug.Log("previous time: " + lastFrameTime);
			Debug.Log("Heart(s) recovered: +" + heartsToGive);
			
			Debug.Log("current: ");
			// With a 750 s gap and no forced update, 750 % 300 = 150 carries over, so the next
			// heart comes after 300 − 150 = 150 s.
			if( (thisFrameTime - lastFrameTime) > timeBeforeRecovery && !forceUpdate)
			{
				//THIS PART IS USED IF YOU WANT THE TIMER TO START FROM WHERE THE
				//LEFT OFF. VANILLA TIMER DOES NOT DO THIS.
				duration = timeBeforeRecovery - (( thisFrameTime - lastFrameTime ) % timeBeforeRecovery);
			}
			else
			{
				duration = timeBeforeRecovery;
			}
			lastFrameTime = Time.realtimeSinceStartup;
			forceUpdate = false;
		}
	}
	
	public void ForceUpdate(float time)
	{
		// The next heart becomes due time seconds after the last DoUpdate.
		duration = (thisFrameTime - lastFrameTime) + time;
		forceUpdate = true;
	}
	
	public void SaveTime()
	{
		// Initialize reads this key on the next launch.
		PlayerPrefs.SetString( "Recovery", DateTime.Now.ToString() );
		Debug.Log("Saved current time as " + PlayerPrefs.GetString("Recovery"));
	}
}
