// Stand-in for CRI ADX2's CriAtomSource and CriAtomExPlayback: silent sound; a playback reports Playing until it is stopped.
using System.Collections.Generic;
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	readonly List<CriAtomExPlayback> playbacks = new List<CriAtomExPlayback>();
	bool paused;

	public string cueSheet;
	public string cueName;
	public float volume = 1f;
	public bool loop;

	public CriAtomExPlayback Play(string cueName)
	{
		CriAtomExPlayback playback = CriAtomExPlayback.Start();
		playbacks.Add(playback);
		return playback;
	}

	/// <summary>Stops every playback this source started.</summary>
	public void Stop()
	{
		foreach (CriAtomExPlayback playback in playbacks)
			playback.Stop();
		playbacks.Clear();
	}

	public void Pause(bool sw)
	{
		paused = sw;
	}

	public bool IsPaused()
	{
		return paused;
	}
}

public struct CriAtomExPlayback
{
	public enum Status { Prep, Playing, Removed }

	static readonly HashSet<uint> playing = new HashSet<uint>();
	static uint lastId;

	public uint id;

	internal static CriAtomExPlayback Start()
	{
		CriAtomExPlayback playback = new CriAtomExPlayback();
		playback.id = ++lastId;
		playing.Add(playback.id);
		return playback;
	}

	/// <summary>Playing until stopped; a playback never started (id 0) is Removed.</summary>
	public Status GetStatus()
	{
		return playing.Contains(id) ? Status.Playing : Status.Removed;
	}

	public void Stop()
	{
		playing.Remove(id);
	}
}
