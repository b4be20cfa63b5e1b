/*
 * Shows one character's icon in one of two states: a placeholder sprite, or a texture loaded
 * asynchronously from the asset-bundle cache. Init stores the master entry and chooses the state.
 * OnPress records whether the icon is currently held down.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

public class ArchiveCharacterIconTap : ExtendedMonoBehaviour
{
    public UITexture charaTexture;
    public UISprite charaSprite;

    public CharacterMasterViewModel charaMaster { get; private set; }
    public bool pressed { get; private set; }

    public virtual void Init(CharacterMasterViewModel masterChara, bool isAchived)
    {
        charaMaster = masterChara;
        // With a null master the sprite stays shown and nothing is loaded, but charaMaster is
        // still set to null.
        if(charaMaster == null)
        {
            charaSprite.gameObject.SetActive(true);
            charaTexture.gameObject.SetActive(false);
            return;
        }

        /// 取得済みなら1キャラのアイコン
        if (isAchived)
        {
            charaSprite.gameObject.SetActive(false);
            charaTexture.gameObject.SetActive(true);
            // Cleared first so that an earlier texture is not shown while the new one loads.
            charaTexture.mainTexture = null;
            // The coroutine runs on SystemManager's GameObject, so deactivating this icon's object
            // does not stop the load.
            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(
                AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
                    "Character_Icon_" + masterChara.TextureId, (succeeded, tex) =>
                    {
                        charaTexture.gameObject.SetActive(true);
                        charaTexture.mainTexture = tex;
                    },
                    (failed, reason) =>
                    {
                        Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + masterChara.TextureId);
                    },
                    true));
        }
        /// 未取得なら黒い物体
        else
        {            
            charaSprite.gameObject.SetActive(true);
            charaTexture.gameObject.SetActive(false);
        }
    }

    void OnPress(bool pressed)
    {
        // Set to true while the icon is held and to false on release.
        this.pressed = pressed;
    }
}
