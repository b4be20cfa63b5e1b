using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Takes the battle through the quest's waves. The current wave is an index into
/// BattleSystemManager.waveInfo, so its WaveId is GetCurrentWave() + 1. Each wave opens with the
/// party running while the background scrolls; when that motion stops, the wave's enemies are
/// set up and the turns begin. A WaveType other than 0 is a boss wave.
/// </summary>
public class WaveController : Singleton<WaveController>
{
	public delegate void WaveEvent();
	public event WaveEvent OnWaveMotionStop;

	private int _currentWave;

	public int GetCurrentWave()
	{
		return _currentWave;
	}

	/// <summary>
	/// Clearing a wave closes its damage total for the battle figures. Clearing the last wave wins
	/// the battle; any other wave leads to the next one through the gameplay state machine, whose
	/// Wave state starts the wave motion again.
	/// </summary>
	public void NextWave()
	{
		Singleton<BattleDataMining>.Instance.WaveDamege();
		if (_currentWave + 1 >= Singleton<BattleSystemManager>.Instance.waveInfo.Length)
		{
			Singleton<GameplayController>.Instance.Win();
			return;
		}
		_currentWave++;
		Singleton<GameplayController>.Instance.stateMachine.ChangeState(GameplayController.GameplayStates.Wave);
	}

	public void StartWaveMotion()
	{
		StartCoroutine(WaveMotion());
	}

	/// <summary>
	/// The battle music is the song of the active party's passive skill. It is started again only
	/// when another music has replaced it, as after a lost battle's music.
	/// </summary>
	public void WaveBGMChange()
	{
		int passiveSkillId = Singleton<SystemManager>.Instance.masterData.GetActivePartyMusicPassiveSkillId();
		// 0 means the party has no passive skill with a song.
		if (passiveSkillId == 0)
		{
			return;
		}
		var passiveSkill = Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster.First(x => x.PassiveSkillId == passiveSkillId);
		Singleton<SoundController>.Instance.Music.ChangeMusic(passiveSkill.PassiveSkillId, passiveSkill.SongId);
	}

	private IEnumerator WaveMotion()
	{
		QuestWaveViewModel[] waves = Singleton<BattleSystemManager>.Instance.waveInfo;
		Singleton<HeaderUI>.Instance.RefreshWave(_currentWave + 1, waves.Length);
		WaveBGMChange();

		// The party runs on while the background moves by one scroll.
		DeckGroupManager.Instance.GroupRun();
		Singleton<BackgroundManager>.Instance.ScrollBackGround();
		yield return new WaitForSeconds(Singleton<BackgroundManager>.Instance.scrollTime);
		DeckGroupManager.Instance.GroupIdle();

		if (OnWaveMotionStop != null)
		{
			OnWaveMotionStop();
		}

		// The last wave's enemies were taken out of the group as they died; ResetAll finds them
		// again and clears their bodies and skills before they are set up for this wave.
		EnemiesGroupManager.Instance.ResetAll();
		EnemiesGroupManager.Instance.Init(_currentWave);
		DeckGroupManager.Instance.SetDefaultTarget();

		int leaderCharacterId = DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.character_id;
		if (waves[_currentWave].WaveType != 0)
		{
			Singleton<BackgroundManager>.Instance.StartBossBgBlink();
			Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_BossEntry, leaderCharacterId);
		}
		else
		{
			Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
			// The first wave has no wave change to announce.
			if (_currentWave > 0)
			{
				Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_WaveChange, leaderCharacterId);
			}
		}

		Singleton<GameplayController>.Instance.EndWave();
	}
}
