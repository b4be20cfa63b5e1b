/*
 * Rotates a carousel of banners taken from the master data, showing one at a time with a matching
 * page dot. Init keeps only banners with place type 0 or 1, caps how many are shown at the number
 * of dot sprites, starts their image downloads and shows the first one. ButtonLeft, ButtonRight
 * and a five-second repeating timer all move dispID and redraw through UpdateView. Every move
 * restarts the timer, so a manual press delays the next automatic step by a full five seconds.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Banner;
using UnityEngine;

public class BannerChangeController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] bannerButtons;
    [SerializeField]
    private UIGridCenterOnChildren dotObjects;
    [SerializeField]
    private UISprite[] dotSprites;

    [SerializeField]
    private GameObject changeButtons;

    [SerializeField]
    private string dotOnSpriteName = "dot_slider_on";
    [SerializeField]
    private string dotOffSpriteName = "dot_slider_off";

    /// <summary>
    /// One-based index of the shown banner: 1 means bannerButtons[0]. After Init with at least one
    /// banner it stays within 1..dispMax.
    /// </summary>
    public int dispID { get; private set; }
    /// <summary>
    /// Number of banners actually shown: the smaller of the filtered banner count and
    /// dotSprites.Length.
    /// </summary>
    private int dispMax;

    private BannerViewModel[] bannerMasters;

    /// <summary>
    /// InvokeRepeating calls this by its string name, so renaming it means changing the strings in
    /// SetAutoRunInformation as well.
    /// </summary>
    public void AutoRunInformation()
    {
        ButtonRight();
    }

    public void Init()
    {
        // With no banner list, Init returns early, leaving dispMax at 0 and starting no timer.
        if (Singleton<SystemManager>.Instance.masterData.Banners == null) { return; }

        bannerMasters = (from x in Singleton<SystemManager>.Instance.masterData.Banners
                        where x.PlaceType == 0 || x.PlaceType == 1
                        select x).ToArray();

        // Example: 7 banners and 5 dots give dispMax 5, so banners past the fifth are never shown.
        // bannerButtons is indexed with the same i, so it needs at least as many entries as
        // dotSprites.
        dispMax = bannerMasters.Length <= dotSprites.Length ? bannerMasters.Length : dotSprites.Length;
        for (int i = 0; i < dotSprites.Length; i++)
        {
            if (i < dispMax)
            {
                dotSprites[i].gameObject.SetActive(true);
                bannerButtons[i].SetActive(true);

                Singleton<AsyncImageDownload>.Instance.SetAsyncImage(
                    bannerMasters[i].ImageUrl,
                    bannerButtons[i].GetComponentInChildren<UITexture>()
                );
            }
            else
            {
                dotSprites[i].gameObject.SetActive(false);
                bannerButtons[i].SetActive(false);
            }
        }
        // Repositions after the dots are toggled, so the grid lays out only the active dots.
        dotObjects.Reposition();

        dispID = 1;
        UpdateView();

        // With a single banner the arrows are hidden, but the timer still runs; each step wraps
        // back to 1, so the view does not change.
        changeButtons.gameObject.SetActive(dispMax > 1);

        SetAutoRunInformation();
    }

    public void ButtonLeft()
    {
        // Decrements first, then wraps: with dispMax 3, dispID 1 becomes 0, which is at most 0, so
        // it is set to 3.
        dispID = ((dispID -= 1) <= 0) ? dispMax : dispID;
        UpdateView();
        SetAutoRunInformation();
    }

    public void ButtonRight()
    {
        // With dispMax 3, dispID 3 becomes 4, which is over 3, so it wraps to 1.
        dispID = ((dispID += 1) > dispMax) ? 1 : dispID;
        UpdateView();
        SetAutoRunInformation();
    }

    public void UpdateView()
    {
        // Touches only the first dispMax entries, since Init already hid the rest. i + 1 is
        // compared because dispID is one-based.
        for (int i = 0; i < dispMax; i++)
        {
            if ((i + 1) == dispID)
            {
                dotSprites[i].spriteName = dotOnSpriteName;
                bannerButtons[i].SetActive(true);
            }
            else
            {
                dotSprites[i].spriteName = dotOffSpriteName;
                bannerButtons[i].SetActive(false);
            }
        }
    }

    public void SetAutoRunInformation()
    {
        // Cancels first so that repeated calls never stack several timers. The first advance comes
        // 5 seconds after this call.
        CancelInvoke("AutoRunInformation");
        InvokeRepeating("AutoRunInformation", 5.0f, 5.0f);
    }

    public void GoFoward()
    {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
        // dispID - 1 turns the one-based position into the array index.
        Singleton<AsyncImageDownload>.Instance.GoForWard(bannerMasters[dispID - 1]);
    }
}
