using UnityEngine;

/// <summary>
/// Shows the finishing blow of the new leader after a leader change. The panel stays for
/// displayTime, the time after which DeckGroupManager hands input back, and then removes itself;
/// a change made meanwhile shows the new blow and starts the time again.
/// </summary>
public class FormationCutInPanelManagerUI : UIPanelManager
{
	public UILabel finishBlowNameLabel;
	public UILabel finishBlowDescriptionLabel;

	public float displayTime = 2f;

	/// <summary>
	/// A leader without a finishing blow has no data, and the labels are left empty.
	/// </summary>
	public void Init(SkillData finishBlowData)
	{
		finishBlowNameLabel.text = finishBlowData != null ? finishBlowData.name : string.Empty;
		finishBlowDescriptionLabel.text = finishBlowData != null ? finishBlowData.description : string.Empty;

		CancelInvoke("Close");
		Invoke("Close", displayTime);
	}

	private void Close()
	{
		sceneUI.Remove<FormationCutInPanelManagerUI>(name, 2);
	}
}
