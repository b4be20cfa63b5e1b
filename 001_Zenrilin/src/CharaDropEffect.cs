/*
 * Hides every card object, then shows one by rarity: rarity 1-3 picks cards 0-2, and 4 or more
 * picks card 3.
 */
using UnityEngine;

public class CharaDropEffect : MonoBehaviour
{
	public GameObject[] cards;

	public void SetRarity (int rarity)
	{
		for (int i = 0; i < cards.Length; i++) {
			cards [i].SetActive (false);
		}
		if (rarity >= 4) {
			cards [3].SetActive (true);
		} else {			
			cards [rarity - 1].SetActive (true);
		}
	}
}
