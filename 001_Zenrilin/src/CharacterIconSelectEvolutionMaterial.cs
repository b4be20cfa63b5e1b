/*
 * Fills one material slot on the confirmation panel. A null material shows only the add sprite,
 * which marks an empty slot. Otherwise the slot shows the material character's icon, a lock
 * marker, and a count of owned candidates against the required number.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

public class CharacterIconSelectEvolutionMaterial : MonoBehaviour {
	public UISprite lockIcon;
	public UITexture charaTexture;
	public UISprite addSprite;
	public UILabel numLabel;
	public void Init (EvolutionMaterial material) {
		if(material == null) {
			charaTexture.gameObject.SetActive(false);
			numLabel.gameObject.SetActive(false);
			addSprite.gameObject.SetActive(true);
			lockIcon.gameObject.SetActive(false);
		} else {
			charaTexture.gameObject.SetActive(true);
			numLabel.gameObject.SetActive(true);
			addSprite.gameObject.SetActive(false);
			lockIcon.gameObject.SetActive(false);

			// The lock marker shows if any single candidate is locked, even when there are enough
			// unlocked ones.
			foreach(UserEquipCharacterViewModel x in material.equipCharas) {
				if(x.IsLocked) {
					lockIcon.gameObject.SetActive(true);
					break;
				}
			}

			// キャラIcon
			CharacterMasterViewModel charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == material.master.MaterialCharacterId);

			// The texture is cleared before the asynchronous load, so a reused slot does not show
			// an old icon while the new one loads. The coroutine runs on the SystemManager object,
			// not on this slot.
			charaTexture.mainTexture = null;
			Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
				"Character_Icon_" + charaMaster.TextureId,
				(succeeded, tex) => {
					charaTexture.mainTexture = tex;
				},
				(failed, reason) => {
					Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + charaMaster.TextureId);
				},
				false
				));

			// ナンバー
			if(material.equipCharas.Length < material.master.MaterialNum) {
				// The colour markup turns a short count red. Example: 1 owned of 2 needed gives
				// "[ff0000]1[-]/2体", and 3 of 2 gives "3/2体".
				numLabel.text = "[ff0000]" + material.equipCharas.Length + "[-]";
			} else {
				numLabel.text = material.equipCharas.Length.ToString();
			}
			numLabel.text += "/" + material.master.MaterialNum + "体";
		}
	}
}
