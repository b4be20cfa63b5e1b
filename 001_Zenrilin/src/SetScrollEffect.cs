/*
 * On start, sets a UIScrollView on the same object to momentum-and-spring dragging.
 */
using UnityEngine;

public class SetScrollEffect : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		UIScrollView scV = gameObject.GetComponent<UIScrollView>();
		if( scV != null ){
			scV.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		}
	}

}
