/*
 * Loads and shows pooled 3D characters for several gachas and cycles through the current gacha's
 * characters on a timer with a flip animation. PreLoad converts each gacha's data into entity
 * lists, spawns one pooled character per entry and parks it out of view, and Init derives the
 * on-screen spot. event_type selects the gacha and _index the character. UpdateChangeCheck, called
 * each frame by its owner, starts a flip every INTERVAL seconds. The flip runs through iTween
 * callbacks: turn to 90 degrees, advance the index, turn the next one back to 0, then clear
 * rotate_status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;


public class GachaCharaManager : MonoBehaviour {

	#region 定数
	const float INTERVAL = 4.0f;
	#endregion

	#region キャラ用
	[SerializeField]
	protected SpawnPool poolCharas;
	/// <summary>
	/// Indexed as [gacha][character], parallel to _gacha_entity_list_all.
	/// </summary>
	List <Party3DCharaEntity[]> charas_list;
	#endregion

	#region プロパティ
	EntityData[] _gacha_entity_list;
	List<EntityData[]> _gacha_entity_list_all;
	Vector3 _position;
	Camera BottomCamera;
	[SerializeField]
	Camera CharaCamera;

	int _index;
	#endregion

	#region インスタンス変数宣言

	/// <summary>
	/// True while a flip is running; ChangeChara does nothing while it is set.
	/// </summary>
	bool rotate_status;

	public bool loading_complete_flg;

	float timer = INTERVAL;
	public bool _dialog_show_status;
	#endregion


	[HideInInspector]
	public int event_type;
	public Vector3 chara_position{
		get {
			return _position;
		}
		set {
	  		_position = value;
		}
	}

	public int index{
		get {
			return _index;
		}

		set {
			_index = value;
		}
	}

	public bool dialog_show_status{
		get{
			return _dialog_show_status;
		}

		set {
			_dialog_show_status = value;
		}
	}

	void Awake()
	{
		BottomCamera = GameObject.FindWithTag ("BottomUICamera").camera;
	}

	// Use this for initialization
	void Start () 
	{
	}


	public System.Collections.IEnumerator PreLoad(System.Action action, Zenrilin.Core.ViewModel.Master.GachaMasterViewModel[] gacha_chara_data, int type)
	{
        loading_complete_flg = false;
        // Returns all previously spawned characters to the pool before spawning again.
        PoolManager.Pools[poolCharas.poolName].DespawnAll();

        charas_list = new List<Party3DCharaEntity[]>();

		_gacha_entity_list_all = new List<EntityData[]>();
		for (int i = 0; i < gacha_chara_data.Length; i++)
		{
			_gacha_entity_list_all.Add(new GachaDataConvert().ConvertToEntityDataFromGacha(
																	Singleton<SystemManager>.Instance.masterData.CharacterMaster,
	                                                                Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster,
	                                                                Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster,
																	gacha_chara_data[i]));

		}

		for (int i = 0; i < _gacha_entity_list_all.Count; i++)
		{
			charas_list.Add(new Party3DCharaEntity[_gacha_entity_list_all[i].Length]);
	        for (int j = 0; j < _gacha_entity_list_all[i].Length; j ++) {
	            charas_list[i][j] = PoolManager.Pools[poolCharas.poolName].Spawn(poolCharas._perPrefabPoolOptions[0].prefab.name).GetComponent < Party3DCharaEntity >();
				// Entries with sprite_id 0 are spawned but never initialized or positioned; the
				// other methods skip them by the same test.
				if(_gacha_entity_list_all[i][j].sprite_id != 0)
				{
		            // (1000,1000,1000) is the parking spot that keeps a character out of view
		            // until it is moved to base_pos.
		            charas_list[i][j].transform.position = new Vector3(1000, 1000, 1000);
					
						charas_list[i][j].Reset();
					charas_list[i][j].Init(
					                       19,
					                       _gacha_entity_list_all[i][j],
					                       EntityType.PLAYER,
					                       "Player" + i);

		            // Waits a frame at a time until the body has initialized, so characters load
		            // one after another.
		            while (!charas_list[i][j].bodyController.initialized)
		            {
		                yield return null;
		            }
				}
	        }
		}
        event_type = type;
        // action runs only after every character has finished loading.
        action();
	}

    public void End()
    {
        PoolManager.Pools[poolCharas.poolName].DespawnAll();
    }

    public System.Collections.IEnumerator ImageChara3DComplete()
    {

        charas_list[event_type][_index].transform.gameObject.SetActive(true);
        // base_pos is set only by Init, so Init must run before any character is shown.
        charas_list[event_type][_index].transform.position = base_pos;
		iTween.RotateTo( charas_list[event_type][_index].transform.gameObject, iTween.Hash(
							"y", 0,
							 "time", 0));

		yield return null;
	}

	public void UpdateChangeCheck()
	{
		if (dialog_show_status)
			return;

		timer -= Time.deltaTime;
		// If the timer expires during a flip, it is not reset and stays at or below zero, so
		// ChangeChara is retried each frame and starts the next flip as soon as rotate_status
		// clears; only then does the timer go back to INTERVAL.
		if (timer <= 0) 
		{
			if(!rotate_status)
			{
				timer = INTERVAL;
			}
			ChangeChara();
		}

	}

	Vector3 base_pos;

	public void Init()
	{
		// Projects chara_position through BottomCamera to screen space and back through
		// CharaCamera, giving the point in the character camera's world that appears at the same
		// screen spot.
		var new_pos = BottomCamera.WorldToScreenPoint(_position);
		base_pos = CharaCamera.ScreenToWorldPoint(new_pos);
		_index = 0;
		rotate_status = false;
		dialog_show_status = false;
	}

	public void Chara3DAllReset()
	{
		for(int i=0;i<_gacha_entity_list_all.Count;i++)
		{
			for (int j = 0; j < _gacha_entity_list_all[i].Length; j++)
			{
				if(_gacha_entity_list_all[i][j].sprite_id != 0)
				{
					charas_list[i][j].transform.position = new Vector3(1000, 1000, 1000);
					iTween.RotateTo( charas_list[i][j].transform.gameObject, iTween.Hash(
									"y", 0,
									"time", 0));
				}
		   }
		}
		rotate_status = false;
	}

	public void Chara3DResume()
	{
		for(int i=0;i<_gacha_entity_list_all.Count;i++)
		{
			for (int j = 0; j < _gacha_entity_list_all[i].Length; j++)
			{
				if(_gacha_entity_list_all[i][j].sprite_id != 0 && _gacha_entity_list_all[event_type][_index].sprite_id != 0)
				{
					charas_list[event_type][_index].transform.position = base_pos;
				}
			}
		}
	}
	
	public void ChangeEvent(int type)
	{
		_index = 0;
		event_type = type;
		timer = INTERVAL;
		rotate_status = false;
		Chara3DAllReset();
		// For an entry with sprite_id 0, every character stays parked after the switch.
		if(_gacha_entity_list_all[event_type][_index].sprite_id != 0)
			StartCoroutine(ImageChara3DComplete());
	}

	void ChangeChara()
	{
		if (!rotate_status) 
		{
			Chara3DAllReset();
			charas_list[event_type][_index].transform.position = base_pos;
			rotate_status = true;
			iTween.RotateTo(charas_list[event_type][_index].transform.gameObject,
			                iTween.Hash(
				"y", 90f,
				"time", 0.1f,
				"oncomplete", "OnRotateStartComplete",
				"oncompletetarget", this.gameObject
				));
		}
	}

	public void OnRotateStartComplete()
	{
		// Wraps to the first character: with three entries, index 2 advances to 3 and becomes 0.
		_index++;
		if (_index >= _gacha_entity_list_all[event_type].Length)
			_index = 0;

		if(_gacha_entity_list_all[event_type][_index].sprite_id != 0)
		{
			Chara3DAllReset();
			StartCoroutine(ImageChangeCompleteRotate());
		}
		else
		{
			// The next entry has no character, so the flip ends with nothing shown and the timer
			// starts the next one.
			Chara3DAllReset();
			rotate_status = false;
		}
	}

	public System.Collections.IEnumerator ImageChangeCompleteRotate()
	{
		// While a dialog is open, the character stays parked, but the rotation still runs and the
		// index still advances.
		if(!_dialog_show_status)
		{
			charas_list[event_type][_index].transform.position = base_pos;
		}
		rotate_status = true;
		iTween.RotateTo(charas_list[event_type][_index].transform.gameObject,
		                iTween.Hash(
			"y", 0f,
			"time", 0.1f,
			"oncomplete", "OnRotateEndComplete",
			"oncompletetarget", this.gameObject
			));
		yield return null;
	}

	public void OnRotateEndComplete()
	{
		rotate_status = false;
	}
	
	public System.Collections.IEnumerator CharaWin()
	{
		// When run as a coroutine, yielding a plain object resumes on a later frame before the
		// animation call.
		yield return (charas_list[event_type][_index].entityAnimController);

		charas_list[event_type][_index].Win();
	}

	public System.Collections.IEnumerator CharaAttack()
	{
		yield return (charas_list[event_type][_index].entityAnimController);

		charas_list[event_type][_index].Attack();
	}

	public class GachaCharacter
	{
		public int CharacterId;
		
		public int FeaturedType;
		
		public string ImageUrl;
		
		public int MotionType;
	}
}
