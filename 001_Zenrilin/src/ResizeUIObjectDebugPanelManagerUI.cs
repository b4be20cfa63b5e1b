/*
 * Drives a debug panel that switches between three resize tests. Buttons Button_1 to Button_3 call
 * switchObject.SetActive with 0, 1 or 2 and set mode, and OnGUI draws that test's immediate-mode
 * buttons each GUI pass. Each test button changes a label's text, a sprite's size or objects'
 * active state, then calls Resize on that test's ResizeUIObject.
 */
using System.Collections;using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ResizeUIObjectデバック操作パネルマネージャー
/// </summary>
public class ResizeUIObjectDebugPanelManagerUI : UIPanelManager
{
	public SwitchObject switchObject;


	// 【Test1】
	public ResizeUIObject resizeUIObject1;

	public UILabel testLabel1;

	public UISprite testSprite1;


	// 【Test2】
	public ResizeUIObject resizeUIObject2;

	public UIGrid grid2;

	public GameObject[] objects;


	// 【Test3】
	public ResizeUIObject resizeUIObject3;

	public UILabel testLabel3;

	public UISprite testSprite3;



	// ボタンと紐付いてるID
	private int mode;


	#region Unity


	protected override void Awake()
	{
		base.Awake();


		// Starts on test 1 so OnGUI has buttons to draw before any panel button is pressed.
		mode = 1;
	}


	protected override void HandleButton(UIWidgetActionButton caller)
	{
		string name = caller.name;
		// Dispatches by GameObject name, so renaming a button in the scene drops it out of its
		// case.
		switch( name )
		{
		case "Button_1":
			switchObject.SetActive( 0 );			mode = 1;
			break;
		case "Button_2":
			switchObject.SetActive( 1 );			mode = 2;
			break;
		case "Button_3":
			switchObject.SetActive( 2 );			mode = 3;
			break;
		// Other buttons go to the base handler.
		default:							base.HandleButton(caller);				break;
		}
	}


	void OnGUI()
	{
		// Any mode other than 1 to 3 draws nothing.
		switch( mode )
		{
		case 1:		GUI_Button1();		break;
		case 2:		GUI_Button2();		break;
		case 3:		GUI_Button3();		break;
		}
	}


	#endregion Unity



	/// <summary>
	/// Buttons sit in 120 by 40 cells, four per row: the top row edits the label, the second row
	/// the sprite.
	/// </summary>
	public void GUI_Button1()
	{
		// 1
		if( GUI.Button(new Rect(0,  0, 120, 40), "Test1_1") )
		{
			testLabel1.text = "aaa";
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(120,  0, 120, 40), "Test1_2") )
		{
			testLabel1.text = "aaaaaaaa\nbbbbbbb";
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(240,  0, 120, 40), "Test1_3") )
		{
			testLabel1.text = "aaaaaaaa\nbbbbbbb\ncccccccc";
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(360,  0, 120, 40), "Test1_4") )
		{
			// Toggles the label so Resize is exercised with the label both present and absent.
			testLabel1.gameObject.SetActive( ! testLabel1.gameObject.activeSelf );
			resizeUIObject1.Resize();
		}



		// 2
		if( GUI.Button(new Rect(0,  40, 120, 40), "Test2_1") )
		{
			testSprite1.MakePixelPerfect();
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(120,  40, 120, 40), "Test2_2") )
		{
			testSprite1.height = 50;
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(240,  40, 120, 40), "Test2_3") )
		{
			testSprite1.height = 200;
			resizeUIObject1.Resize();
		}

		if( GUI.Button(new Rect(360,  40, 120, 40), "Test2_4") )
		{
			testSprite1.gameObject.SetActive( ! testSprite1.gameObject.activeSelf );
			resizeUIObject1.Resize();
		}

	}



	public void GUI_Button2()
	{
		if( GUI.Button(new Rect(0,  0, 120, 40), "Test1_1") )
		{
			// objects needs at least six entries; elements 4 and 5 are flipped together.
			objects[ 4 ].SetActive( ! objects[ 4 ].activeSelf );
			objects[ 5 ].SetActive( ! objects[ 5 ].activeSelf );
			// Reposition runs first so the grid lays out the toggled objects before Resize runs.
			grid2.Reposition();
			resizeUIObject2.Resize();
		}

	}



	public void GUI_Button3()
	{
		if( GUI.Button(new Rect(0,  0, 120, 40), "Test3_1") )
		{
			testLabel3.text = "aaa";
			resizeUIObject3.Resize();
		}

		if( GUI.Button(new Rect(120,  0, 120, 40), "Test3_2") )
		{
			testLabel3.text = "vvvvvvvvvvvvvvvvvvvvaaaaaaaaaaaaa";
			resizeUIObject3.Resize();
		}



		if( GUI.Button(new Rect(0,  40, 120, 40), "Test3_1") )
		{
			testSprite3.MakePixelPerfect();
			resizeUIObject3.Resize();
		}

		if( GUI.Button(new Rect(120,  40, 120, 40), "Test3_2") )
		{
			testSprite3.width = 50;
			resizeUIObject3.Resize();
		}

		if( GUI.Button(new Rect(240,  40, 120, 40), "Test3_3") )
		{
			testSprite3.width = 200;
			resizeUIObject3.Resize();
		}

	}

}
