// Stand-in for NGUI's UILabel: keeps its text and font size; the printed size is an estimate.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public Color effectColor = Color.black;

	public string processedText { get { return text; } }

	// Each character counts as fontSize wide and each line as fontSize high; lines wider than
	// the widget wrap.
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			int perLine = Mathf.Max(1, width / Mathf.Max(1, fontSize));
			int lines = 0;
			int longest = 0;
			foreach (string line in text.Split('\n'))
			{
				lines += Mathf.Max(1, (line.Length + perLine - 1) / perLine);
				longest = Mathf.Max(longest, Mathf.Min(line.Length, perLine));
			}
			return new Vector2(longest * fontSize, lines * fontSize);
		}
	}
}
