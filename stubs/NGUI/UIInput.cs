// Stand-in for NGUI's UIInput: keeps the typed value; text is its older name.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
