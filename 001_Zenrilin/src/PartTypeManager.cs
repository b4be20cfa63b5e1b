/*
 * Animates two plates of element icons that slide past each other when the party page changes.
 * element_list holds one list of element numbers per party, and index picks the list shown.
 * setIndex must be called before Init and before each PartTypeMove. A move refreshes the incoming
 * plate's four sprites, snaps that plate to the off-screen side, and tweens both plates with
 * iTween over one second. Each tween calls complete when it finishes, and no new move starts until
 * both have reported.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartTypeManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// In CENTER, part_types2 is the centered plate, and the code starts in CENTER. RIGHT means
    /// part_types1 is centered with part_types2 to its right; LEFT means part_types1 is centered
    /// with part_types2 to its left.
    /// </summary>
    enum POSTION_STATUS
    {
        LEFT,
        CENTER,
        RIGHT,
    }

    public GameObject part_types1;
    public GameObject part_types2;

    // 移動中の数
    private int moveing_count = 0;

    private POSTION_STATUS positon_status = POSTION_STATUS.CENTER;

    [SerializeField]
    private Transform left_position;
    [SerializeField]
    private Transform center_position;
    [SerializeField]
    private Transform right_position;

    // 属性番号たち
    private List<int>[] element_list;
    private int index;

    /// <summary>
    /// Entries 0 to 3 are refreshed whenever part_types1 is brought in, and entries 4 to 7 whenever
    /// part_types2 is, each from the four elements of the current party.
    /// </summary>
    public UISprite[] sprite = new UISprite[8];

    // 初期化
    public void Init(List<int>[] elements)
    {
        element_list = elements;
        // Both halves get the same four values. The sprite name is "0" followed by the number, so
        // 3 gives "03" and 12 gives "012". Each list needs at least four entries.
        sprite[0].spriteName = ("0" + element_list[index][0]);
        sprite[1].spriteName = ("0" + element_list[index][1]);
        sprite[2].spriteName = ("0" + element_list[index][2]);
        sprite[3].spriteName = ("0" + element_list[index][3]);
        sprite[4].spriteName = ("0" + element_list[index][0]);
        sprite[5].spriteName = ("0" + element_list[index][1]);
        sprite[6].spriteName = ("0" + element_list[index][2]);
        sprite[7].spriteName = ("0" + element_list[index][3]);
    }

    public void setIndex(int idx)
    {
        index = idx;
    }

    /// <summary>
    /// 移動命令
    /// </summary>
    /// <param name="type">0：右、1：左</param>
    public void PartTypeMove(int type)
    {
        // Type 1 always brings the incoming plate in from left_position and sends the other plate
        // to right_position; type 0 mirrors this. Any other value, or a call made while a move is
        // running, does nothing.
        if (type == 1)
        {
            if (positon_status == POSTION_STATUS.LEFT
                && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.CENTER;
                // part_types2 is snapped to the left before its tween so that it slides in from
                // that side. Both LEFT and RIGHT lead back to CENTER, with part_types2 entering.
                part_types2.transform.position = left_position.position;
                moveing_count = 2;   // 移動時間：移動命令
                for (int i = 4; i < 8; i++)
                {
                    // Refreshes part_types2's sprites from the current index before the plate
                    // reaches the middle.
                    sprite[i].spriteName = ("0" + element_list[index][i - 4]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", right_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.CENTER
                && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.RIGHT;
                // From CENTER, part_types1 is the plate off screen, so it is snapped left and
                // brought in while part_types2 leaves to the right.
                part_types1.transform.position = left_position.position;
                moveing_count = 2;  // 移動時間：移動命令
                for (int i = 0; i < 4; i++)
                {
                    sprite[i].spriteName = ("0" + element_list[index][i]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", right_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.RIGHT
                && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.CENTER;
                part_types2.transform.position = left_position.position;
                moveing_count = 2;  // 移動時間：移動命令
                for (int i = 4; i < 8; i++)
                {
                    sprite[i].spriteName = ("0" + element_list[index][i - 4]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", right_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
        }
        else if (type == 0)
        {
            if (positon_status == POSTION_STATUS.RIGHT
                 && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.CENTER;
                // Mirror of the type 1 case: the incoming part_types2 starts at right_position and
                // part_types1 exits to the left.
                part_types2.transform.position = right_position.position;
                moveing_count = 2;  // 移動時間：移動命令
                for (int i = 4; i < 8; i++)
                {
                    sprite[i].spriteName = ("0" + element_list[index][i - 4]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", left_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.CENTER
                 && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.LEFT;
                // part_types1 enters from the right and part_types2 leaves to the left, ending in
                // LEFT.
                part_types1.transform.position = right_position.position;
                moveing_count = 2;  // 移動時間：移動命令
                for (int i = 0; i < 4; i++)
                {
                    sprite[i].spriteName = ("0" + element_list[index][i]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", left_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.LEFT
                 && moveing_count == 0)
            {
                positon_status = POSTION_STATUS.CENTER;
                part_types2.transform.position = right_position.position;
                moveing_count = 2;  // 移動時間：移動命令
                for (int i = 4; i < 8; i++)
                {
                    sprite[i].spriteName = ("0" + element_list[index][i - 4]);
                }
                iTween.MoveTo(part_types1, iTween.Hash(
                    "position", left_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
                iTween.MoveTo(part_types2, iTween.Hash(
                    "position", center_position.position,
                    "time", 1.0f,
                    "oncomplete", "complete",
                    "oncompletetarget", this.gameObject,
                    "easeType", "linear"));
            }
        }
    }

    // 移動終了後のカウントを減らす
    public void complete()
    {
        // iTween calls this through oncomplete once per finished tween. After both tweens finish,
        // the count reaches 0 and moves unlock. The clamp keeps any extra calls from driving the
        // count negative.
        moveing_count--;
        if (moveing_count <= 0)
        {   // ロック解除
            moveing_count = 0;
        }
    }
}
