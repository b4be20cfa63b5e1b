/*
 * Animates an integer shown in an NGUI label. StartCounter asks iTween to tween from value to a
 * target, iTween calls UpdateWait by name with each intermediate value, and OnComplete fires the
 * completion callback. SetValue writes the label, optionally through a format string, while Skip
 * and Stop cut the tween short.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ラベル＋アニメーションカウンター
/// </summary>
public class CounterUILabel : MonoBehaviour
{
	public enum SpeedType
	{
		Time,
		Speed
	}

	#region 変数
	public UILabel _label;
	/// <summary>
	/// Falls back to the UILabel on this same object when the field is left unset, and caches it.
	/// </summary>
	public UILabel label { get { return _label ?? (_label = GetComponent<UILabel>()); } }
	public iTween.EaseType easeType = iTween.EaseType.linear;

	public int value;
	public int targetValue;
	public int targetIndex;

	public string format;

	public float speed = 1;
	public bool playAutomatically;
	public SpeedType speedType;

	public System.Action<CounterUILabel> completeAction;
	public System.Action<CounterUILabel> updateAction;

	/// <summary>
	/// アクション中の加算数値
	/// </summary>
	public int addValue { get; private set; }

	/// <summary>
	/// 処理中
	/// </summary>
	public bool isActive
	{
		get
		{
			// iTween.Count counts every tween on this GameObject, so an unrelated tween on it also
			// makes this true.
			return iTween.Count(gameObject) > 0 ? true : false;
		}
	}
	#endregion

	#region メソッド
	#region Monobehaviourメソッド
	/// <summary>
	/// 起動
	/// </summary>
	public virtual void Start()
	{
		if( playAutomatically )
			this.StartCounter();
	}
	#endregion

	public void SetTarget( int targetValue, System.Action<CounterUILabel> completeAction = null, System.Action<CounterUILabel> updateAction = null )
	{
		this.targetValue = targetValue;
		this.completeAction = completeAction;
		this.updateAction = updateAction;
	}

	/// <summary>
	/// アニメーション処理スタート
	/// </summary>
	public virtual void StartCounter()
	{
		this.StartCounter(targetValue);
	}

	/// <summary>
	/// アニメーション処理スタート
	/// </summary>
	public virtual void StartCounter( int targetValue )
	{
		Hashtable hash = new Hashtable();
		hash.Add("from", this.value);
		hash.Add("to", targetValue);
		// In Speed mode the field is passed as iTween's speed; otherwise the same field is the
		// duration in seconds.
		if( speedType == SpeedType.Speed )
			hash.Add("speed", speed);
		else
			hash.Add("time", speed);
		hash.Add("easetype", easeType);
		// Callbacks are looked up by method name, so renaming UpdateWait or OnComplete breaks the
		// counter without a compile error.
		hash.Add("onupdate", "UpdateWait");
		hash.Add("oncomplete", "OnComplete");
		hash.Add("oncompletetarget", gameObject);

		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>
	/// アニメーションの更新
	/// </summary>
	public virtual void UpdateWait( int updateValue )
	{
		// Repeated values are ignored; e.g. value 10 and update 13 set addValue to 3 and show 13.
		if( this.value != updateValue )
		{
			addValue = updateValue - value;
			this.SetValue( updateValue );

			if( updateAction != null )
				updateAction( this );
		}
	}

	/// <summary>
	/// アニメーション完了
	/// </summary>
	public virtual void OnComplete()
	{
		if( completeAction != null )
			completeAction( this );
	}

	public virtual void Skip()
	{
		// The stopped tween will not call OnComplete, so Skip calls it directly after jumping to
		// the target.
		Stop();
		this.SetValue( targetValue );

		this.OnComplete();
	}

	public virtual void Stop()
	{
		if(iTween.Count(gameObject) > 0)
			iTween.Stop(gameObject);
	}
	/// <summary>
	/// 数値を変更する
	/// </summary>
	[ContextMenu("SetValue")]
	public virtual void SetValue()
	{
		SetValue(this.value);
	}

	public virtual void SetValue( int updateValue )
	{
		this.value = updateValue;

		// A null format shows the plain number; otherwise {0} in the format receives the value.
		if( format == null )
		{
			label.text = this.value.ToString();
		}
		else
		{
			label.text = string.Format( this.format, this.value );
		}
	}
	#endregion
}
