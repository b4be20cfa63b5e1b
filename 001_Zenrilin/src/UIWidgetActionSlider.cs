using UnityEngine;
using System.Collections;

public class UIWidgetActionSlider : UIWidgetAction
{
	public float currentValue {
		get { return slider.value;}
	}

	/// <summary>
	/// Seconds between repeated sounds while pressed.
	/// </summary>
	[Range(0.5f, 2f)]
	public float soundFrequency = 1f;
	private bool soundIsPlaying = false;
	
	private UISlider slider;

	protected override void Start()
	{
		base.Start();

		// Access the slider parent to track its value
		slider = GetComponentInParent<UISlider>();
	}

	void OnDrag ( Vector2 delta )
	{
		NotifyParent();
	}

	void OnDrop ( GameObject drag )
	{
		NotifyParent();
	}

	void OnPress( bool isDown )
	{
		// if muted, kill the running sound coroutine and play nothing
		if ( muted )
		{
			// soundIsPlaying is only cleared here, so it can stay true after a normal release.
			if ( soundIsPlaying )
			{
				StopCoroutine("Playback");
				soundIsPlaying = false;
			}
			return;
		}

		if ( isDown ){
			StartCoroutine( "Playback" );
		}else{
			// kill the coroutine. uncool work-around for volume adjustment
			StopCoroutine("Playback");
		} 
	}

	/// <summary>
	/// Plays the clip immediately and then every soundFrequency seconds until stopped.
	/// </summary>
	System.Collections.IEnumerator Playback()
	{
		soundIsPlaying = true;	// crappy, but quick way to kill the coroutine
		while( true ){
			PlaySound();
			yield return new WaitForSeconds( soundFrequency );
		}
	}
}
