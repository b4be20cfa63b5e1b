/*
 * Renders one backlog entry either as narration or as a named speech window, and replays its voice
 * on request.
 */
using UnityEngine;

public class StoryLogMessage : MonoBehaviour
{
    public GameObject window_narration;
    public UILabel narrationLabel;
    public GameObject narrationVoiceButton;

    public GameObject window_tark;
    public UILabel tarkLabel;
    public UILabel nameLabel;
    public GameObject tarkVoiceButton;

    private StoryLogPanelManagerUI.LogInfo log;

    // Init
    public void Init(StoryLogPanelManagerUI.LogInfo log)
    {
        this.log = log;

        // A null name selects the narration window, while an empty string still selects the speech
        // window with a blank name label.
        if (log.name == null)
        {
            window_narration.SetActive(true);
            window_tark.SetActive(false);
            narrationLabel.text = log.talkMaster.Body;
            // The replay button appears only for positive voice ids.
            narrationVoiceButton.SetActive(log.talkMaster.VoiceId > 0);
        }
        else
        {
            window_narration.SetActive(false);
            window_tark.SetActive(true);
            nameLabel.text = log.name;
            tarkLabel.text = log.talkMaster.Body;
            tarkVoiceButton.SetActive(log.talkMaster.VoiceId > 0);
        }
    }

    public void ReplayVoice()
    {
        // Uses the entry stored by Init, so Init must run before this is called.
        Singleton<SoundController>.Instance.Voice.PlayStoryVoice(log.talkMaster.StoryId, log.talkMaster.VoiceId);
    }
}
