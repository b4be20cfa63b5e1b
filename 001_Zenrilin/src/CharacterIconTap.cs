/*
 * Holds one character icon's user data and master record and loads its picture only when needed.
 * Init stores the data and clears the texture. The next Update in which the texture object is
 * active starts a single asset-bundle load, whose callback puts the texture in place. The second
 * Init overload copies texture and data from another icon without a new load, and pressed follows
 * the press state.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class CharacterIconTap : ExtendedMonoBehaviour
{
    public UITexture charaTexture;

    public UserEquipCharacterViewModel equipChara;
    public CharacterMasterViewModel charaMaster;

    /// <summary>
    /// Set from the OnPress message, and true while the icon is held down.
    /// </summary>
    public bool pressed { get; private set; }

    /// <summary>
    /// Limits Update to one load per Init; Init sets it back to false.
    /// </summary>
    private bool isImageLoad = false;


    public void Update()
    {
        if (!isImageLoad && charaTexture.gameObject.activeSelf)        // Equipのテキスチャ情報はリソースが圧迫するので AssetBundleResourceLoader を代わりに使用。
        {
            var master = MasterDataSelecter.GetCharacterMaster(this.equipChara);
            // The coroutine runs on the SystemManager's GameObject, not on this icon's, so it
            // keeps running if this icon is deactivated during the load.
            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(
                AssetBundleResourceLoader.ResourceLoadFromCache<Texture>
                (
                    "Character_Icon_" + master.TextureId,
                    (succeeded, tex) =>
                   {
                       this.charaTexture.mainTexture = tex;
                   },
                   (failed,reason) =>
                   {
                        Debug.LogError(failed + ":" + reason+" AsssetBundleError Icon "+ master.TextureId);

                   },
                   true
                   )
               );
            // Set as soon as the load starts, before it finishes, so later frames do not start
            // another one.
            isImageLoad = true;
        }
    }

	/// <summary>
	/// Init the specified equipChara.
    /// Masterの解決、Iconのセットまで行う。
	/// </summary>
	/// <param name="equipChara">Equip chara.</param>
    public virtual void Init(UserEquipCharacterViewModel equipChara)
    {
        this.equipChara = equipChara;
        this.charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == equipChara.CharacterId);
        // Without a master record Init stops here, so the texture and the load flag keep their
        // previous values.
        if (this.charaMaster == null)
        {
            Debug.Log("[CharacterIconBase]" + equipChara.EquipId + ", " + equipChara.CharacterId);
            return;
        }

        this.charaTexture.mainTexture = null;//リソース解放対応で読みこみ不可になったら破棄
		isImageLoad	= false;
    }

	/// <summary>
	/// Init the specified icon.
    /// 同じアイコンをInitでもう一度ロードしないように。
    /// 既にIDのアイコンが読みこまれていたら、参照のコピーで取得。
	/// </summary>
	/// <param name="icon">Icon.</param>
	public void Init(CharacterIconTap icon){
		// Shares the other icon's texture reference instead of loading it again; isImageLoad is
		// left unchanged.
		this.charaTexture.mainTexture = icon.charaTexture.mainTexture;
		this.equipChara = icon.equipChara;
		this.charaMaster = icon.charaMaster;
	}
    
    void OnPress(bool pressed)
    {
        this.pressed = pressed;
    }
}
