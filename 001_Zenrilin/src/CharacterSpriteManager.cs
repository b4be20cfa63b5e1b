/*
 * Swaps, recolours, re-layers and re-materials all SpriteRenderers under a character object as one
 * unit. Awake caches the renderers once, and every bulk method reuses that cache. A sheet is
 * loaded into newSpriteSheet from Resources or from the asset bundle cache. ChangeSpriteSheet then
 * gives each renderer the sheet sprite with the same name. BlinkColor hands its colours to the
 * BlinkMotion coroutine through two fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterSpriteManager : MonoBehaviour {

	/// <summary>
	/// スプライトシート名
	/// </summary>
	public string spriteSheetName;	
	/// <summary>
	/// スプライトのソーティングレイヤー名
	/// </summary>
    public string sortingLayerName;
	/// <summary>
	/// スプライトのカラー情報
	/// </summary>
	public Color color;

	public Material material;
	
	/// <summary>
	/// スプライトシートの名前が一致するスプライトで更新する
	/// </summary>
	SpriteRenderer[] _spriteRenderers;
	
	/// <summary>
	/// 更新するスプライトシートを受け取る
	/// </summary>
	Sprite[] newSpriteSheet = null;

    /// <summary>
    /// Stored by BlinkColor so the BlinkMotion coroutine, which is started by name and takes no
    /// arguments, can read them.
    /// </summary>
    Color _colorStart;
    Color _colorEnd;

	void Awake()
	{
		SpriteRendersListing();
	}
	
	private void SpriteRendersListing()
	{
		// SpriteRenderer の一覧を取得
		if(_spriteRenderers == null)
		{
			// Passing true includes inactive children, so hidden parts still receive sheet,
			// colour, layer and material changes.
			_spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		}
	}
	
	/// <summary>
	/// スプライトシートを読み込みます。
	/// </summary>
	public void LoadSprite()
	{
		// Only fills newSpriteSheet; the sprites reach the renderers once ChangeSpriteSheet is
		// called.
		newSpriteSheet = Resources.LoadAll<Sprite>("Characters/" + spriteSheetName);
	}
	
	/// <summary>
	/// スプライトシートを読み込みます。
	/// </summary>
	public void LoadSprite(string newSpriteSheetName)
	{
	}

	public IEnumerator LoadSpriteFromAsset(string newSpriteSheetName)
	{
		// Cleared first so a ChangeSpriteSheet call before the load finishes does nothing instead
		// of reapplying the previous sheet.
		newSpriteSheet = null;
		// The load runs as a coroutine on the SystemManager object rather than on this one, and
		// this coroutine yields a single frame without waiting for it to finish.
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(
			AssetBundleResourceLoader.ResourceLoadAllFromCache<Sprite>("Character_Battle_" +newSpriteSheetName
				, new System.Action<string, List<Sprite>>(
					( string succeeded, List<Sprite> sprites ) => 
					{
						newSpriteSheet = sprites.ToArray();
						ChangeSpriteSheet();
						return;
					}
				)
				, new System.Action<string, string>( 
					( string failed, string reason ) =>
					{
						Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + newSpriteSheetName);
						return;
					}
				)
				, false
			)
			);
		yield return null;
	}

	/// <summary>
	/// スプライトシートを取得します。
	/// </summary>
	/// <returns>The sprite sheet.</returns>
	public Sprite[] GetSpriteSheet()
	{
		return newSpriteSheet;
	}

    /// <summary>
    /// スプライトシートを入れ替えます。
    /// </summary>

    public void ChangeSpriteSheet()
    {
        if (newSpriteSheet == null)
            return;

        SpriteRendersListing();
		for(int i = 0;i < _spriteRenderers.Length;i++)
		{
			if(_spriteRenderers[i] != null && _spriteRenderers[i].sprite != null)
			{
				string spriteName = _spriteRenderers[i].sprite.name;
				// Matches by sprite name: a renderer showing "arm_0" gets the sheet sprite named
				// "arm_0", and if the sheet has none the current sprite stays.
				Sprite newSprite = System.Array.Find<Sprite>(newSpriteSheet,(Sprite item)=>{ return item.name == spriteName; } );
				if(newSprite)
				{
					_spriteRenderers [i].sprite = newSprite; 
				}
			}
		}
    }
    
    /// <summary>
    /// スプライトのレイヤー名を設定し、ソーティングレイヤーを設定
    /// </summary>
    /// <param name="_sortingLayerName">_sorting layer name.</param>
    public void ChangeSortinglayer(string _sortingLayerName)
    {
        sortingLayerName = _sortingLayerName;
        ChangeSortinglayer();
    }

    /// <summary>
    /// スプライトに対しソーティングレイヤー名を一括で設定します。
    /// EYESHADOW の場合のみ無視する
    /// </summary>
    public void ChangeSortinglayer()
    {
        SpriteRendersListing();
        // すべてのソーティングレイヤーを設定します
		for (int i = 0; i < _spriteRenderers.Length; i++)
        {
			// Renderers already on the EyeShadow layer keep it, and all others take
			// sortingLayerName.
			if(_spriteRenderers[i].sortingLayerName != "EyeShadow")
	        {
	            _spriteRenderers[i].sortingLayerName = this.sortingLayerName;
	        }
        }
    }

	/// <summary>
	/// 場合によっては生成された後にカラーを変える必要があるのでメソッドにしておく
	/// スプライトのカラーを一括で設定します
	/// </summary>
    public void ChangeColorAll()
    {
		ChangeColorAll(color);
	}

	public void ChangeColorAll(Color mycolor)
	{
		SpriteRendersListing();
		// カラー設定
		for(int i = 0;i < _spriteRenderers.Length;i++)
		{
			_spriteRenderers[i].color = mycolor;
		}
	}

	public void ChangeMaterial()
	{
		SpriteRendersListing();
		if(material == null)
		{
			return;
		}
		// マテリアル設定
		for(int i = 0;i < _spriteRenderers.Length;i++)
		{
			_spriteRenderers[i].material = material;
		}
	}

    public void BlinkColor(Color colorStart, Color colorEnd)
    {
        _colorStart = colorStart;
        _colorEnd = colorEnd;
        StartCoroutine("BlinkMotion");
    }

    IEnumerator BlinkMotion()
    {
        // Four cycles of 0.15 s on the end colour and 0.15 s near the start colour take 1.2 s.
        // Lerp at 0.8 moves 80% back toward the start, so with start white and end red the second
        // step shows (1, 0.8, 0.8).
        for (var i = 0; i < 4; i++)
        {
            ChangeColorAll(_colorEnd);
            yield return new WaitForSeconds(0.15f);
            ChangeColorAll(Color.Lerp(_colorEnd, _colorStart, 0.8f));
            yield return new WaitForSeconds(0.15f);
        }
        ChangeColorAll(_colorStart);
    }

    public void StopBlink()
    {
        StopCoroutine("BlinkMotion");
    }
}
