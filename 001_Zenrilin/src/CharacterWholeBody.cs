/*
 * Shows a character's whole-body view: it activates itself, displays a given texture or loads one
 * by character id, resets the pinch-zoom, and fills the name, reading, description and voice-actor
 * labels. End hides it again.
 */
using UnityEngine;

public class CharacterWholeBody : MonoBehaviour
{
    [SerializeField]
    private GameObject imageObject;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel readingLabel;
    [SerializeField]
    private UILabel descriptionLabel;
    [SerializeField]
    private UILabel cvLabel;
    [SerializeField]
    private GameObject cvIcon;

    public void Init(UnityEngine.Texture texture, Zenrilin.Core.ViewModel.Master.CharacterMasterViewModel charaMaster)
    {
        this.gameObject.SetActive(true);

        var image = imageObject.GetComponentInChildren<UITexture>();

        // With no texture passed, the image is loaded asynchronously by CharacterId and filled in
        // by the callback, after the labels below are already set.
        if (texture == null)
        {
            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<UnityEngine.Texture>("Character_Full_" + charaMaster.CharacterId,
                (string succeeded, UnityEngine.Texture tex) =>
            {
                image.mainTexture = tex;
            },
                (string failed, string reason) =>
            {
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + charaMaster.CharacterId);
            }));
        }
        else
        {
            image.mainTexture = texture;
        }
        // Position, scale and both pinch amounts are reset so a zoom from an earlier view does not
        // carry over.
        imageObject.transform.localPosition = Vector3.zero;
        imageObject.transform.localScale = Vector3.one;
        var pinchScale = imageObject.GetComponent<TBPinchToScale>();
        pinchScale.ScaleAmount = pinchScale.IdealScaleAmount = 1f;

        nameLabel.text = charaMaster.NickName;
        readingLabel.text = charaMaster.NickNameDetail;
        descriptionLabel.text = charaMaster.Desc;
        cvLabel.text = charaMaster.VoiceActorName;
    }

    public void End()
    {
        this.gameObject.SetActive(false);
    }
}
