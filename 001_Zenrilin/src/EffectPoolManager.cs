/*
 * Preloads effect prefabs from Resources/Effects into a PathologicalGames SpawnPool on the same
 * GameObject and spawns them by name. Awake fetches the pool and creates an empty registry of
 * loaded names, and Start then registers a fixed list with per-effect preload counts. Spawn works
 * only for registered names, while AddAndSpawn registers on demand first. ChangeTexture loads a
 * texture asynchronously and, on success, spawns an effect showing it.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class EffectPoolManager : Singleton<EffectPoolManager>
{

	/// <summary>
	/// Registered names; it blocks duplicate PrefabPool creation and gates Spawn.
	/// </summary>
	private List<string> loadedEffect;

	private SpawnPool _spawnPool;

	public SpawnPool spawnPool {
		get {
			return _spawnPool;
		}
	}

	/// <summary>
	/// Each string is both the prefab path under Resources/Effects and the spawn name. effWin and
	/// effContinue are not in AutoInit's list, so they must be registered before Spawn finds them.
	/// </summary>
	public static string ComboBadEff = "timing_txt_Bad";
	public static string ComboGoodEff = "timing_txt_Good";
	public static string ComboJustEff = "timing_txt_Just";
	public static string ComboUIEff = "BE-cmb5";
	public static string effDieEnemy = "CE-drop0-start";
	public static string effDropChara = "CE-drop1";
	public static string effDropHeart = "CE-drop2";
	public static string effDropPoint = "CE-drop3";
	public static string effDropEnd = "CE-drop0-end";
	public static string effDropMiddle = "CE-drop0-middle";
	public static string effDropHeartMiddle = "CE-drop2-middle";
	public static string effDropHeartEnd = "CE-drop2-end";	
	public static string effDropEvent = "CE-drop4";
	public static string effCharge1 = "CE-charge1_1st";
	public static string effCharge2 = "CE-charge1_2nd";
	public static string effCharge3 = "CE-charge1_3rd";
	public static string effTurn = "CE-turn1";
	public static string effWin = "CE-win1";
	public static string effContinue = "CE-continue";
	public static string effSmokeEnd = "CE-cmb4";
	public static string effSmokeEndBoss = "BE-cmb4";
	public static string effaura1 = "BE-aura1";
	public static string effaura2 = "BE-aura2";

		
	public void Awake ()
	{
		loadedEffect = new List<string> ();
		_spawnPool = GetComponent<SpawnPool> ();		
	}

	void Start ()
	{					
		AutoInit ();
	}

	/// <summary>
	/// The number is the preload count. The two "BE-aura" names are registered with noUnSqawnTimer
	/// true, so no UnSpawnEffectTimer is enabled or added for them.
	/// </summary>
	public void AutoInit ()
	{
		List<EffectInfos> infos = new List<EffectInfos> ();
		
		infos.Add (new EffectInfos (ComboBadEff, 3));
		infos.Add (new EffectInfos (ComboGoodEff, 3));
		infos.Add (new EffectInfos (ComboJustEff, 3));
		infos.Add (new EffectInfos (ComboUIEff, 2));				
		infos.Add (new EffectInfos (effDieEnemy, 5));
		infos.Add (new EffectInfos (effDropChara, 1));
		infos.Add (new EffectInfos (effDropHeart, 2));
		infos.Add (new EffectInfos (effDropPoint, 2));						
		infos.Add (new EffectInfos (effDropEnd, 2));	
		infos.Add (new EffectInfos (effDropMiddle, 2));	
		infos.Add (new EffectInfos (effDropHeartMiddle, 2));	
		infos.Add (new EffectInfos (effDropHeartEnd, 2));	
		infos.Add (new EffectInfos (effDropEvent, 2));	
		infos.Add (new EffectInfos (effCharge1, 1));
		infos.Add (new EffectInfos (effCharge2, 1));
		infos.Add (new EffectInfos (effCharge3, 1));
		infos.Add (new EffectInfos (effTurn, 5));	
		infos.Add (new EffectInfos (effSmokeEnd, 1));				
		infos.Add (new EffectInfos (effSmokeEndBoss, 1));				
		infos.Add (new EffectInfos (effaura1, 1));				
		infos.Add (new EffectInfos (effaura2, 1));				

		foreach (EffectInfos info in infos) {
			AddEffectToPoolManager (info.name, info.numberAdd, info.name.Contains ("BE-aura"));
		}
	}

	/// <summary>
	/// The effect appears only after the load succeeds; on failure nothing spawns and an error is
	/// logged. effectName must already be registered, since Spawn returns null otherwise.
	/// </summary>
	public void ChangeTexture (string effectName, string changeImageName, Vector3 pos)
	{
		StartCoroutine (AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(changeImageName,
			(succeeded, tex) => {
			// resource load success.
			Transform effect = this.Spawn (effectName, pos);
			SpriteRenderer renderer = effect.gameObject.GetComponentInGivenChild<SpriteRenderer> ("sprite");
			if (renderer != null) {
				Texture2D tmp = tex as Texture2D;
				// The sprite covers the whole texture, with its pivot at the centre.
				renderer.sprite = Sprite.Create (tmp, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			}
		},
			(failed, reason) => {
			// resource load failed.
				Debug.LogError (failed + ":" + reason + " AsssetBundleError Full " + changeImageName);
		}
		)
		);		
	}

	/// <summary>
	/// Returns early for registered or empty names. A name is recorded only after its prefab loads,
	/// so a missing prefab is retried and logged again on every call.
	/// </summary>
	public void AddEffectToPoolManager (string effectname, int preloadAmount = 5, bool noUnSqawnTimer = false)
	{
		if (loadedEffect.Contains (effectname) || effectname == null || effectname == string.Empty)
			return;
		GameObject effectPrefab = Resources.Load ("Effects/" + effectname) as GameObject;
		if (effectPrefab == null) {
			Debug.LogError ("cant find effect:" + effectname);
			return;
		}
		loadedEffect.Add (effectname);
		Transform effect = (Instantiate (effectPrefab) as GameObject).transform;		
		// The template stays inactive under this manager, which is why Spawn activates each copy.
		effect.gameObject.SetActive (false);		
		// With noUnSqawnTimer true, any timer on the prefab keeps whatever enabled state it had.
		if (!noUnSqawnTimer) {
		UnSpawnEffectTimer newUnspawnTimer = effect.GetComponent<UnSpawnEffectTimer>();
			if (newUnspawnTimer != null)
				newUnspawnTimer.enabled = true;
			else
				effect.gameObject.AddComponent<UnSpawnEffectTimer>();			
		}
		// Instantiate appends "(Clone)", and renaming restores the plain name so lookups by
		// effectname match.
		effect.name = effectname;
		effect.parent = this.transform;
		
		PrefabPool pPool = new PrefabPool (effect);
		pPool.preloadAmount = preloadAmount;
		// With cullDespawned and limitInstances off, the cull and limit values are not applied.
		pPool.cullDespawned = false;
		pPool.cullAbove = 20;
		pPool.cullDelay = 2;
		pPool.cullMaxPerPass = 5;
		pPool.limitInstances = false;
		pPool.limitAmount = 10;
		_spawnPool.CreatePrefabPool (pPool);		
	}

	public Transform Spawn (string name, Vector3 pos)
	{
		// Unregistered names log a warning and return null.
		if (loadedEffect.Contains (name)) {
			Transform trans = _spawnPool.Spawn (name, pos, Quaternion.identity);
			trans.gameObject.SetActive (true);
			return trans;
		} else {
			Debug.LogWarning ("no effect in spawnpool of name :" + name);
		}
		return null;
	}

	public Transform AddAndSpawn (string name, Vector3 pos, Quaternion qt)
	{
		// Registers new names with preload 5 and the timer, then spawns with the given rotation.
		// It returns null if the prefab failed to load.
		AddEffectToPoolManager (name, 5);
		if (loadedEffect.Contains (name)) {
			return _spawnPool.Spawn (name, pos, qt);
		} 
		return null;
	}
}

/// <summary>
/// Pairs an effect name with its preload count; the one-argument constructor keeps 5.
/// </summary>
public class EffectInfos
{
	public string name;
	public int numberAdd = 5;

	public EffectInfos (string _name, int _numberAdd)
	{
		name = _name;
		numberAdd = _numberAdd;
	}

	public EffectInfos (string _name)
	{
		name = _name;
	}
}
