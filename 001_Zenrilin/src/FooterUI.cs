/*
 * Exposes the drop-heart end effect position object through the singleton instance.
 */
using UnityEngine;

public class FooterUI : Singleton<FooterUI> {
	public GameObject DropHeartEndEffectPos;
}
