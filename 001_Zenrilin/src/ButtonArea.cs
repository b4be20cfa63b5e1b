/*
 * Fills one quest-area button from master data: it counts the area's cleared user quests against
 * its stage count, and shows the ratio as a fill bar, a "cleared/total" label and new or clear
 * markers. The icon loads asynchronously from the asset bundle cache on the system manager's
 * coroutine. A bonus notice appears when a user quest in the area has stage bonuses.
 */
using System;
using System.Linq;
using UnityEngine;

public class ButtonArea : MonoBehaviour
{
    const string ICON_IMAGE_PATH = "Textures/Quest/Area/Icon/";

    [SerializeField]
    UISprite newSprite;
    [SerializeField]
    GameObject clearSprite;
    [SerializeField]
    UITexture iconTexture;
    [SerializeField]
    UILabel nameLabel;
    [SerializeField]
    UISprite achievementSprite;
    [SerializeField]
    UILabel achievementLabel;
    [SerializeField]
    GameObject bonusObject;
    [SerializeField]
    UILabel descLabel;

    public QuestAreaMasterViewModel area
    {
        get;
        private set;
    }

    public void Init(QuestAreaMasterViewModel master)
    {
        area = master;
        var count = Singleton<SystemManager>.Instance.masterData.UserQuest.Count(x => x.WorldId == master.WorldId && x.AreaId == master.AreaId && x.IsClear);
        var allCount = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.Count(x => x.WorldId == master.WorldId && x.AreaId == master.AreaId);
        nameLabel.text = area.Name;

        // Blanked first so no stale icon shows until the load callback sets it.
        iconTexture.mainTexture = null;
        Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("QuestIcon_AreaIcon_" + master.IconId, (succeeded, tex) =>
        {
            iconTexture.mainTexture = tex;
        },(failed,reason)=>{
            Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon "+ master.IconId);
        }, false));
        // For example, 3 cleared of 4 stages gives a fill of 0.75 and the label "3/4".
        achievementSprite.fillAmount = (float)count / allCount;
        achievementLabel.text = count + "/" + allCount;
        // True once the cleared count reaches the stage total, for example 4 of 4.
        var active = count >= allCount;
        newSprite.gameObject.SetActive(!active);
        clearSprite.gameObject.SetActive(active);

        // 発生中であれば色々表示
        if (Singleton<SystemManager>.Instance.masterData.UserQuest.Any(x => x.AreaId == master.AreaId && x.StageBonuses.Any()))
        {
            descLabel.text = "ボーナス発生中!!";
            bonusObject.SetActive(true);
        }
    }
}
