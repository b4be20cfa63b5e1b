using UnityEngine;
using System.Collections;

/// <summary>
/// 指定した座標に移動します。
/// </summary>
public class iTweenSimpleMove : MonoBehaviour
{
	/// <summary>
	/// 移動させる座標
	/// </summary>
	public Vector2 target;
	
	/// <summary>
	/// ループタイプ
	/// </summary>
	public iTween.LoopType loopType;
	
	/// <summary>
	/// 移動時間
	/// </summary>
	public float time = 1f;
	
	/// <summary>
	/// 動き方
	/// </summary>
	public iTween.EaseType easeType = iTween.EaseType.linear;
	
	/// <summary>
	/// オブジェクト生成時に自動で呼び出されます。
	/// </summary>
	private void Start()
	{
		// MoveAdd moves by target as an offset from the current position. For example, starting at
		// (1,2) with target (3,0) ends at (4,2). z is not changed.
		Hashtable args = new Hashtable();
		args.Add("x", target.x);
		args.Add("y", target.y);
		args.Add("time", time);
		args.Add("easetype", easeType);
		args.Add("looptype", loopType);
		
		iTween.MoveAdd(gameObject, args);
	}
}
