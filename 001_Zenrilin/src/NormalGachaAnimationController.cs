/*
 * Plays the normal draw animation in two stages: an opening object, then, after 4.25 seconds, a
 * card animation whose clip is chosen by the number of cards drawn. Init hands the results and end
 * callback to CardNumController before playing, so each slot's look is already set when the cards
 * appear.
 */
using UnityEngine;
using System.Collections;

using Zenrilin.Core.ViewModel.Gacha;

public class NormalGachaAnimationController : MonoBehaviour {

    [SerializeField]
    private GameObject firsthalf;

    [SerializeField]
    private Animation gachaCards;

    [SerializeField]
    private CardNumController cardNumList;

    private int numbercard;

    /// <summary>
    /// Both stages stay hidden until Init calls Play.
    /// </summary>
    private void Awake()
    {
        InitStateGameObject();
    }

    /// <summary>
    /// ガチャ結果の引いたカードの枚数を受け取ります
    /// </summary>
    /// <param name="gachaResult">引いたカード</param>
    public void Init(GachaResult[] gachaResult, System.Action endAction)
    {
        Debug.Log(gachaResult.Length);
        cardNumList.Init(gachaResult,endAction);
        Play(gachaResult.Length);
    }

    /// <summary>
    /// アニメーション前にGameObjectのActiveを切る関数
    /// </summary>
    private void InitStateGameObject()
    {
        firsthalf.SetActive(false);
        gachaCards.gameObject.SetActive(false);
    }

    /// <summary>
    /// アニメーションを再生する
    /// </summary>
    /// <param name="numbercardToplay">再生するアニメーションのカードの枚数に関わる値</param>
    private void Play(int numbercardToplay)
	{
        InitStateGameObject();
        firsthalf.SetActive(true);
        firsthalf.animation.Play();
        // numbercard is stored here for the coroutine, which reads it after the wait.
        numbercard = numbercardToplay;
        StartCoroutine("PlayFirstAnimation");
	}

    /// <summary>
    /// ガチャ結果の枚数に応じたアニメーションを再生する
    /// </summary>
    /// <returns>数秒待つ</returns>
    private IEnumerator PlayFirstAnimation()
    {
        yield return new WaitForSeconds(4.25f);
        firsthalf.SetActive(false);
        gachaCards.gameObject.SetActive(true);
		// The clip name ends with the card count; for example, 10 results play
		// "GachaNormalAnima_Main_card10". A clip must exist for each count that can be drawn.
		gachaCards.animation.Play("GachaNormalAnima_Main_card" + numbercard);
    }

    /// <summary>
    /// アニメーションを止める
    /// </summary>
    private void StopAnim()
    {
        firsthalf.SetActive(false);
        gachaCards.gameObject.SetActive(false);
    }
}
