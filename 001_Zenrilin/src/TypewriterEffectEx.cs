/*
 * Reveals a label's text one character at a time. WriterStart captures the label's processed text
 * and clears it. Update then adds one character whenever the current delay has run out, and calls
 * the completion callback once the whole text is shown.
 */
using System;

using UnityEngine;


[RequireComponent(typeof(UILabel))]
public class TypewriterEffectEx : MonoBehaviour
{
	public int charsPerSecond = 20;

	public float delayOnPeriod;

	public float delayOnNewLine;

	public UIScrollView scrollView;

	private UILabel mLabel;

	private string mText;

	private int mOffset;

	private float mNextChar;

	public bool isWriter = false;

	private Action completeAction = null;
	
	private void Awake()
	{
		this.mLabel = base.GetComponent<UILabel>();
	}

	public void WriterStart(Action action = null)
	{
		this.mOffset = 0;

		this.isWriter = true;

		this.mText = this.mLabel.processedText;

		this.completeAction = action;

		this.mLabel.text = string.Empty;
	}

	public void WriterSkip()
	{
		// Update reveals up to offset+1 characters, so the whole text appears on the next tick and
		// completion follows on the tick after.
		this.mOffset = this.mText.Length - 1;
	}

	private void Update()
	{
		if (this.isWriter && this.mNextChar <= RealTime.time)
		{
			if (this.mOffset < this.mText.Length)
			{
				this.charsPerSecond = Mathf.Max(1, this.charsPerSecond);

				// With the default 20 chars per second this is 0.05s. A '.' with delayOnPeriod 0.5
				// then waits 0.55s before the next character.
				float delayTime = 1f / charsPerSecond;

				char chr = this.mText[this.mOffset];

				if (chr == '.')
				{
					// A "..." ellipsis is shown at once and paused for three periods, instead of
					// being revealed in three separate steps.
					if (this.mOffset + 2 < this.mText.Length && this.mText[this.mOffset + 1] == '.' && this.mText[this.mOffset + 2] == '.')
					{
						delayTime += this.delayOnPeriod * 3f;
						this.mOffset += 2;
					}
					else
					{
						delayTime += this.delayOnPeriod;
					}
				}
				else if (chr == '!' || chr == '?')
				{
					delayTime += this.delayOnPeriod;
				}
				else if (chr == '\n')
				{
					delayTime += this.delayOnNewLine;
				}

				// Moves the offset past any NGUI markup at this position, so a tag is never shown
				// half-written.
				NGUIText.ParseSymbol(this.mText, ref this.mOffset);

				this.mNextChar = RealTime.time + delayTime;

				this.mLabel.text = this.mText.Substring(0, ++this.mOffset);
			}
			else
			{
				this.isWriter = false;

				if (completeAction != null)
					completeAction();
			}
		}
	}
}
