/*
 * Confirmation window shown before a fusion. Init receives the base equip id, the selected
 * material icons and the point cost, and shows one icon per material. It resizes the background by
 * removing one grid cell of height for each row or caution line that is not needed, then starts
 * Reposition so the NGUI grids settle. Pressing Yes queues the fusion request followed by user
 * data refreshes on ServerDataController. When all of them succeed it closes the global menu,
 * stores the material character ids and changes to FusionAnimationScene. No pops two UI layers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FusionCheckPanelManager : UIPanelManager {
    [SerializeField]
    private CharacterIconTap[] icons;
    [SerializeField]
    private UISprite backGroundSprite;
    [SerializeField]
    private GameObject information;   // クラフト情報一式
    [SerializeField]
    private UIGrid iconGrid;
    [SerializeField]
    private UIGrid cautionGrid;
    [SerializeField]
    private GameObject cautionRerity_3;
    [SerializeField]
    private GameObject cautionRerity_4;
    [SerializeField]
    private GameObject cautionSale;
    [SerializeField]
    private GameObject cautionEvolution;
    [SerializeField]
    private GameObject cautionSkill;
    [SerializeField]
    private UILabel selectLabel;
    [SerializeField]
    private UILabel getPointLabel;
    [SerializeField]
    private GameObject window;

    /// <summary>
    /// Defaults are captured once in Awake so that each Init call subtracts from the original size
    /// and position, not from the result of the previous call.
    /// </summary>
    private int defaultWindowHeight;
    private float informationDefaultPosY;

    /// <summary>
    /// Kept by Init for the Yes handler, which sends baseEquipId and the materials' equip ids to
    /// the server and later publishes their character ids.
    /// </summary>
    private long baseEquipId;
    private CharacterIconTap[] selectIcons;
    private long point;

    protected override void Awake() {
        base.Awake();
        defaultWindowHeight = backGroundSprite.height;
        informationDefaultPosY = information.transform.localPosition.y;
    }

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// 表示位置の微調整
    /// グリッドなので1フレ待つと位置調整される
    /// </summary>
    /// <returns></returns>
    IEnumerator Reposition() {
        // Parks the window far off-screen while the grids lay out, so the intermediate frames are
        // not seen. The original position is restored at the end.
        var position = window.transform.localPosition;
        window.transform.localPosition = new Vector3(10000f, 10000f, 10000f);    // ここでReposition
        yield return new WaitForEndOfFrame();

        // Repositioning after WaitForEndOfFrame lets the grids see the children that Init just
        // activated or deactivated.
        iconGrid.Reposition(); 
        cautionGrid.Reposition();
        yield return null;

        // Deactivating the window for a frame and then reactivating it forces the widgets to
        // refresh with the new layout.
        window.SetActive(false);
        yield return null;

        window.SetActive(true);
        window.transform.localPosition = position; 
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
            case "Button_No":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // Pops two layers, presumably this panel and the one beneath it that opened it.
                sceneUI.Pop(2);
                break;
            case "Button_Yes":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                // Clears any earlier queue so that only this fusion request and the refreshes
                // after it run.
                Singleton<ServerDataController>.Instance.InitConnectionList();
                Singleton<ServerDataController>.Instance.AddActionListener(new FusionConnection().GetActionListenerFusion(baseEquipId, selectIcons.Select(x => x.equipChara.EquipId).ToArray()));
                var useInfo = new UserinfoConnection(); 
                ActionListener actionListenerUserBaseData = useInfo.GetActionListenerUserBaseData();
                ActionListener actionListenerUserEquipCharacterData = useInfo.GetActionListenerUserEquipCharacterData();
                ActionListener actionListenerUserPartyData = useInfo.GetActionListenerUserPartyData();
                ActionListener actionListenerUserPartyMemberData = useInfo.GetActionListenerUserPartyMemberData();

                // These four refreshes are queued after the fusion request. The success callback
                // runs only when the whole queue finishes; the error callback only logs.
                Singleton<ServerDataController>.Instance.AddActionListeners(
                    new ActionListener[] { actionListenerUserBaseData, actionListenerUserEquipCharacterData, actionListenerUserPartyData, actionListenerUserPartyMemberData },
                    () => {
                        var global = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
                        global.EndAll();
                        Singleton<SystemManager>.Instance.selectFusionCharacterIds = selectIcons.Select(x => x.equipChara.CharacterId).ToArray();
                        Singleton<SceneManager>.Instance.ChangeScene("FusionAnimationScene",true,true);
                    },
                    () => { // ネットワークエラー時
                        Debug.LogError("Connection Error");
                    }
                );
                // Nothing is sent until ExecuteThread runs the queued listeners, which is why the
                // queue is built before this call.
                StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller) {
        switch (caller.name) {
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller) {
        switch (caller.name) {
            case "":
                break;
            default:
                base.HandleToggle(caller);
                break;
        }
    }

    public void Init(long baseEquipId, CharacterIconTap[] selectIcons, long point) {
        this.baseEquipId = baseEquipId;
        this.selectIcons = selectIcons;
        this.point = point;

        //表示するキャラキターを 選択した数で表示させる。
        int i;
        // Icon slots beyond the selection count are hidden, so selections longer than the icons
        // array are cut off.
        for (i = 0; i < icons.Length; i++) {
            if (i < selectIcons.Length) {
                icons[i].gameObject.SetActive(true);
                icons[i].Init(selectIcons[i]);
            } else {
                icons[i].gameObject.SetActive(false);
            }
        }
        iconGrid.Reposition();

        // Worked example: if defaultWindowHeight is 800 and cellHeight is 100, three icons on one
        // row move the information block up by 100 and reduce the height to 700. Each hidden
        // caution line then removes another cautionGrid.cellHeight.
        var height = defaultWindowHeight;

        // 一行でおさまる場合はウィンドウの位置とサイズを微調整する
        if (selectIcons.Length <= iconGrid.maxPerLine) {
            // The two-argument Vector3 constructor sets z to 0.
            information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY + (int)iconGrid.cellHeight);
            height -= (int)iconGrid.cellHeight;
        } else {
            information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY);
        }

        // ☆3気を付けて欲しい表示 ☆4気を付けて欲しい表示の切り分け
        cautionRerity_3.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.Rarity >= 3 && x.charaMaster.Rarity < 4) != null);
        // The ☆3 caution wins: when any rarity-3 material is selected, the ☆4 caution stays hidden
        // even if rarity-4 materials are also present.
        cautionRerity_4.SetActive(!cautionRerity_3.activeSelf && selectIcons.FirstOrDefault(x => x.charaMaster.Rarity >= 4) != null);
        // The shared parent of both rarity cautions is hidden when neither applies, and then only
        // one cell is subtracted for the pair.
        cautionRerity_3.transform.parent.gameObject.SetActive(cautionRerity_3.activeSelf || cautionRerity_4.activeSelf);
        if (!cautionRerity_3.transform.parent.gameObject.activeSelf) {
            height -= (int)cautionGrid.cellHeight;
        }

        // 封印アイテム扱い素材の選択に気を付けて欲しい表示
        cautionSale.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == 83) != null);
        if (!cautionSale.gameObject.activeSelf) {
            height -= (int)cautionGrid.cellHeight;
        }

        // 進化素材の選択に気を付けて欲しい表示
        cautionEvolution.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == 82) != null);
        if (!cautionEvolution.gameObject.activeSelf) {
            height -= (int)cautionGrid.cellHeight;
        }

        // スキル強化アイテム扱い素材の選択に気を付けて欲しい表示
        cautionSkill.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == 84) != null);
        if (!cautionSkill.activeSelf) {
            height -= (int)cautionGrid.cellHeight;
        }

        //ウィンドウ背景の高さを調整
        backGroundSprite.height = height;

        // The point cost is right-aligned in a 10-character field, so 100 becomes seven spaces
        // followed by "100P".
        selectLabel.text = "選択数:" + string.Format("{0}", selectIcons.Length);
        getPointLabel.text = "消費P:" + string.Format("{0,10}", this.point) + "P";

        // Runs after the sizes are set, because the grids must reposition with the final active
        // children.
        StartCoroutine(Reposition());                   // 表示位置微調整
    }
}
