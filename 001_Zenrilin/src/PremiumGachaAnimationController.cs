/*
 * Plays the premium draw animation. Init hides everything, picks the card set for a single draw or
 * for several, and styles it. It then shows the opening object for 7 seconds before revealing that
 * set.
 */
using UnityEngine;
using System.Collections;

using Zenrilin.Core.ViewModel.Gacha;

public class PremiumGachaAnimationController : MonoBehaviour {

    [SerializeField]
    private GameObject firsthalf;

    [SerializeField]
    private PremiumCardNumController[] cardNumList;

    /// <summary>
    /// ガチャ結果の引いたカードの枚数を受け取ります
    /// </summary>
    /// <param name="gachaResult">引いたカード</param>
    public void Init(GachaResult[] gachaResult,System.Action endAction)
    {
        InitStateGameObject();
        // One result uses entry 0, and any other count, including zero, uses entry 1, so
        // cardNumList needs two entries.
        int index = (gachaResult.Length == 1) ? 0 : 1;
        this.cardNumList[index].Init(gachaResult, endAction);
        Play(this.cardNumList[index].gameObject);
    }

    /// <summary>
    /// アニメーション前にGameObjectのActiveを切る関数
    /// </summary>
    private void InitStateGameObject()
    {
        firsthalf.SetActive(false);

        foreach (var cardNum in this.cardNumList)
        {
            cardNum.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// アニメーションを再生する
    /// </summary>
    /// <param name="cardNumObject">再生するアニメーションのカードの枚数に関わる値</param>
    private void Play(GameObject cardNumObject)
	{
        firsthalf.SetActive(true);
        StartCoroutine(this.PlayFirstAnimation(cardNumObject, 7.0f));
	}

    /// <summary>
    /// ガチャ結果の枚数に応じたアニメーションを再生する
    /// </summary>
    /// <returns>数秒待つ</returns>
    private IEnumerator PlayFirstAnimation(GameObject cardNumObject, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        cardNumObject.SetActive(true);
        // The card set is active alongside the opening object for one frame before the opening
        // object is hidden.
        yield return new WaitForEndOfFrame();
        firsthalf.SetActive(false);
    }
}
