using UnityEngine;

public class ContranctMenuList : ExtendedMonoBehaviour {

	[SerializeField]
	protected UIScrollView ScrollView;
	
	[SerializeField]
	protected UIGrid Grid;

	private UIManager parentSceneUI;

	/// <summary>
	/// Scroll position is reset on wake, so the list starts at its origin.
	/// </summary>
	protected void Awake(){
		
		parentSceneUI = GetComponentInParent<UIManager>();
		(ScrollView.GetComponentInChildren<UIScrollView>()).ResetPosition();
	}


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
