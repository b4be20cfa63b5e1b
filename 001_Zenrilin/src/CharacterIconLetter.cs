/*
 * Drives one character icon in a gacha result list: it picks a letter animation by rarity and
 * loads the icon texture from asset bundles. Init records the character and its new flag, then
 * activates either the normal branch or the new branch. InitAnimation then sets anmController to
 * that branch's rarity child. For a new character, the icon goes on newLastAnmController's child,
 * which PlayNewAnimation swaps in after the letter animation. Otherwise the icon goes on the
 * letter's own child. PlayAnimation and PlayNewAnimation depend on anmController, so Init must
 * come first.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;
using Zenrilin.Core.ViewModel.User;

public class CharacterIconLetter : MonoBehaviour {

	[SerializeField]
	GameObject normalObject;
	[SerializeField]
	GameObject newObject;
	[SerializeField]
	AnimationControllerBasic newLastAnmController;
	public UserEquipCharacterViewModel equipCharacter{ get; private set;}
	public bool isNew{ get; private set;}
	private AnimationControllerBasic anmController;

	public void Init(UserEquipCharacterViewModel equipCharacter, bool isNew)
	{
		this.equipCharacter = equipCharacter;
		this.isNew = isNew;

		if(isNew)
		{
			normalObject.SetActive(false);
			newObject.SetActive(true);
			InitAnimation(newObject);
			SetIconTexture(newLastAnmController.transform.Find("CharaIcon_Sprite").GetComponent<UITexture>());
		}
		else
		{
			normalObject.SetActive(true);
			newObject.SetActive(false);
			InitAnimation(normalObject);
			SetIconTexture(anmController.transform.Find("CharaIcon_Sprite").GetComponent<UITexture>());
		}
	}

	public void InitAnimation(GameObject obj)
	{
		string anm_name;
		CharacterMasterViewModel master = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId);
		// Rarities 4 to 6 share Letter_4, and any other value falls back to Letter_1, e.g. rarity
		// 5 gives Letter_4 and rarity 0 gives Letter_1.
		switch(master.Rarity)
		{
		case 1:
			anm_name = "Letter_1";
			break;
		case 2:
			anm_name = "Letter_2";
			break;
		case 3:
			anm_name = "Letter_3";
			break;
		case 4:
		case 5:
		case 6:
			anm_name = "Letter_4";
			break;
		default:
			anm_name = "Letter_1";
			break;
		}
		anmController = obj.transform.Find(anm_name).GetComponent<AnimationControllerBasic>();
		anmController.gameObject.SetActive(true);
	}

	public void SetIconTexture(UITexture iconTexture)
	{
		// Cleared so the widget shows no stale icon while the load runs. The callback writes to
		// the widget that was passed in.
		iconTexture.mainTexture = null;
		CharacterMasterViewModel master = MasterDataSelecter.GetCharacterMaster(equipCharacter);
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Character_Icon_" + master.TextureId, (_, tex) => {
			iconTexture.mainTexture = tex;
		}, (_, reason) => {
			Debug.LogError(_ + ":" + reason + " AsssetBundleError Icon " + master.TextureId);
		}));
	}

	public void PlayAnimation(System.Action completeAction)
	{
		anmController.Play(null, completeAction);
	}

	public void PlayNewAnimation()
	{
		// Hides the letter animation and replaces it with the new-character ending, which runs
		// with no completion callback.
		anmController.gameObject.SetActive(false);
		newLastAnmController.gameObject.SetActive(true);
		newLastAnmController.Play(null, null);
	}

}
