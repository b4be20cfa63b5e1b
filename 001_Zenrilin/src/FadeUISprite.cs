/*
 * Fades or flashes an NGUI sprite's alpha. FadeIn and FadeOut tween alpha linearly with iTween,
 * which calls UpdateWait by name. Flash instead runs a coroutine that switches alpha between 1 and
 * 0. Both paths end in OnComplete, which runs the stored callback and clears isAction.
 */
using UnityEngine;
using System.Collections;

public class FadeUISprite : MonoBehaviour
{
	#region 変数
	[SerializeField]
	private UISprite sprite;
	public float flashSpeed = 0.1f;
	public bool isAction;

	private System.Action completeAction;
	#endregion

	#region メソッド

	#region Monobehaviourメソッド
	private void Awake()
	{
		if( sprite == null )
			sprite = GetComponent<UISprite>();
	}
	#endregion

	//色変更だけ
	public void SetColor( float r, float g, float b )
	{
		sprite.color = new Color( r, g, b, sprite.color.a );
	}

	public void SetColor( float r, float g, float b, float a )
	{
		sprite.color = new Color( r, g, b, a );
	}

	//フェードイン
	public void FadeIn( float time, System.Action completeAction = null )
	{
		// Each call replaces any earlier stored callback.
		this.completeAction = completeAction;

		isAction = true;
		// FadeIn tweens alpha from 1 to 0, making the sprite vanish; FadeOut goes from 0 to 1.
		ChangeAlpha( 1, 0, time );
	}

	//フェードアウト
	public void FadeOut( float time, System.Action completeAction = null )
	{
		this.completeAction = completeAction;

		isAction = true;
		ChangeAlpha( 0, 1, time );
	}

	//フラッシュ
	public void Flash( float time, System.Action completeAction = null )
	{
		this.completeAction = completeAction;

		isAction = true;
		StartCoroutine( UpdateFlash( time ) );
	}

	private void ChangeAlpha( float fromValue, float toValue, float time )
	{
		Hashtable hash = new Hashtable();
		hash.Add("from", fromValue );
		hash.Add("to", toValue );
		hash.Add("time", time);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("onupdate", "UpdateWait");
		hash.Add("oncomplete", "OnComplete");
		hash.Add("oncompletetarget", gameObject);

		iTween.ValueTo(gameObject, hash);

	}

	public void UpdateWait( float value )
	{
		// Only alpha changes; the current RGB is kept.
		SetColor( sprite.color.r, sprite.color.g, sprite.color.b, value );
	}

	public void OnComplete()
	{
		if( completeAction != null )
			completeAction();

		// isAction is cleared after the callback, so it still reads true inside it.
		isAction = false;
	}

	private IEnumerator UpdateFlash( float time )
	{
		float sumTime = 0;

		while( true )
		{
			SetColor( sprite.color.r, sprite.color.g, sprite.color.b, 1 );
			yield return new WaitForSeconds( flashSpeed/2 );
			SetColor( sprite.color.r, sprite.color.g, sprite.color.b, 0 );
			yield return new WaitForSeconds( flashSpeed/2 );
			// Each loop is one full flashSpeed cycle; e.g. time 0.35 with flashSpeed 0.1 loops 4
			// times (0.4 ≥ 0.35) and ends with alpha 0.
			sumTime += flashSpeed;

			if( sumTime >= time )
				break;
		}

		OnComplete();
	}
	#endregion
}
