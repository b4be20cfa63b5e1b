/*
 * Draws an OnGUI debug toolbar while debug is true. One button toggles a panel of actions on the
 * deck, enemy turns, win or lose, combos, time scale and waves, and another hands control to
 * DebugCharaMenu. Pressing P pauses the editor through Debug.Break.
 */
using UnityEngine;
using System.Collections;

public class DebugMenu : MonoBehaviour
{
	private bool debugMenuOn = false;
	public int XpositionMenu = 0;
	private bool debug = false;
	private bool debug_max_com_dmg = false;

	private DebugCharaMenu debugCharaMenu;

	private string combo = "0";
	private string dmg = "0";

	// Use this for initialization
	void Awake ()
	{
		debug = false;
	}

	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.P)) {
			Debug.Break ();
		}
	}

	void OnGUI ()
	{
		if (debug) {
			// Every button is offset by yPos, so the toggle sits at y = 200.
			int yPos = 100;
			if (!debugMenuOn) {
				//メニュー開く
				if (GUI.Button (new Rect (XpositionMenu, 100 + yPos, 100, 50), "debug Open")) {
					debugMenuOn = true;
				}
			} else {
				//メニュー閉じる
				if (GUI.Button (new Rect (XpositionMenu, 100 + yPos, 100, 50), "debug Close")) {
					debugMenuOn = false;
				}
			}
			if (debugMenuOn) {				
				// Closes this panel and sets the character menu's flag so its own OnGUI draws from
				// then on.
				if (GUI.Button (new Rect (XpositionMenu, 200 + yPos, 100, 50), "Chara debug")) {
					debugMenuOn = false;
					debugCharaMenu.debug = true;
				}
				if (GUI.Button (new Rect (XpositionMenu + 100, 100 + yPos, 150, 50), "Add deck skillT")) {
					DeckGroupManager.Instance.DecrementGroupTurn ();
				}
				if (GUI.Button (new Rect (XpositionMenu + 100, 150 + yPos, 150, 50), "Player Damage")) {
					DeckGroupManager.Instance.Damage (500);
				}
				if (GUI.Button (new Rect (XpositionMenu + 250, 150 + yPos, 100, 50), "Win")) {
					Singleton<GameplayController>.Instance.Win ();
				}
				if (GUI.Button (new Rect (XpositionMenu + 350, 150 + yPos, 100, 50), "Lose")) {
					Singleton<GameplayController>.Instance.Loose ();
				}
				if (GUI.Button (new Rect (XpositionMenu + 100, 200 + yPos, 100, 50), "AddCombo")) {
					Singleton<PlayerTurnController>.Instance.comboController.DebugAddCombo ();
				}
				if (GUI.Button (new Rect (XpositionMenu + 100, 250 + yPos, 100, 50), "- enemies turn")) {
					EnemiesGroupManager.Instance.DecrementGroupTurn ();
				}
				
				if (GUI.Button (new Rect (XpositionMenu + 200, 250 + yPos, 100, 50), "+ enemies turn")) {
					EnemiesGroupManager.Instance.AddTurnToGroup (1);
				}
				
				if (GUI.Button (new Rect (XpositionMenu + 100, 300 + yPos, 150, 50), Time.timeScale + "TScale--")) {
					Time.timeScale -= 0.1f;
				}
				
				// Kills every enemy, casting each entity to EnemyEntity, then starts WaveNext by
				// name, so the string must match the method name.
				if (GUI.Button (new Rect (XpositionMenu + 250, 300 + yPos, 200, 200), "Wave Skip")) {
					foreach (EntityBase ent in EnemiesGroupManager.Instance.entities) {
						(ent as EnemyEntity).Die ();
					}
					
					StartCoroutine ("WaveNext");
					
									
				}

				// The flag is never cleared in this class, so ResultController runs on every later
				// OnGUI pass.
				if (GUI.Button (new Rect (XpositionMenu + 100, 350 + yPos, 150, 50), "Total Com&Dmg ")) {
					debugMenuOn = false;
					debug_max_com_dmg = true;
				}
			}
			if (debug_max_com_dmg) {
				ResultController ();
			}				
		}		
	}

	private void ResultController ()
	{		
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so lowering Time.timeScale with TScale-- stretches the
	/// 2-second wait before NextWave.
	/// </summary>
	IEnumerator WaveNext ()
	{
		yield return new WaitForSeconds (2f);    
		Singleton<WaveController>.Instance.NextWave ();
	}
}
