/*
 * Keeps a target widget's width or height in step with reference objects. Awake records the
 * target's size and each reference's size as baselines, and Resize sets the target to its baseline
 * plus offset plus each reference's change since then.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 移動を考慮したUIのリサイズクラス
/// </summary>
public class ResizeUIObject : MonoBehaviour {
	[SerializeField] Arrangement arrangement;
	[SerializeField] UIWidget targetUIWiget;
	[SerializeField] List<ReferenceObject> referenceObjectList;
	int defaultSize;
	
	public enum Arrangement {
		Horizontal,
		Vertical
	}
	
	[System.Serializable]
	public class ReferenceObject {
		public GameObject gameObject;
		public ReferenceType type;
		public int nonActiveOffset;
		[HideInInspector] public int defaultSize;
	}
	
	public enum ReferenceType {
		UIWiget,
		UIGrid
	}
	
	void Awake() {
		// Sizes at Awake are the baselines; a reference that is inactive then gets nonActiveOffset
		// as its baseline.
		defaultSize = arrangement == Arrangement.Horizontal ? targetUIWiget.width : targetUIWiget.height;
		foreach (var obj in referenceObjectList) {
			obj.defaultSize = GetSize(obj);
		}
	}
	
	public void Resize(int offset = 0){
		int size = offset;
		foreach (var obj in referenceObjectList) {
			// Example: a target of 400 wide, one reference grown from 300 to 500, and offset 10
			// give 400 + 10 + 200 = 610.
			size += GetSize(obj) - obj.defaultSize;
		}
		
		if (arrangement == Arrangement.Horizontal) {
			targetUIWiget.width = defaultSize + size;
		} else {
			targetUIWiget.height = defaultSize + size;
		}
	}
	
	int GetSize(ReferenceObject obj){
		int result = 0;
		// An inactive reference counts as its fixed nonActiveOffset; a missing component counts as
		// 0.
		if (!obj.gameObject.activeInHierarchy) {
			result = obj.nonActiveOffset;
		} else if (obj.type == ReferenceType.UIWiget) {
			var wiget = obj.gameObject.GetComponent<UIWidget>();
			if (wiget != null) {
				result = arrangement == Arrangement.Horizontal ? wiget.width : wiget.height;
			}
		} else if (obj.type == ReferenceType.UIGrid) {
			var grid = obj.gameObject.GetComponent<UIGrid>();
			if (grid != null) {
				// A fractional cell size is truncated by the int cast.
				var cellSize = (int)(arrangement == Arrangement.Horizontal ? grid.cellWidth : grid.cellHeight);
				// The line count is rounded up so a partial last line counts. For example, 7 children with
				// maxPerLine 3 and cell 100 gives 3 * 100 = 300. A maxPerLine of 0 is treated as
				// 1.
				result = Mathf.CeilToInt((float)grid.GetChildList().Count / (grid.maxPerLine > 0 ? grid.maxPerLine : 1)) * cellSize;
			}
		}
		return result;
	}
}
