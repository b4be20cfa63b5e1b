/*
 * Draws an immediate-mode GUI button at the screen's top-left corner, 60 by 80 by default or a
 * given size, and runs the callback when clicked.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;




public static class DebugButton
{
	private const int DefaultWidth	= 60;
	private const int DefaultHeight = 80;



	public static void OnGUI( string buttonName, Action action )
	{
		if( GUI.Button(new Rect(0, 0, DefaultWidth, DefaultHeight), buttonName) )
		{
			action.Invoke();
		}
	}

	public static void OnGUI( string buttonName, int width, int height, Action action )
	{
		if( GUI.Button(new Rect(0, 0, width, height), buttonName) )
		{
			action.Invoke();
		}
	}

}
