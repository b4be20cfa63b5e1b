/*
 * Lays out a UIGrid and then shifts its children so that the block they form is centred on the
 * grid's origin. The offset is worked out from the cell size, the child count and maxPerLine. It
 * is then added to every child's local position.
 */
using System.Linq;

using UnityEngine;


[RequireComponent(typeof(UIGrid))]
public class UIGridCenterOnChildren : MonoBehaviour
{
	private UIGrid grid;


	/// <summary>
	/// ContextMenu lets this run from the component's menu in the inspector.
	/// </summary>
	[ContextMenu("Execute")]
	public void Reposition()
	{
		if (this.grid == null)
		{
			this.grid = this.gameObject.GetComponent<UIGrid>();
		}

		this.grid.Reposition();

		// Keeps transforms whose parent has the same name as this object and that are not this
		// object itself, so these are normally the direct children.
		Transform[] childs = this.gameObject.GetComponentsInChildren<Transform>().Where(x => this.gameObject != x.gameObject && this.name == x.parent.name).ToArray();

		Vector3 newPos = new Vector3();

		if (this.grid.arrangement == UIGrid.Arrangement.Horizontal)
		{
			if ((this.grid.maxPerLine > 0) && (childs.Length > this.grid.maxPerLine))
			{
				// When the children wrap into several rows, one full row width is centred
				// horizontally. Half the vertical span between the first and last child is then
				// added to y.
				newPos.x = -this.grid.cellWidth * (this.grid.maxPerLine - 1) * 0.5f;

				float height = childs[0].localPosition.y - childs[childs.Length - 1].localPosition.y;

				newPos.y = height * 0.5f;
			}
			else
			{
				// In a single row with cellWidth 100 and 3 children, the offset is -100, so x
				// positions 0, 100, 200 become -100, 0, 100.
				newPos.x = -this.grid.cellWidth * 0.5f * (childs.Length - 1);
			}
		}

		if (this.grid.arrangement == UIGrid.Arrangement.Vertical)
		{
			if ((this.grid.maxPerLine > 0) && (childs.Length > this.grid.maxPerLine))
			{
				float width = childs[0].localPosition.x - childs[childs.Length - 1].localPosition.x;

				newPos.x = width * 0.5f;

				newPos.y = this.grid.cellHeight * (this.grid.maxPerLine - 1) * 0.5f;
			}
			else
			{
				// The offset is positive because the vertical grid stacks downwards. With
				// cellHeight 50 and 3 children it is +50, so y positions 0, -50, -100 become 50,
				// 0, -50.
				newPos.y = this.grid.cellHeight * 0.5f * (childs.Length - 1);
			}
		}

		foreach (var child in childs)
		{
			child.transform.localPosition = new Vector3(child.transform.localPosition.x + newPos.x,
				child.transform.localPosition.y + newPos.y,
				child.transform.localPosition.z + newPos.z);
		}
	}
}
