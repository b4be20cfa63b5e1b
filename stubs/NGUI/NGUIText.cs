// Stand-in for NGUI's NGUIText: recognises the label markup ([-], [b], [i], [u], [s], [sub], [sup], [url=...], [c], colours and their closing tags).
public static class NGUIText
{
	// When a tag starts at index, moves index past it and returns true.
	public static bool ParseSymbol(string text, ref int index)
	{
		if (text == null || index < 0 || index + 2 >= text.Length || text[index] != '[') return false;
		int end = text.IndexOf(']', index + 1);
		if (end < 0) return false;
		string tag = text.Substring(index + 1, end - index - 1);
		if (!IsTag(tag)) return false;
		index = end + 1;
		return true;
	}

	static bool IsTag(string tag)
	{
		switch (tag)
		{
			case "-":
			case "b": case "/b":
			case "i": case "/i":
			case "u": case "/u":
			case "s": case "/s":
			case "sub": case "/sub":
			case "sup": case "/sup":
			case "/url":
			case "c": case "/c":
				return true;
		}
		if (tag.StartsWith("url=")) return true;
		if (tag.Length != 6 && tag.Length != 8) return false;
		foreach (char ch in tag)
		{
			if (!System.Uri.IsHexDigit(ch)) return false;
		}
		return true;
	}
}
