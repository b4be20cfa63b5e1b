/*
 * Shows one obtained character in two stages: a reveal stage in window1 that plays rarity stars,
 * rarity text and a cheer sound, and a detail stage in window2 that fills a status panel. Init
 * stores the character and the finish callback, closes the global menu, hides the next button and
 * starts an asset-bundle load of the full-body texture. The next button comes back when that load
 * succeeds or fails. NextAction advances from window1 to window2, and from window2 it runs the
 * stored callback.
 */
using System;
using UnityEngine;
using System.Linq;
using JsonFx.Json;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;
using SoundConst;

public class CharaGetController : MonoBehaviour {

	[SerializeField]
	private GameObject window1;
	[SerializeField]
	private GameObject window2;
	[SerializeField]
	private UITexture charaTexture;
	[SerializeField]
	private UITexture shadowTexture;
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private CharacterStatusDetailInfo characterInfo;
	[SerializeField]
	private GameObject[] rarityStars;
	[SerializeField]
	private GameObject[] rarityTexts;
	[SerializeField]
	private UISprite element_icon;
	[SerializeField]
	private GameObject nextButton;

	/// <summary>
	/// Set by Init and read by Window1Init, Window2Init and NextAction, so Init must run before any
	/// of them.
	/// </summary>
	UserEquipCharacterViewModel equipCharacter;
	Action endAction;

	void Update () {
	}

	public void Init(UserEquipCharacterViewModel equipCharacter, bool isAnimation = false, System.Action endAction = null)
	{
		this.endAction = endAction;
		this.equipCharacter = equipCharacter;
		Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndAll();
		// The button stays hidden until one of the load callbacks below shows it again, so the
		// player cannot advance while the texture is still loading.
		SetNextButton(false);
		// Cleared so the previous character's texture is not visible while the new one loads.
		charaTexture.mainTexture = null;
		CharacterMasterViewModel master = MasterDataSelecter.GetCharacterMaster(equipCharacter);
		StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Character_Full_" + master.TextureId, (_, tex) => {
			SetNextButton(true);
			charaTexture.mainTexture = tex;
			// shadowTexture is optional; when it is assigned it mirrors the loaded texture and is
			// resized to the texture's pixel size.
			if (shadowTexture != null) {
				shadowTexture.mainTexture = charaTexture.mainTexture;
				shadowTexture.MakePixelPerfect();
			}
		}, (_, reason) => {
			SetNextButton(true);
			Debug.LogError(_ + ":" + reason + " AsssetBundleError Full " + master.TextureId);
		}));
		// The window is chosen right away, so it can open before the texture has finished loading.
		if(isAnimation)
		{
			Window1Init();
		}
		else
		{
			Window2Init();
		}
	}

	public void SetNextButton(bool isActive)
	{
		if(nextButton != null)
		{
			nextButton.SetActive(isActive);
		}
	}

	public void Window1Init()
	{
		window1.SetActive(true);
		window2.SetActive(false);
		CharacterMasterViewModel character_master = 
			Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId);

		nameLabel.text = character_master.NickName;

		if(element_icon != null)
		{
			element_icon.spriteName = "Icon_" + character_master.Element;
		}

		// The true argument also finds inactive children, so every star animation is hidden before
		// only the matching rarity is replayed.
		foreach(GameObject stars in rarityStars)
		{
			foreach (var g in stars.GetComponentsInChildren<Animation>(true))
			{
				g.gameObject.SetActive(false);
			}
		}

		foreach(GameObject obj in rarityTexts)
		{
			obj.SetActive(false);
		}
		// rarityStars is indexed by rarity minus one, e.g. rarity 4 uses rarityStars[3].
		PlayAnimation(rarityStars[character_master.Rarity - 1]);

		// Rarities 1 and 2 match no case, so they get stars only, with no text and no cheer sound.
		// Rarities 5 and 6 share the third text object.
		switch(character_master.Rarity)
		{
		case 3:
			Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundEffectDetail_Gacha.CheerSmall);			
			PlayAnimation(rarityTexts[0]);
			// PlayAnimation activates the whole text object, so named children are switched off
			// afterward. For rarity 3, the sprite and one named particle are hidden.
			rarityTexts[0].GetComponentInGivenChild<UISprite>("Raity_Sprite").gameObject.SetActive(false);
			rarityTexts[0].GetComponentInGivenChild<ParticleSystem>("Particle_RaityText").gameObject.SetActive(false);
			break;
		case 4:
			Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundEffectDetail_Gacha.CheerMedium);
			PlayAnimation(rarityTexts[1]);
			rarityTexts[1].GetComponentInGivenChild<UISprite>("Raity_Sprite").gameObject.SetActive(false);
			// For rarity 4, every active particle system under the text object is hidden, not only
			// a named one.
			foreach(ParticleSystem particle in rarityTexts[1].GetComponentsInChildren<ParticleSystem>())
			{
				particle.gameObject.SetActive(false);
			}
			break;
		case 5:
		case 6:
			Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundEffectDetail_Gacha.CheerLarge);
			PlayAnimation(rarityTexts[2]);
			rarityTexts[2].GetComponentInGivenChild<UISprite>("Raity_Sprite").gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Activates obj and restarts each active child Animation and ParticleSystem. Stop and Clear
	/// run first so a replay starts fresh instead of continuing from an earlier state.
	/// </summary>
	void PlayAnimation(GameObject obj)
	{
		obj.SetActive(true);
		Animation[] anims = obj.GetComponentsInChildren<Animation>();		
		foreach(Animation anim in anims)
		{
			anim.Stop();
			anim.Play();
		}
		ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			particle.Clear();
			particle.Play();
		}
	}

	public void Window2Init()
	{
		window1.SetActive(false);
		window2.SetActive(true);
		characterInfo.Init(equipCharacter);
	}

	/// <summary>
	/// If neither window is active, nothing happens, and a null endAction makes the window2 branch
	/// do nothing too.
	/// </summary>
	public void NextAction()
	{
		if(window1.activeSelf)
		{
			Window2Init();
		}
		else if(window2.activeSelf)
		{
			if(endAction != null)
			{
				endAction();
			}
		}
	}
}
