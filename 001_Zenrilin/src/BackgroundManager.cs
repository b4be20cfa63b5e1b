/*
 * Drives the three battle background layers as a group. Init loads each layer's sprite for the
 * current wave from cached asset bundles before any layer is split into tiles. The other methods
 * send scrolls and color changes to every controller, shake this object's transform, and run the
 * boss blink, which ends in FadeToWhite.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BackgroundManager : Singleton<BackgroundManager> {
	public float scrollTime;
	public bool debugScroll;

	public BackGroundController[] _bgControllerList;

	public Color colorDuringEffect;
	public Color colorDuringEnemiesAtk;

	public Color bossColorBackground = new Color(0f,0f,0f);
	public Color[] bsossBlinkColor;
	public int blinkLoopCount = 15;
	public float blinkLoopSpeed = 0.5f;
	Color colorBlink;


	/// <summary>
	/// Loads the three layers for the current wave's StageBgId1, 2 and 3 in order, then splits each
	/// into tiles; the sprite must be set before Init copies it.
	/// </summary>
	public IEnumerator Init()
	{
		var currentWave = Singleton<WaveController>.Instance.GetCurrentWave();

		// Each load finishes before the next starts, and all three finish before any controller's
		// Init copies its sprite.
		yield return StartCoroutine(LoadBackGround(_bgControllerList[0],"Bg_BattleBg1_" + Singleton<BattleSystemManager>.Instance.waveInfo[currentWave].StageBgId1));
		yield return StartCoroutine(LoadBackGround(_bgControllerList[1],"Bg_BattleBg2_" + Singleton<BattleSystemManager>.Instance.waveInfo[currentWave].StageBgId2));
		yield return StartCoroutine(LoadBackGround(_bgControllerList[2],"Bg_BattleBg3_" + Singleton<BattleSystemManager>.Instance.waveInfo[currentWave].StageBgId3));

		foreach(BackGroundController bgcontroller in _bgControllerList)
		{
			bgcontroller.Init();
		}
	}

	public IEnumerator LoadBackGround(BackGroundController bgcontroller,string bgPath)
	{
		yield return StartCoroutine(AssetBundleResourceLoader.ResourceLoadAllFromCache<Sprite>(bgPath,
			(string succeeded, List<Sprite> sprites) => {
				// Only the first sprite in the bundle is used; on failure the error is only logged
				// and the layer keeps its current sprite.
				bgcontroller.ChangeSprite(sprites.ToArray()[0]);
			}
			,
			(string failed, string reason) => {
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + bgPath);
			}
		));
		
	}


	public void ScrollBackGround ()
	{
		foreach (BackGroundController bgController in _bgControllerList)
		{
			bgController.Scroll ();
		}
	}

	public void ChangeColor (Color color)
	{
		foreach (BackGroundController bgController in _bgControllerList)
		{
			bgController.ChangeColor (color);
		}
	}

	#region ShakeBackGround

	public void ShakeBackGround (ShakeType shakeType)
	{
		// skill and finishBlow share one shake; regular is shorter and weaker with more vibrato.
		if(shakeType == ShakeType.regular)
		{
			transform.DOShakePosition (0.2f, 0.2f, 20, 90).OnComplete(CompleteShake);
		}
		else if (shakeType == ShakeType.skill)
		{
			transform.DOShakePosition (0.4f, 0.3f, 10, 90, false).OnComplete(CompleteShake);
		}
		else if (shakeType == ShakeType.finishBlow)
		{
			transform.DOShakePosition (0.4f, 0.3f, 10, 90, false).OnComplete(CompleteShake);			
		}
	}
	
	#endregion


	void CompleteShake()
	{
		// Every shake ends by snapping back to the local origin, which serves as this object's
		// rest position.
		transform.localPosition = Vector3.zero;
	}

	public void StartBossBgBlink()
	{
		colorBlink = bsossBlinkColor[0];
		// colorBlink runs from the first blink color to the second over blinkLoopSpeed seconds and
		// bounces back and forth blinkLoopCount times, repainting all layers at each step; with
		// the defaults that is 15 × 0.5 = 7.5 seconds. With an odd count the last pass ends on the
		// second color. bsossBlinkColor needs at least two entries.
		DOTween.To(()=> colorBlink, x=> {
			colorBlink = x;
			ChangeColor(colorBlink);
		} , bsossBlinkColor[1], blinkLoopSpeed).SetLoops(blinkLoopCount,LoopType.Yoyo).OnComplete(FadeToWhite);
	}

	public void FadeToWhite ()
	{
		// colorBlink tweens toward white for half a second, but every step paints
		// bossColorBackground on the layers.
		DOTween.To(()=> colorBlink, x=> {
			colorBlink = x;
			ChangeColor(bossColorBackground);
		} , Color.white, 0.5f);
	}
	public Color GetColorRegularBackground()
	{
		// Wave type 0 gets a white background; any other type gets bossColorBackground.
		if(Singleton<BattleSystemManager>.Instance.waveInfo[Singleton<WaveController>.Instance.GetCurrentWave()].WaveType == 0)
		{
			return Color.white;
		}
		return bossColorBackground;
	}
}
