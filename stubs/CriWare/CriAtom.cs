// Stand-in for CRI ADX2's CriAtom and CriAtomCueSheet: cue sheets are registered by name in a static table and found there; no sound data is read.
using System.Collections.Generic;
using UnityEngine;

public class CriAtom : MonoBehaviour
{
	static readonly Dictionary<string, CriAtomCueSheet> cueSheets = new Dictionary<string, CriAtomCueSheet>();

	public string acfFile;

	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile, object binder = null)
	{
		CriAtomCueSheet cueSheet = new CriAtomCueSheet();
		cueSheet.name = name;
		cueSheet.acbFile = acbFile;
		cueSheet.awbFile = awbFile;
		cueSheet.acb = new CriAtomExAcb();
		cueSheets[name] = cueSheet;
		return cueSheet;
	}

	public static void RemoveCueSheet(string name)
	{
		cueSheets.Remove(name);
	}

	/// <summary>The cue sheet's ACB, or null when no sheet of that name is registered.</summary>
	public static CriAtomExAcb GetAcb(string cueSheetName)
	{
		CriAtomCueSheet cueSheet;
		return cueSheets.TryGetValue(cueSheetName, out cueSheet) ? cueSheet.acb : null;
	}
}

public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}

/// <summary>A loaded ACB; it holds nothing here.</summary>
public class CriAtomExAcb
{
}
