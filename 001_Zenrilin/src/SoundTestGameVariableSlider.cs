/*
 * Binds a UI slider to one sound game variable: it sends the slider value to the shared
 * SoundController and shows it on a label. Initialize sets the variable that SetSlider later uses.
 */
using UnityEngine;

public class SoundTestGameVariableSlider : MonoBehaviour {
	[SerializeField] public UISlider slider;
	[SerializeField] public UILabel label_VariableName;
	[SerializeField] public UILabel label_VariableValue;
	
	SoundConst.GameVariable _sceneMusic;

	public SoundTestGameVariableSlider (){}

	public void Initialize(SoundConst.GameVariable sceneMusic)
	{
		_sceneMusic = sceneMusic;
		label_VariableName.text = sceneMusic.ToString();
		label_VariableValue.text = slider.value.ToString();
	}

	public void SetSlider ()
	{
		Singleton<SoundController>.Instance.SetGameVariable(_sceneMusic, slider.value);
		// Shows four decimal places, so 0.5 displays as 0.5000.
		label_VariableValue.text = string.Format("{0:0.0000}", slider.value );
	}	
}
