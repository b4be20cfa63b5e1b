/*
 * Turns one sprite into a row of five tiles for a scrolling background. Init copies the
 * controller's own sprite into child renderers placed side by side and hides the original. Scroll
 * tweens the whole object left, and each tile's BgPiece later asks getExtremX where to reappear on
 * the right. ChangeSprite changes only the source renderer, so it must run before Init to reach
 * the tiles.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BackGroundController : MonoBehaviour
{
	public float movePixelByScroll;

	List<SpriteRenderer> spritesList;
	SpriteRenderer sprite;


	void Awake()
	{
		spritesList = new List<SpriteRenderer> ();
	}

	public void Init()
	{
		sprite = GetComponent<SpriteRenderer>();
		// Bounds divided by scale gives the sprite's size at scale 1, which is one tile's width;
		// e.g. bounds 20 wide at scale 2 gives 10, so tiles sit at x+0, +10, +20, +30, +40.
		Vector2 spriteSize = new Vector2(sprite.bounds.size.x / transform.localScale.x, sprite.bounds.size.y / transform.localScale.y);

		GameObject firstSprite = new GameObject();
		firstSprite.layer = sprite.gameObject.layer;
		SpriteRenderer firstSpriteRender= firstSprite.AddComponent<SpriteRenderer>();

		firstSprite.transform.position = transform.position;

		firstSpriteRender.sprite = sprite.sprite;
		firstSpriteRender.sortingOrder = sprite.sortingOrder;

		spritesList.Add (firstSpriteRender);
		firstSpriteRender.gameObject.AddComponent<BgPiece>().parentBgcontroller = this;

		for(int i = 1; i < 5; i++)
		{
			// Each clone copies the first tile, including its BgPiece and that piece's
			// parentBgcontroller reference.
			GameObject newSprite = Instantiate(firstSprite) as GameObject;
			newSprite.transform.position = transform.position + new Vector3(spriteSize.x, 0, 0) * i;
			newSprite.transform.parent = transform;
			spritesList.Add(newSprite.GetComponent<SpriteRenderer>());
		}
		firstSprite.transform.parent = transform;
		//Desactivamos el render de fondo
		sprite.enabled = false;
	}
	public float getExtremX()
	{
		// The maximum starts at 0; the result is the rightmost tile's x plus one tile width, the
		// spot just past the row.
		float extremoDerecha = 0;
		foreach(SpriteRenderer sprite in spritesList)
		{
			if(sprite.transform.position.x > extremoDerecha )
			{
				extremoDerecha = sprite.transform.position.x;
			}
		}
		//Ancho del sprite dividido por la escala en X
		var spriteSize = new Vector2(sprite.bounds.size.x / transform.localScale.x, sprite.bounds.size.y / transform.localScale.y);

		return extremoDerecha + spriteSize.x;
	}

	public void ChangeSprite(Sprite newSprite)
	{
		sprite = GetComponent<SpriteRenderer>();
		if (newSprite == null)
		{
			return;
		}

		sprite.sprite = newSprite;
	}

	public void ChangeColor(Color color)
	{
		foreach (SpriteRenderer sprite in spritesList) {
			sprite.color = color;
		}
	}

	public void Scroll()
	{
		// Moving the parent moves all child tiles together.
		transform.DOLocalMoveX (transform.localPosition.x - movePixelByScroll , Singleton<BackgroundManager>.Instance.scrollTime);
	}
}
