/*
 * Draws the combo timing gauge in NGUI space next to the targeted enemy. ComboController calls Set
 * every running frame with the band limits, and each height is converted from the target's local
 * space to world, through the deck camera to the screen, and back through the UI camera into this
 * component's local space. The just and good sprites sit at the band base with heights equal to
 * their band lengths, the bad sprite spans heights 0 to HEIGHTLIMIT, and a marker follows the
 * target's body. Hide and Show switch all the pieces together.
 */
using UnityEngine;

public class ComboHeightFeedBack : MonoBehaviour {
    public UISprite justTimming;
    public UISprite goodTimming;
    public UISprite badTimming;
    public UISprite charaPosition;
    public GameObject fx;
    public bool dontShow = false;
    private Transform _target;
    /// <summary>
    /// Starts true so that the Hide call in Awake actually deactivates the pieces, because
    /// ChangeVisibility does nothing when the value is unchanged.
    /// </summary>
    private bool _visibility = true;

	private void Awake () {
        Hide();
    }

    public void Hide() {
        ChangeVisibility(false);
    }

    public void Show() {
        ChangeVisibility(true);
    }

    public void Set(Transform target, float heightJustMiddle, RangeAttribute justRange, RangeAttribute goodRange) {
        _target = target;
        Vector3 worldCorrectScreen = WorldToNGUI(target.position);
        transform.position = new Vector3(worldCorrectScreen.x, worldCorrectScreen.y, 0f);
        // With dontShow set, the gauge still follows the target, but the sprite sizes and the
        // marker are left as they are.
        if (dontShow) { 
            return;
        }

        float justPositionInNGUI = WorldToMyNguiTransform(yPositionInTargetTransform(justRange.max)) - WorldToMyNguiTransform(yPositionInTargetTransform(justRange.min));
        DefineHeight(justTimming, justPositionInNGUI);


        DefineHeight(goodTimming, WorldToMyNguiTransform(yPositionInTargetTransform(goodRange.max)) - WorldToMyNguiTransform(yPositionInTargetTransform(goodRange.min)));
        // The bad sprite's height is the converted height of HEIGHTLIMIT itself, not a difference,
        // and it is placed at the converted height of 0.
        DefineHeight(badTimming, WorldToMyNguiTransform(yPositionInTargetTransform(ComboController.HEIGHTLIMIT)));

        Vector3 middlePosition = new Vector3(0, WorldToMyNguiTransform(yPositionInTargetTransform(heightJustMiddle)), 0);
 
        SetYposition(goodTimming, middlePosition.y);
        SetYposition(justTimming, middlePosition.y);
        SetYposition(badTimming, WorldToMyNguiTransform(yPositionInTargetTransform(0f)));
        RedBar();
    }

    /// <summary>
    /// Builds a point from the target's own local x and z plus the given y, maps it through the
    /// target's transform, and returns its world y.
    /// </summary>
    private float yPositionInTargetTransform(float Yposition) {
        return _target.TransformPoint(new Vector3(_target.localPosition.x, Yposition, _target.localPosition.z)).y;
    }

    /// <summary>
    /// Truncates to whole NGUI pixels.
    /// </summary>
    private void DefineHeight(UISprite spRenderer, float yScale) {
        spRenderer.height = (int)yScale;
    }
    private void SetYposition(UISprite spRenderer, float yPosition) {
        spRenderer.transform.localPosition = new Vector3(0, yPosition, 0);
    }

    private void ChangeVisibility(bool value) {
        if (value == _visibility) return;
        _visibility = value;
        justTimming.gameObject.SetActive(value);
        goodTimming.gameObject.SetActive(value);
        badTimming.gameObject.SetActive(value);
        charaPosition.gameObject.SetActive(value);
        fx.SetActive(value);
    }

    private float RangeLenght(RangeAttribute range) {
        return range.max - range.min;
    }

    /// <summary>
    /// Fixes world x at 0 so that only the height matters, then follows the deck-to-screen-to-UI
    /// chain and returns the y in this object's local space.
    /// </summary>
    private float WorldToMyNguiTransform(float Yvalue) {
        Vector3 target = Singleton<CameraManager>.Instance.deckCamera.WorldToScreenPoint(new Vector3(0f, Yvalue, 0f));
        return transform.InverseTransformPoint(Singleton<CameraManager>.Instance.UICamera.ScreenToWorldPoint(target)).y; 
    }

    private Vector3 WorldToNGUI(Vector3 position) {
        return Singleton<CameraManager>.Instance.UICamera.ScreenToWorldPoint(Singleton<CameraManager>.Instance.deckCamera.WorldToScreenPoint(position));
    }

    /// <summary>
    /// Moves the marker only while the gauge is visible, using the current target's body position.
    /// </summary>
    private void RedBar() {
        if (_visibility) {
            Vector3 chlaPosition = DeckGroupManager.Instance.target.bodyController.transform.position;
            Vector3 nguiPosition = WorldToNGUI(chlaPosition);
            charaPosition.transform.position = new Vector3(nguiPosition.x, nguiPosition.y, 0);
        }
    }
}
