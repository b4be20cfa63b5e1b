/*
 * Animates the user's experience gauge and the exp-to-next-rank counter as gained exp is added,
 * stepping through rank-ups. Init selects the entry for the current rank, caps its bounds, and
 * draws the gauge and the remainder. StartCounter counts the remainder down, UpdateCounter moves
 * each tick's exp from addExp into nowExp, and CompleteCounter advances the rank when the counter
 * reaches zero, restarting while exp is left. CounterSkip jumps straight to the final exp and
 * rank.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using System.Linq;

public class UserExpGauge : MonoBehaviour
{
    [SerializeField]
    private UISprite gaugeSprite;
    [SerializeField]
    private CounterUILabel expCounter;
    [SerializeField]
    private UILabel nextRankLabel;
    [SerializeField]
    private UILabel maxRankLabel;

    private int nowRank;
    private int nowExp;
    private int addExp;
    private int remainderExp;
    private UserRankUpViewModel[] _userRanks;
	private UserRankUpViewModel _userRank;

    public void Init(int nowRank, int nowExp, UserRankUpViewModel[] _userRanks)
    {
        this.nowRank = nowRank;
        this.nowExp = nowExp;
        this._userRanks = _userRanks;
		
        // First throws if no entry matches nowRank.
        _userRank = _userRanks.First(x => x.UserRank == nowRank);
		
		// Caps both bounds at 99999999 before the gauge math casts them to int.
		_userRank.LowerExp = (_userRank.LowerExp <= 99999999L)? _userRank.LowerExp : 99999999L;
		_userRank.UpperExp = (_userRank.UpperExp <= 99999999L)? _userRank.UpperExp : 99999999L;
		
		SetGaugeAmount();
		SetRemainderExp();
    }

    public void StartCounter(int addExp)
    {
        this.addExp = addExp;

        // Targets what would remain after adding addExp, floored at 0. With a remainder of 100,
        // adding 30 targets 70, while adding 150 targets 0 and triggers a rank-up.
        int remainder = (remainderExp >= addExp) ? remainderExp - addExp : 0;
        expCounter.SetTarget(remainder, CompleteCounter, UpdateCounter);
        expCounter.StartCounter();
    }

    public void CompleteCounter(CounterUILabel counter)
    {
        // A counter at 0 or below means the next rank was reached, so the next entry is loaded and
        // redrawn.
        if (counter.value <= 0)
        {
            nowRank += 1;
            _userRank = _userRanks.First(x => x.UserRank == nowRank);
            SetRemainderExp();
            SetGaugeAmount();
        }

        // Exp not yet consumed starts another countdown within the new rank.
        if (addExp > 0)
        {
            StartCounter(addExp);
        }
    }

    public void UpdateCounter(CounterUILabel counter)
    {
        // Negating addValue means each tick adds the same amount to nowExp that it removes from
        // addExp.
        nowExp += -counter.addValue;
        addExp -= -counter.addValue;

        SetGaugeAmount();
    }

    public void SetGaugeAmount()
    {
        if (_userRank.UserRank == Singleton<SystemManager>.Instance.masterData.UserBase.MaxRank)
        {
            gaugeSprite.fillAmount = 1.0f;
        }

        else 
        {
            // Fraction of the rank's exp span reached, e.g. LowerExp 100, UpperExp 200 and nowExp
            // 150 give 0.5.
            float amount = (nowExp - (int)_userRank.LowerExp) / (float)((int)_userRank.UpperExp - (int)_userRank.LowerExp);
            gaugeSprite.fillAmount = amount;
        }
    }

    public void SetRemainderExp()
    {
        if (_userRank.UserRank == Singleton<SystemManager>.Instance.masterData.UserBase.MaxRank)
        {
            expCounter.gameObject.SetActive(false);
            nextRankLabel.gameObject.SetActive(false);
            maxRankLabel.gameObject.SetActive(true);
        }

        else
        {
            expCounter.gameObject.SetActive(true);
            nextRankLabel.gameObject.SetActive(true);
            maxRankLabel.gameObject.SetActive(false);
            // Exp still needed to pass UpperExp, e.g. UpperExp 200 and nowExp 150 give 51.
            remainderExp = (int)_userRank.UpperExp - nowExp + 1;
            expCounter.SetValue(remainderExp);
        }
    }

	public void CounterSkip()
	{
		expCounter.Stop();
		nowExp += addExp;
        // Finds the entry whose range contains the final exp; First throws if none does.
        _userRank = _userRanks.First(x => x.LowerExp <= nowExp && x.UpperExp >= nowExp);
		
        // Caps both bounds at 9999999 before the display is recomputed.
        _userRank.LowerExp = (_userRank.LowerExp <= 9999999L)? _userRank.LowerExp : 9999999L;
		_userRank.UpperExp = (_userRank.UpperExp <= 9999999L)? _userRank.UpperExp : 9999999L;
		
		nowRank = _userRank.UserRank;
		SetGaugeAmount();
		SetRemainderExp();
	}
}
