/*
 * Fills one event link button from its view model. It always sets the button text. When the
 * balloon type is nonzero, it also shows a three-part balloon and sizes the balloon sprite to fit
 * the labels that hold text.
 */
using UnityEngine;

public class CollectionEventDynamicButton : MonoBehaviour
{
    [SerializeField] private UILabel buttonLabel;
    [SerializeField] private GameObject balloonObject;
    [SerializeField] private UISprite balloonSprite;
    [SerializeField] private UILabel balloonLabelLeft;
    [SerializeField] private UILabel balloonLabelCenter;
    [SerializeField] private UILabel balloonLabelRight;

	public EventButtonMasterViewModel collectionButton;

	public void Init(EventButtonMasterViewModel collectionButton)
    {
        this.collectionButton = collectionButton;
        this.buttonLabel.text = collectionButton.ButtonText;

        // Balloon type 0 hides the balloon and returns, so the three balloon labels keep whatever
        // text they had.
        if (0 == collectionButton.BalloonType)
        {
            this.balloonObject.SetActive(false);
			return;
        }

        this.balloonObject.SetActive(true);
        this.balloonLabelLeft.text = collectionButton.BalloonLeft;
        this.balloonLabelCenter.text = collectionButton.BalloonCenter;
        this.balloonLabelRight.text = collectionButton.BalloonRight;

        // Labels left empty add no width. For example, widths 40, 0 (empty) and 30 make a total of
        // 70, and with 20 added the sprite is 90 wide.
        var left = string.Empty != this.balloonLabelLeft.text ? this.balloonLabelLeft.width : 0;
        var center = string.Empty != this.balloonLabelCenter.text ? this.balloonLabelCenter.width : 0;
        var right = string.Empty != this.balloonLabelRight.text ? this.balloonLabelRight.width : 0;

        var total = left + center + right;
        this.balloonSprite.width = total + 20;
    }
}
