/*
 * Shows one child object of a card and hides the rest, either as a rare/normal pair or by index.
 */
using UnityEngine;

public class CardTypeController : MonoBehaviour {

    [SerializeField]
    private GameObject[] cardtype;
	
	public void Init(bool Rare)
    {
        cardtype[0].SetActive(!Rare);
        cardtype[1].SetActive(Rare);
    }

    /// <summary>
    /// An index outside the array hides every entry.
    /// </summary>
    public void Init(int index)
    {
        for (int cnt = 0; cnt < cardtype.Length; cnt++)
        {
            cardtype[cnt].SetActive(cnt == index);
        }
    }
}
