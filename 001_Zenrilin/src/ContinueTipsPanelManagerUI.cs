/*
 * Shows a random tip after a battle and lets the player return to the quest scene. Init must run
 * before the labels hold anything. It reloads and parses the tips JSON from Resources on every
 * call and fills both labels from one entry.
 */
using Assets.Common.Scripts;
using Assets.Common.Scripts.Util;
using System;
using UnityEngine;

public class ContinueTipsPanelManagerUI : UIPanelManager
{
	/// <summary>
	/// Holds one record of the tips JSON. Type is parsed but not read in this class.
	/// </summary>
	public class TipsMaster
	{
		public int Type;

		public string Title;

		public string Text;
	}

	private const string MAMSTER_PATH = "AssetBundle/JsonDatas/Tips/Tips";

	public ContinueTipsPanelManagerUI.TipsMaster[] tips_masters;

	[SerializeField]
	private UILabel title_label;

	[SerializeField]
	private UILabel tips_label;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init()
	{
		// If no asset exists at this path, Resources.Load returns null and the next line throws
		// when it reads text.
		TextAsset textAsset = Resources.Load<TextAsset>("AssetBundle/JsonDatas/Tips/Tips");
		this.tips_masters = JsonUtil.DeserializeJsonDataArray<ContinueTipsPanelManagerUI.TipsMaster>(textAsset.text);
		// The int overload of Random.Range excludes its upper bound, so 5 tips give an index from
		// 0 to 4. An empty array makes index 0 out of range.
		int num = UnityEngine.Random.Range(0, this.tips_masters.Length);
		this.title_label.text = this.tips_masters[num].Title;
		this.tips_label.text = this.tips_masters[num].Text;
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "QuestButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Singleton<GameplayController>.Instance.HideContinueTips();
			// Same quest-scene return as ContinuePanelManagerUI's Retire, except this panel hides
			// itself first rather than popping the loss panel.
			Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Stage;
			Singleton<SystemManager>.Instance.openQuestPanelId = Singleton<SystemManager>.Instance.selectStage.AreaId;
			Singleton<SceneManager>.Instance.ChangeScene("QuestScene", true, true, null, null, true);
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleToggle(caller);
	}
}
