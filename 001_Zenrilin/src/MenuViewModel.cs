/*
 * Holds a menu item's id, title, body text and sprite name. MenuType copies these values onto its
 * labels and its sprite.
 */
using UnityEngine;

public class MenuViewModel : MonoBehaviour
{
	public MenuViewModel(int id, string title, string text, string spritename)
	{
		MenuId = id;
		TitleMsg = title;
		TextMsg = text;
		SpriteName = spritename;
	}

	public int MenuId { get; set; }
	public string TitleMsg { get; set; }
	public string TextMsg { get; set; }
	public string SpriteName { get; set; }
}
