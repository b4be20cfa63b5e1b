/*
 * Hides grid children that lie outside a vertical band around world y 0 while a scroll view moves.
 * The grid's reposition event refreshes the cached child list. Each frame the scroll view's
 * position is compared with the last one seen, so visibility is only worked out again after
 * movement.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIScrollViewRange : MonoBehaviour {

	public UIScrollView scrollView;
	public UIGrid grid;

	private Vector2 scrollViewBeforPos;
	private List<Transform> childs;
	private int childsNum;
	/// <summary>
	/// Half-height of the visible band in world units; with 1.25, a child at y 1.3 is hidden and
	/// one at -1.0 is shown.
	/// </summary>
	public float range = 1.25f;
	
	private void Awake(){
		if(!scrollView || !grid)	return;
		grid.onReposition += ReInit;
		scrollViewBeforPos = scrollView.transform.position;
	}
	// Update is called once per frame
	void Update () {
		if(scrollView == null)	return;
		if(scrollViewBeforPos.x!=scrollView.transform.position.x || scrollViewBeforPos.y!=scrollView.transform.position.y) {
			scrollViewBeforPos = scrollView.transform.position;
			UpdateVisual();
		}
	}

	public void ReInit(){
		childs = grid.GetChildList();
		childsNum = childs.Count;
	}
	
	/// <summary>
	/// 更新する内容：子オブジェクトの表示非表示
	/// </summary>
	private void UpdateVisual() {
		
		for(int i = 0; i < childsNum;i++){
			if( childs[i] == null){
				// Destroyed children are dropped from the cache, and the index steps back so the
				// next child is not skipped.
				childs.RemoveAt (i);
				i--;
				childsNum--;
				continue;
			}
			float min_Y = 0f;
			min_Y = childs[i].transform.position.y;
			if( min_Y > range || min_Y < -range) {
				childs[i].gameObject.SetActive(false);
			} else {
				childs[i].gameObject.SetActive(true);
			}
        }
		// The first and last children stay active wherever they are.
		childs.First().gameObject.SetActive(true);
		childs.Last().gameObject.SetActive(true);
	}
}
