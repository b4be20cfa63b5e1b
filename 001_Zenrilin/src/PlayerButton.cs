using UnityEngine;

/// <summary>
/// The button of one party member below the battle field. It shows the member's icon, the turns
/// left until the member's skill can be used and whether the member leads; a tap opens the skill
/// confirmation while the player is waiting for input.
/// </summary>
public class PlayerButton : MonoBehaviour
{
	public UITexture iconTexture;
	public UILabel turnLabel;
	public GameObject arrowLeader;
	// Shown while the counter is at 0, when the skill can be used.
	public GameObject skillReady;

	private PlayerEntity _entity;

	public void SetButton(PlayerEntity entity)
	{
		_entity = entity;
		arrowLeader.SetActive(false);

		// The battle preloads the party's icon bundles, so this load comes from the cache.
		iconTexture.mainTexture = null;
		string fileName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, entity.entityData.texture_id.ToString());
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(fileName
			, (succeeded, tex) =>
			{
				iconTexture.mainTexture = tex;
			}
			, (failed, reason) =>
			{
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + entity.entityData.texture_id);
			}
			, false));
	}

	public void ArrowLeaderVisibility(bool visible)
	{
		arrowLeader.SetActive(visible);
	}

	/// <summary>
	/// With anim, the label plays its tween as the number changes.
	/// </summary>
	public void RefreshSkillTurn(int turn, bool anim)
	{
		turnLabel.text = turn.ToString();
		skillReady.SetActive(turn == 0);
		if (anim)
		{
			turnLabel.GetComponent<UIPlayTween>().Play(true);
		}
	}

	public void DisableSkillTurnAnim()
	{
		skillReady.SetActive(false);
	}

	/// <summary>
	/// The confirmation panel tells a skill that is not ready yet from one that is, so a tap opens
	/// it whatever the counter says. The player is waiting for input while the player turn is in
	/// its Wait state.
	/// </summary>
	void OnClick()
	{
		if (Singleton<TurnManager>.Instance.GetTurnState() == TurnStates.PlayerTurn && Singleton<PlayerTurnController>.Instance.GetState() == PlayerStates.Wait)
		{
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			_entity.SkillVerification();
		}
	}
}
