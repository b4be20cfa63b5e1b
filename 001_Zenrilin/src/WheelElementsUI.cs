using UnityEngine;

/// <summary>
/// The element wheel of the battle screen. elementCenterPosition holds the centre of each
/// element's segment, by element - 1. The pause panel hides the wheel and leaving the pause shows
/// it again.
/// </summary>
public class WheelElementsUI : Singleton<WheelElementsUI>
{
	public Transform[] elementCenterPosition;

	public GameObject wheel;

	public void Show()
	{
		wheel.SetActive(true);
	}

	public void Hide()
	{
		wheel.SetActive(false);
	}

	public bool GetIsShowing()
	{
		return wheel.activeSelf;
	}
}
