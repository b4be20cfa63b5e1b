/*
 * One row of the crystal list. Init fills its labels and keeps its count, price and index;
 * ButtonBuy copies them into static fields that the purchase panel reads, so the row whose
 * ButtonBuy ran last decides what is bought and what the success message reports.
 */
using UnityEngine;

public class CrystalType : MonoBehaviour {

	[SerializeField]
	private UILabel crystalNumLable;
	[SerializeField]
	private UILabel crystalNameLable;
	[SerializeField]
	private UILabel crystalPriceLable;
	[SerializeField]
	private UILabel awardLable;

	[SerializeField]
	private GameObject AwardBackgroud;
	[SerializeField]
	private GameObject AwardLale;

    /// <summary>
    /// These stay -1 until some row's ButtonBuy runs.
    /// </summary>
    public static int CrystalNum = -1;

	public static int CrystalPrice = -1;

	public static int CrystalIndex = -1;

	int numTemp = -1;
	int priceTmp = -1;
	int index = -1;

	void Start () {
	}

	public void Init(int crystalNum,int crystalPrice,int awardNum, int idx){
		crystalNumLable.text = string.Format("x{0}", (crystalNum!=1)?crystalNum : 1);
		crystalNameLable.text = string.Format("虹の結晶  {0}個", (crystalNum!=1)?crystalNum : 1);
		crystalPriceLable.text = string.Format("価格: {0}円",crystalPrice);
		// awardNum 0 hides the bonus parts. Otherwise, for example, crystalNum 13 and awardNum 3
		// show "10個＋オマケ3個": base count is the total minus the bonus.
		if (awardNum == 0) {
			AwardBackgroud.SetActive(false);
			AwardLale.SetActive(false);
		} else {
			AwardBackgroud.SetActive(true);
			AwardLale.SetActive(true);
			awardLable.text = string.Format("{0}個＋オマケ{1}個",(crystalNum - awardNum),awardNum);
		}
		numTemp = crystalNum;
		priceTmp = crystalPrice;
		index = idx;
	}

	public void ButtonBuy(){
        CrystalNum = numTemp;
		CrystalPrice = priceTmp;
		CrystalIndex = index;
	}
}
