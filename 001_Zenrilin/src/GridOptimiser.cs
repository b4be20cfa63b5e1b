/*
 * Hides grid items that are scrolled far away and drives the scroll view's vertical scrollbar by
 * hand. Awake subscribes to the scroll view's drag events and the grid's reposition event, then
 * detaches the scrollbars from the scroll view. On each reposition, reInit rebuilds the child list
 * and total content height, then calls updateVisual to toggle each child's active state by its
 * world Y. While dragging, scrollTick re-invokes itself each frame to set the scrollbar value,
 * until OnScrollEnd clears isScrolling.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class GridOptimiser : MonoBehaviour {

	public UIScrollView scrollView;
	public UIGrid grid;
	bool isActive;
	
	bool isScrolling;
	
	UIProgressBar verticalScrollBar;
	
	public Action<float> onScrollStart;
	public Action<float> onScrollDragEnd;
	public Action<float> onScrollEnd;

	private List<Transform> childs;
	private int childsNum;
	
	private float distance;
	private bool hideOnRest;
	private bool hideIfFits;

	private Vector2 gridCenter;
	
	private float maxHeight;

	void Awake()
	{
		if(!scrollView || !grid) return;
		isActive = true;

		scrollView.onDragStarted += OnDragStart;
		scrollView.onDragFinished += OnDragEnd;
		scrollView.onStoppedMoving += OnScrollEnd;
		grid.onReposition += reInit;

		if(scrollView.verticalScrollBar)
		{
			verticalScrollBar = scrollView.verticalScrollBar;
			
			if(scrollView.showScrollBars == UIScrollView.ShowCondition.WhenDragging)
				hideOnRest = true;
			
			 // Once detached, the scroll view no longer updates the scrollbar; scrollTick sets its
			 // value instead.
			 scrollView.verticalScrollBar = null;
		}

		// Keeps deactivated children in the grid layout, so hiding them in updateVisual does not
		// shift the other items.
		grid.hideInactive = false;
		scrollView.horizontalScrollBar = null;
	}

	void reInit()
	{
		if(!isActive)
			return;
		childs = grid.GetChildList();
		childsNum = childs.Count;
		
		distance = grid.cellHeight;
		
		gridCenter = grid.transform.localPosition;
		
		// A partial last line counts, e.g. 7 items with 3 per line gives 3 rows.
		int height = grid.maxPerLine == 0 ? childsNum : (childsNum + grid.maxPerLine - 1) / grid.maxPerLine;
		
		// For example, 3 rows with a cellHeight of 100 give 300, which scrollTick divides by.
		maxHeight = height * distance;
		
		if(verticalScrollBar)
		{
			if(hideOnRest)
				verticalScrollBar.alpha = 0;
				
			float panelHeight = scrollView.GetComponent<UIPanel>().GetViewSize().y;
			
			if(panelHeight > maxHeight)
				verticalScrollBar.gameObject.SetActive(false);
			else
				verticalScrollBar.gameObject.SetActive(true);
		}
		
		updateVisual();
	}

	void scrollTick()
	{
		if(isScrolling)
		{
			// For example, a local Y of 150 with maxHeight 300 gives 0.5.
			verticalScrollBar.value = scrollView.transform.localPosition.y / maxHeight;				

			Invoke("scrollTick", Time.deltaTime);
		}
	}

	void updateVisual()
	{
		for(int i = 0; i < childsNum; i++)
		{
			if(childs[i] == null)
			{
				childs.Remove(childs[i]);
				childsNum--;
				// Stepping back after removing an entry makes sure the item that moved into this
				// slot is still checked.
				i--;
				continue;
			}
			
			float addedHeight = childs[i].transform.position.y;
			
			// Only children whose world Y lies within ±1.25 stay active.
			if(addedHeight > 1.25f || addedHeight < -1.25f)
			{
				childs[i].gameObject.SetActive(false);
			}
			else
			{
				childs[i].gameObject.SetActive(true);
			}
		}
	}
	
	void OnDragStart()
	{
		isScrolling = true;
		
		if (verticalScrollBar)
		{
			if(onScrollStart != null)
				onScrollStart(verticalScrollBar.value);
			
			if(hideOnRest)
				verticalScrollBar.alpha = 1;
			
			scrollTick();
		}
	}

	void OnDragEnd()
	{
		updateVisual();

		if(onScrollDragEnd != null && verticalScrollBar)
			onScrollDragEnd(verticalScrollBar.value);
	}
	
	void OnScrollEnd()
	{
		if(verticalScrollBar)
		{
			if(onScrollEnd != null)
				onScrollEnd(verticalScrollBar.value);
			
			if(hideOnRest)
				verticalScrollBar.alpha = 0;
		}
		
		// Clearing this ends the scrollTick loop on its next call.
		isScrolling = false;
	}
	
	public void Refresh()
	{
		reInit();
	}
	
	public T[] getVisibleElements<T>() where T : Component	
	{
		// Passing false leaves out inactive children, so only the items updateVisual left active
		// are returned.
		return grid.GetComponentsInChildren<T>(false);
	}
}
