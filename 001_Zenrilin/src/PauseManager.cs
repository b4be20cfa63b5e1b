/*
 * Singleton that holds a pause flag and a list of IPauseable subscribers. PauseGame and ResumeGame
 * set isPaused, and Notify then passes the new value to each subscriber in subscription order. The
 * list is created on the first Subscribe; Subscribe does not check for duplicates, and Unsubscribe
 * removes one entry per call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pause manager.
/// </summary>
public class PauseManager : Singleton<PauseManager> {

		public bool isPaused { get; private set; }

		private List<IPauseable> objectsToPause;

		public void Subscribe(IPauseable obj){
				if (objectsToPause == null)
						objectsToPause = new List<IPauseable>();

				objectsToPause.Add(obj);
		}

		public void Unsubscribe(IPauseable obj){
				if (objectsToPause != null && objectsToPause.Contains(obj)){
						int index = objectsToPause.IndexOf(obj);

						objectsToPause.RemoveAt(index);
				}
		}

		public void PauseGame(){
				isPaused = true;
				Notify();

				Debug.Log("Game is paused.");
		}

		public void ResumeGame(){
				isPaused = false;
				Notify();

				Debug.Log("Game is resuming.");
		}

		void Notify(){
				if (objectsToPause != null && objectsToPause.Count > 0){
						for (int i = 0; i < objectsToPause.Count; i++){
								objectsToPause[i].OnGameIsPaused(isPaused);
						}
				}
		}
}
