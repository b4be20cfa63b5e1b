/*
 * Extends the counter label to animate through a list of values one after another. SetTarget loads
 * the array, StartCounter takes the first entry, and each OnComplete snaps any running tween to
 * its target. It then starts the next entry, or fires the completion callback once the array is
 * used up.
 */
using UnityEngine;

/// <summary>
/// ラベル＋アニメーション連続カウンター
/// </summary>
public class ContinuationCounterUILabel : CounterUILabel
{
	public enum ContinuationType
	{
		Down,
		Up
	}

	#region 変数
	public ContinuationType continuationType;
	public int[] nextValues;
	public int nextIndex;
	#endregion

	#region メソッド
	/// <summary>
	/// 次の値をセットする
	/// </summary>
	public bool SetNextValue()
	{
		if( nextIndex < nextValues.Length )
		{
			if( continuationType == ContinuationType.Down )
			{
				// Down counts each entry down to zero; Up counts from zero up to the entry.
				this.value = nextValues[nextIndex];
				this.targetValue = 0;
			}
			else
			{
				this.value = 0;
				this.targetValue = nextValues[nextIndex];
			}
			nextIndex++;
			return true;
		}

		return false;
	}

	public override void StartCounter()
	{
		this.SetNextValue();
		base.StartCounter();
	}

	public override void OnComplete()
	{
		// A tween may still be running here, so the value is forced to the target before the next
		// entry is loaded.
		if(iTween.Count(gameObject) > 0)
		{
			//アニメーションをストップしてから値をセットしている
			iTween.Stop(gameObject);
			SetValue(targetValue);
		}

		if( SetNextValue() )
		{
			base.StartCounter(targetValue);
		}
		else if(completeAction != null)
		{
			completeAction(this);
		}
	}

	public void SetTarget( int[] nextValues, System.Action<CounterUILabel> onCompleteAction = null, System.Action<CounterUILabel> onUpdateAction = null )
	{
		this.nextValues = nextValues;
		this.nextIndex = 0;

		this.completeAction = onCompleteAction;
		this.updateAction = onUpdateAction;
	}

	#endregion
}
