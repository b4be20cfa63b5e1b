/*
 * Previews skill effects from the character skill master. Init gathers every skill ID and shows
 * the first one; the arrow buttons move through the list with wraparound and update the ID and
 * name labels. The four effect buttons read one of four effect names for the current skill and
 * load that prefab from Resources under Effects. Before the new instance is placed under the
 * Effect object, any earlier instances tagged ToDestroy are destroyed. SelectSkill moves the index
 * to the ID shown in id_label when that ID is in the list.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using UnityEngine;

/// <summary>
/// エフェクトデバッグ用 UIPanelManager
/// </summary>
public class EffectDebugPanelManager : UIPanelManager
{
    //--------------private変数--------------//
    private int[] skill_ids;            //スキルID配列
    /// <summary>
    /// Current position in skill_ids. ChangeEffect wraps it into range, and SetEffect reads it.
    /// </summary>
    private int skill_ids_index;        //使うスキルのインデックス

    //--------------public変数--------------//
    public UILabel id_label;             //スキルID表示用
    public UILabel info_skill_name;
    public UILabel info_skill_effect;
    /// <summary>
    /// Parent for spawned effect instances; each instance is placed at its local origin.
    /// </summary>
    public GameObject Effect;           //エフェクト移動用オブジェクト
    public Camera eff_camera;

    //--------------------------------------//

    protected override void Awake()
    {
	}

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
	}

    public void Init()
    {
        // One entry per master row, in master order, so a skill ID repeated in the master appears
        // more than once.
        skill_ids = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster.Select(x => x.SkillId).ToArray();
        skill_ids_index = 0;
        
        // Passed by reference so that any wraparound correction is stored back in the field.
        ChangeEffect(ref skill_ids_index);
    }

    public void SetEffect(int type)
    {
        string effstr = string.Empty;
        // Types 0 to 3 pick the Eff1 to Eff4 column of the first master row for the current skill
        // ID; any other type leaves effstr empty.
        switch (type)
        {
            case 0:
                effstr = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster
                    .Where(x => x.SkillId == skill_ids[ skill_ids_index ]).Select(x => x.Eff1).ToArray()[0];
                break;
            case 1:
                effstr = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster
                    .Where(x => x.SkillId == skill_ids[ skill_ids_index ]).Select(x => x.Eff2).ToArray()[0];
                break;
            case 2:
                effstr = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster
                    .Where(x => x.SkillId == skill_ids[ skill_ids_index ]).Select(x => x.Eff3).ToArray()[0];
                break;
            case 3:
                effstr = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster
                    .Where(x => x.SkillId == skill_ids[ skill_ids_index ]).Select(x => x.Eff4).ToArray()[0];
                break;
        }


        GameObject effPrefab = Resources.Load("Effects/" + effstr) as GameObject;
        // When no prefab loads, the previous effect and the effect label stay as they are.
        if (effPrefab != null)
        {
            AllDestroy();
            GameObject effect = Instantiate(effPrefab) as GameObject;
            Transform effectTransform = effect.transform;
            effectTransform.gameObject.SetActive(true);
            // Setting transform.parent keeps the world position, so localPosition is zeroed
            // afterwards to move the effect to Effect's origin.
            effectTransform.gameObject.transform.parent = Effect.transform;
            effectTransform.gameObject.transform.localPosition = Vector3.zero;

            // The prefab is expected to carry UnSpawnEffectTimer. It is disabled on this instance,
            // and the tag set below marks the instance for the next AllDestroy.
            UnSpawnEffectTimer usetEffect = effectTransform.gameObject.GetComponent<UnSpawnEffectTimer>();
            usetEffect.enabled = false;
            effectTransform.gameObject.tag = "ToDestroy";

            info_skill_effect.text = "Eff: " + effstr;
        }
    }

    private void AllDestroy()
    {
        // FindGameObjectsWithTag returns active objects only, so inactive tagged objects are left
        // in place.
        GameObject[] effs = GameObject.FindGameObjectsWithTag("ToDestroy");

        foreach (GameObject obj in effs)
        {
            Destroy(obj);
        }
    }

    private void ChangeEffect(ref int index)
    {
        // Wraps one step past either end: with 10 IDs, -1 becomes 9 and 10 becomes 0.
        if (index < 0)
        {
            index = skill_ids.Length - 1;
        }
        else if (index > (skill_ids.Length - 1))
        {
            index = 0;
        }

        //ID表示
        id_label.text = skill_ids[index].ToString();
        //名前表示
        int skill_id = skill_ids[index];
        // First would throw if no row matched, but skill_ids comes from this same master.
        info_skill_name.text = "スキル名: " + Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster
            .First(x => x.SkillId == skill_id).Name;
    }
    /// <summary>
    /// スキルIDを指定の数字に合わせる
    /// </summary>
    public void SelectSkill()
    {
        //入力の数字が使えるスキルの数の中にあるか調べる
        int[] sId = skill_ids.Select((skill_id, index) => new { index, skill_id }).Where(skill_id => skill_id.skill_id == int.Parse(id_label.text)).Select(skill_id => skill_id.index).ToArray();
        // The label text is parsed as the ID to find, and int.Parse throws on non-numeric text.
        // The first matching position is used, and an unknown ID leaves the index unchanged.
        if (sId.Length > 0)
        {
            skill_ids_index = sId[0];
        }
    }

    /// <summary>
    /// ボタンが押下された時の処理を登録する必要がある場合はこちらをオーバーライドしてください<br/>
    /// 　*登録していない名称のボタンが押た場合の処理は、ロジックの最下部にあるbase.HandleButtonにて処理されます<br/>
    /// </summary>
    /// <param name="caller">MonoBehaviourFlowControllerから受け取ったオブジェクト</param>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        // The arrows move the index by one and let ChangeEffect wrap it. Each effect button maps
        // to a column from 0 to 3, and any unknown name goes to base.
        switch (caller.name)
        {
            //検索ボタン
            case "SelectButton":
                SelectSkill();
                return;

            case "Eff1_Button":
                SetEffect(0);
                return;

            case "Eff2_Button":
                SetEffect(1);
                return;

            case "Eff3_Button":
                SetEffect(2);
                return;

            case "Eff4_Button":
                SetEffect(3);
                return;

            case "IndexButton_Right":
                skill_ids_index++;
                ChangeEffect(ref skill_ids_index);
                return;

            case "IndexButton_Left":
                skill_ids_index--;
                ChangeEffect(ref skill_ids_index);
                return;
        }
        base.HandleButton(caller);
    }

    /// <summary>
    /// Only an empty name returns without calling base; every other slider goes to
    /// base.HandleSlider.
    /// </summary>
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                return;
            default:
                break;
        }
        base.HandleSlider(caller);
    }

    /// <summary>
    /// Same pattern as HandleSlider: only an empty name skips base.
    /// </summary>
    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                return;
            default:
                break;
        }
        base.HandleToggle(caller);
    }
}
