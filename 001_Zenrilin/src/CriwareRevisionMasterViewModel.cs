/*
 * Serializable record naming a group, a name and an integer revision.
 */
using System;

[Serializable]
public class CriwareRevisionMasterViewModel
{
	public CriwareRevisionMasterViewModel()
	{
	}

	public string GroupId { get; set; }
	public string Name { get; set; }
	public int Revision { get; set; }
}
