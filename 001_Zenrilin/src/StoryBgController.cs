/*
 * Sets a story background texture from a cache keyed by BgId, and skips the swap when the id
 * equals the last one set.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StoryBgController : MonoBehaviour {

    public UITextureSetter bg;

    /// <summary>
    /// Starts at 0, so a first BgId of 0 is skipped.
    /// </summary>
    private int lastBg;

    public void Set(
          StoryTalkMasterViewModel storyMaster
        , Dictionary<int, Texture> imageBgCache
        )
    {
        if (storyMaster.BgId == lastBg)
            return;

        lastBg = storyMaster.BgId;

        bg.uiTexture.mainTexture = imageBgCache[storyMaster.BgId];
    }
}
