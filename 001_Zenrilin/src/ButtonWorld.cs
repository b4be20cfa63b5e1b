/*
 * Fills one world button in the world list with its name, icon, clear progress and a bonus notice,
 * all read from the shared master and user quest data. Init also caches the world so the panel's
 * click handler can read it from the button.
 */
using UnityEngine;
using System.Linq;

public class ButtonWorld : MonoBehaviour
{
	private const string ICON_IMAGE_PATH = "Textures/Quest/World/Icon/";

	[SerializeField]
	private GameObject newSprite = null;
	// clear済みのときアクティベート
	[SerializeField]
	private GameObject clearSprite = null;

	//ワールドアイコン
	[SerializeField]
	private UITexture iconTexture = null;
	// ワールド名表示ラベル
	[SerializeField]
	private UILabel nameLabel = null;
	// 達成数・割合ゲージ
	[SerializeField]
	private UISprite achievementSprite = null;
	// 達成数・割合ラベル
	[SerializeField]
	private UILabel achievementLabel = null;

	[SerializeField]
	private GameObject bonusObject = null;
	// desc表示ラベル
	[SerializeField]
	private UILabel descLabel = null;

	// 自身のworldをキャッシュする
	public QuestWorldMasterViewModel world { get; private set; }

	public void Init(QuestWorldMasterViewModel master)
	{
		world = master;
		var achievement = Singleton<SystemManager>.Instance.masterData.UserQuest.Count (x => x.WorldId == master.WorldId && x.IsClear);
		var achievementAll = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.Where(x => x.WorldId == master.WorldId).Count();

		nameLabel.text = master.Name;
		// The texture is cleared before the asynchronous load so a reused button does not keep the
		// old icon. The coroutine runs on the SystemManager object, not on this button.
		iconTexture.mainTexture = null;
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("QuestIcon_WorldIcon_" + master.IconId
			, (succeeded, tex) =>
			{
				iconTexture.mainTexture = tex;
			}
		, (failed, reason) =>
			{
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + master.IconId);
			}
		, false));
		// Progress is the number of cleared user quests over all master stages of the world; for
		// example, 3 cleared of 12 gives a gauge of 0.25 and the text 3/12.
		achievementSprite.fillAmount = (float)achievement / (float)achievementAll;
		achievementLabel.text = achievement.ToString() + "/" + achievementAll.ToString();

		if (achievement >= achievementAll)
		{
			newSprite.gameObject.SetActive (false);
			clearSprite.gameObject.SetActive (true);
		}
		else
		{
			newSprite.gameObject.SetActive (true);
			clearSprite.gameObject.SetActive (false);
		}
		
		// The bonus text and object are only switched on, never off, here.
		if (Singleton<SystemManager>.Instance.masterData.UserQuest.Any (x => x.WorldId == master.WorldId && x.StageBonuses.Any())) 
		{
			descLabel.text = "ボーナス発生中!!";
			bonusObject.SetActive (true);
		}
	}
}
