/*
 * Shows one story line in a narration or speech window and types it out step by step. SetMessage
 * picks the window, records colour-tag positions in the body, and applies font size and speed. It
 * then starts ViewWords by name so that Stop can end it, and Skip and Stop act on that coroutine
 * through the shared isEnd flag. The voice button stays hidden while typing and appears afterwards
 * when the line has a voice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StorylineCellManager : MonoBehaviour
{
    UILabel messageLabel;

    public GameObject window_narration;
    public UILabel narrationLabel;
    public GameObject narrationVoiceButton;

    public GameObject window_tark;
    public UILabel tarkLabel;
    public UILabel nameLabel;
    public GameObject bubble_left;
    public GameObject bubble_right;
    public GameObject bubble_center;
    public GameObject tarkVoiceButton;

    float wait = 1.1f;
    float delay = 0.7f;

    string message;
    public bool isEnd = false;
    private Dictionary<int, int> tagInfo;
    private Dictionary<string, int> supportedTags;
    private StoryTalkMasterViewModel storyMaster;
    private GameObject voiceButton;

    private void Awake()
    {
        supportedTags = new Dictionary<string, int>();
        // Keys are patterns for [RRGGBB] and [-] tags, and the values are their lengths, 8 and 3.
        // The two patterns cannot start at the same index, so tagInfo.Add gets no duplicate keys.
        supportedTags.Add("[[][0-9A-Fa-f]{6}]", 8);
        supportedTags.Add("[[][-][]]", 3);
    }

    /**
     * メッセージをセットする
     */
    public void SetMessage(StoryTalkMasterViewModel storyMaster, string name)
    {
        this.storyMaster = storyMaster;
        
        isEnd = false;
        if (name == null)
        {
            window_narration.SetActive(true);
            window_tark.SetActive(false);

            messageLabel = narrationLabel;

            voiceButton = narrationVoiceButton;
        }
        else
        {
            window_narration.SetActive(false);
            window_tark.SetActive(true);

            SetNamePlate(nameLabel, name);

            // A bubble shows only on a side whose image is non-zero and is also the speaker. For
            // example, LeftImageId 5 with NameId 5 shows the left one.
            bubble_left.SetActive(storyMaster.LeftImageId != 0 && storyMaster.LeftImageId == storyMaster.NameId);
            bubble_right.SetActive(storyMaster.RightImageId != 0 && storyMaster.RightImageId == storyMaster.NameId);
            bubble_center.SetActive(storyMaster.CenterImageId != 0 && storyMaster.CenterImageId == storyMaster.NameId);

            messageLabel = tarkLabel;

            voiceButton = tarkVoiceButton;

        }

        // タグを検索
        tagInfo = new Dictionary<int, int>();
        foreach( string key in supportedTags.Keys ) {
            MatchCollection mc = Regex.Matches(storyMaster.Body, key);
            foreach ( Match m in mc ) {
                tagInfo.Add( m.Index, supportedTags[key] );
            }
        }
        
		messageLabel.fontSize = storyMaster.FontSize;
        // Seconds between typing steps; zero or less prints the whole line at once.
        wait = storyMaster.ViewSpeed;

        this.message = storyMaster.Body;
        voiceButton.SetActive(false);
        StartCoroutine("ViewWords");
    }

    /**
     * メッセージを1文字づつ流す処理
     */
    IEnumerator ViewWords()
    {
        int count = 0;

        if ( wait > 0f ) {

            while (count < message.Length)
            {
                // At a tag index the count skips the tag plus one more character, so tags never
                // appear half-typed. For "[FF0000]Hi", the first step shows "[FF0000]H".
                if ( tagInfo.ContainsKey(count) ) {
                    count += tagInfo[count];
                }
                count++;


                // Skip takes effect on the next step, after the current wait, and prints the full
                // message.
                if (isEnd)
                {
                    messageLabel.text = message;
                    break;
                }
                
                // The clamp covers a closing tag at the end. In "A[-]" the count goes from 1 to 5
                // and is capped at the length of 4.
                messageLabel.text = message.Substring(0, Mathf.Min(count, message.Length));

                yield return new WaitForSeconds(wait);
            }

        } else {

            messageLabel.text = message;

        }

        voiceButton.SetActive(storyMaster.VoiceId > 0);

        isEnd = true;
    }


    /**
     * 名前プレートをセットする
     */
    bool SetNamePlate(UILabel label, string name)
    {
        // An empty name hides the whole name plate, which is the label's parent; a null name never
        // reaches here because it selects narration.
        if( string.IsNullOrEmpty(name) )
        {
            label.transform.parent.gameObject.SetActive(false);
            return false;
        }

        label.transform.parent.gameObject.SetActive(true);
        label.text = name;
        return true;

    }

    public void Skip()
    {
        isEnd = true;
    }

    public void Stop()
    {
        // Once typing has ended, StopCoroutine is not called.
        if (!isEnd)
        {
            StopCoroutine("ViewWords");
        }
    }
}
