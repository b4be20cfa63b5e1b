/*
 * Runs a two-group carousel that lets the player page through party decks with a sliding run
 * animation. Init converts master data into one EntityData array per deck, maps 2D UI anchors to
 * 3D slot positions, and loads eight characters plus an optional guest helper. PartyMove picks the
 * next or previous deck, reloads the group of four that is out of view, and starts two iTween
 * moves. The end of each tween calls complete, and once both have ended, MoveClear snaps the new
 * group onto the center slots and, after a short wait, allows the next move. Set2DTransforms must
 * run before Init, and SetGuestTransfrom and guest_id must also be set first when a helper is
 * assigned.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using Zenrilin.Core.ViewModel.User;

public class PartyDeckManager : MonoBehaviour
{
    /// <summary>
    /// Needs at least eight entries, used as two groups: 0-3 and 4-7. Each group is reloaded with a
    /// deck's members just before it slides into view.
    /// </summary>
    public  Party3DCharaEntity[] charas;
    /// <summary>
    /// Optional guest character; when null, Init and SetChara3DPos skip all guest handling.
    /// </summary>
    public  Party3DCharaEntity helper;
    /// <summary>
    /// Slots are used as three blocks of four: 0-3 is left staging, 4-7 is center and 8-11 is right
    /// staging.
    /// </summary>
    public  Party3DFormation formation;

    /// <summary>
    /// These are the objects iTween slides; PartyMove stages object 1 together with charas 0-3 and
    /// object 2 together with charas 4-7.
    /// </summary>
    public  GameObject party_game_object1;
    public  GameObject party_game_object2;

    /// <summary>
    /// Resting points for the group objects; Init moves them onto slots 2, 6 and 10, but only when
    /// a helper is assigned.
    /// </summary>
    public  Transform left_position;
    public  Transform center_position;
    public  Transform right_position;

    private enum POSTION_STATUS
    {
        LEFT,
        CENTER,
        RIGHT,
    }

    /// <summary>
    /// CENTER means group 2 is in view. LEFT and RIGHT mean group 1 is in view and group 2 last
    /// left toward that side.
    /// </summary>
    private POSTION_STATUS positon_status = POSTION_STATUS.CENTER;

    /// <summary>
    /// Number of tweens still running; each move sets it to 2 because both groups tween and each
    /// tween's end calls complete.
    /// </summary>
    private int moveing_count = 0;
    /// <summary>
    /// True while no move is running; PartyMove ignores requests while it is false, and MoveClear
    /// sets it back.
    /// </summary>
    private bool is_move_flg = true;
    /// <summary>
    /// Records which PartyMove branch ran last (0-5, or -1 before any move); MoveClear reads it to
    /// choose the group to snap into the center.
    /// </summary>
    private int move_type = -1; 

    private EntityData[] _party_entity_list;
    /// <summary>
    /// Outer index is the deck and inner index is the member; each deck needs at least four
    /// members, because groups load members 0-3.
    /// </summary>
    private EntityData[][] _party_entity_lists;

    private EntityData guest_entity;

    private JsonReader _jsonReader;

    private const string jsonFileDirectory = "JsonBDatas/";

    /// <summary>
    /// Zero-based current deck; PartyMove wraps it at both ends.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Stays -1 until set; Init passes it to the guest conversion.
    /// </summary>
    private int _guest_id = -1;

    /// <summary>
    /// UI anchors in the bottom camera's world space; Init converts them to 3D slot positions.
    /// </summary>
    private Transform[] transforms2d;

    private Transform guest_transfrom;

    /// <summary>
    /// 3D slot positions, filled in the same order as transforms2d.
    /// </summary>
    private Vector3[] pos_vecter;

	private Camera BottomCamera;
	private Camera PlayerCamera;
	
    /// <summary>
    /// Returns the array itself rather than a copy, so callers share the same deck arrays.
    /// </summary>
    public EntityData[][] party_entity_lists
    {
        get
        {
            return _party_entity_lists;
        }
    }

    public int guest_id
    {
        get
        {
            return _guest_id;
        }
        set
        {
            _guest_id = value;
        }
    }

    private void Awake()
    {        
    }

    /// <summary>
    /// Must be called before Init, which iterates these transforms.
    /// </summary>
    public void Set2DTransforms(Transform[] value)
    {
        transforms2d = value;
    }

    /// <summary>
    /// Needed before Init and SetChara3DPos whenever helper is set.
    /// </summary>
    public void SetGuestTransfrom(Transform value)
    {
        guest_transfrom = value;
    }

    /// <summary>
    /// Builds all deck data and places every character. deck_id is one-based; -1 keeps the current
    /// index, which is 0 on the first call.
    /// </summary>
    public void Init(int deck_id) {
        _party_entity_lists = new BattleDataConvert().ConvertToEntityDataFromPartyAll(SystemManager.Instance.masterData.CharacterMaster,
                                                                                                    SystemManager.Instance.masterData.CharacterSkillMaster,
                                                                                                    SystemManager.Instance.masterData.CharacterFinishBlowMaster,
                                                                                                    SystemManager.Instance.masterData.UserPartyBase,
                                                                                                    SystemManager.Instance.masterData.UserPartyMember,
                                                                                                    SystemManager.Instance.masterData.UserEquipCharacter);

		 BottomCamera = GameObject.FindWithTag("BottomUICamera").camera;
		 PlayerCamera = GameObject.FindWithTag("Player").camera;
		// Sized for twelve slots, matching the three blocks of four that formation uses.
		pos_vecter = new Vector3[12];
      int iii = 0;
      foreach (Transform t_form in transforms2d)
       {
				// Each anchor is mapped through screen space: world to screen with the bottom
				// camera, then screen to world with the player camera. The depth in front of the
				// bottom camera is reused as the depth in front of the player camera, so each 3D
				// slot lines up on screen with its 2D anchor.
				Vector3 vecter = BottomCamera.WorldToScreenPoint(t_form.position);
				pos_vecter[iii] = PlayerCamera.ScreenToWorldPoint(vecter);
				iii++;
       }
		
		// Each formation slot takes the converted position with the same index.
		for(int i = 0; i < formation._formation_list.Length; i++){
			formation._formation_list[i].transform.position = pos_vecter[i];
		}
		
		// Both groups start with the first deck's four members, so deck 0 appears whichever group
		// is shown, until deck_id picks another deck.
		EntityData[] z_party_entity_list = { _party_entity_lists[0][0],
                                                _party_entity_lists[0][1],
                                                _party_entity_lists[0][2],
                                                _party_entity_lists[0][3],
                                                _party_entity_lists[0][0],
                                                _party_entity_lists[0][1],
                                                _party_entity_lists[0][2],
                                                _party_entity_lists[0][3] };
         
        for (int i = 0; i < z_party_entity_list.Length; i++)
        {
            // 初回は１番のデータ
            charas[i].Reset();
            charas[i].Init(19, z_party_entity_list[i], EntityType.PLAYER, "Player" + i);
        }

        // Guest setup runs only when a helper is assigned; it reads guest_id, so that property
        // must be set beforehand.
        if (helper != null) {
            guest_entity = new BattleDataConvert().ConvertToEntityDataFromGuest(SystemManager.Instance.masterData.CharacterMaster,
                                                                                                       SystemManager.Instance.masterData.CharacterSkillMaster,
                                                                                                       SystemManager.Instance.masterData.CharacterFinishBlowMaster,
                                                                                                       SystemManager.Instance.masterData.UserFriends,
                                                                                                       SystemManager.Instance.masterData.QuestGuestUsers.QuestGuestUser,
                                                                                                       _guest_id);

            // The group resting points sit on slots 6, 2 and 10, which are the third slot of the
            // center, left and right blocks.
            center_position.position = pos_vecter[6];
            left_position.position = pos_vecter[2];
            right_position.position = pos_vecter[10];
            //最初は3D画面には移動しない
            helper.Init(19, guest_entity, EntityType.PLAYER, "Player9");

            // The sprite loads as a coroutine on this component, keyed by the guest's sprite id
            // converted to a string.
            StartCoroutine(helper.bodyController.characterSpriteManager.LoadSpriteFromAsset("" + guest_entity.sprite_id));
			Vector3 vecter = BottomCamera.WorldToScreenPoint(guest_transfrom.transform.position);
            // The helper is parked far outside the view until SetChara3DPos moves it.
            helper.transform.position = new Vector3(1000, 1000, 1000);
        }

        // With twelve slots this loop covers indices 0-7 and parks all eight group members out of
        // view; SetChara3DPos later brings 4-7 back.
        for (int i = 0; i < formation._formation_list.Length - 4; i++){
            charas[i].transform.position = new Vector3(1000, 1000, 1000);
        }

        // Clearing the move state here means the next PartyMove is accepted straight away.
        moveing_count = 0;
        is_move_flg = true;

        // Example: deck_id 3 gives index 2, so charas 4-7 load members 0-3 of the third deck,
        // while charas 0-3 keep deck 0 until they next slide in.
        if(deck_id != -1){
            index = deck_id - 1;
            for (int i = 4; i < 8; i++)
            {
                charas[i].Reset();
                charas[i].Init(19, _party_entity_lists[index][i - 4], EntityType.PLAYER, "Player" + i);
            }
        }
        // -1 matches no case in MoveClear.
        move_type = -1;

    }

    /// <summary>
    /// Must follow Init, which sets the cameras and slot positions. Group 2 goes onto the center
    /// slots 4-7, and group 1 stays parked.
    /// </summary>
    public void SetChara3DPos() 
    {
        if (helper != null)
        {
			// Uses the same screen-space mapping as Init, rerun so the helper matches its anchor's
			// current position.
			Vector3 vecter = BottomCamera.WorldToScreenPoint(guest_transfrom.transform.position);
			helper.transform.position = PlayerCamera.ScreenToWorldPoint(vecter);
        }
		
        for (int i = 4; i < 8; i++)
        {
            if (charas[i] != null)
            {
                charas[i].transform.position = formation._formation_list[i].transform.position;
            }
        }

    }
    /// <summary>
    /// パーティリストのIDを取得
    /// </summary>
    public List<int>[] getPartyListElement() {
        // Builds one list per deck holding each member's Element, looked up in CharacterMaster by
        // character id.
        var lists = new List<List<int>>();
        for (int i = 0; i < _party_entity_lists.Length; i++)
        {
            var list = new List<int>() ;
            for (int j = 0; j < _party_entity_lists[i].Length; j++)
            {
                // First throws InvalidOperationException if a member's character id is missing
                // from CharacterMaster.
                list.Add(SystemManager.Instance.masterData.CharacterMaster.First(x => x.CharacterId == _party_entity_lists[i][j].character_id).Element);
            }
            lists.Add(list);
        }
        return lists.ToArray();
    }

    public void PartyChange(int read_id){
        // Reloads charas from index 4 onward with deck 0 members at offset i-4, all named Player1.
        // It calls no Reset and leaves index unchanged.
        for (int i = 4; i < charas.Length; i++)
        {
            charas[i].Init(19, _party_entity_lists[0][i - 4], EntityType.PLAYER, "Player1");
        }
    }

    public int getIndex()
    {
        return index;
    }

    public int PartyMove(int type) {
        // type 1 steps to the next deck and type 0 to the previous one. Any other type, or a call
        // made while a move runs, changes nothing and returns the current index.
        if (type == 1)
        {
            Debug.Log("向き=" + POSTION_STATUS.LEFT);
            // From LEFT, group 1 is in view. Group 2 is staged at the left point, with its members
            // on slots 0-3, loaded with the next deck and slid to center, while group 1 slides
            // right.
            if (positon_status == POSTION_STATUS.LEFT && is_move_flg)
            {
                positon_status = POSTION_STATUS.CENTER; 
                party_game_object2.transform.position = left_position.position;
                charas[4].transform.position = formation._formation_list[0].transform.position;
                charas[5].transform.position = formation._formation_list[1].transform.position;
                charas[6].transform.position = formation._formation_list[2].transform.position;
                charas[7].transform.position = formation._formation_list[3].transform.position;
                move_type = 0;

                // Wraps forward: with three decks, index 2 becomes 3 and then 0.
                index += 1;
                if (index >= _party_entity_lists.Length){
                    index = 0;
                }
                for (int i = 4; i < 8; i++ )
                {
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i-4], EntityType.PLAYER, "Player" + i);
                }
                // All eight characters run facing right during the slide, including the group that
                // is leaving view.
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.right);
                    charas[i].Run();
                }

                // Both tweens below end by calling complete, so two calls are expected.
                moveing_count = 2;
                is_move_flg = false;
                // iTween sends complete to this gameObject when each one-second linear tween ends.
                iTween.MoveTo(party_game_object1, iTween.Hash("position", right_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.CENTER && is_move_flg)
            {
                positon_status = POSTION_STATUS.RIGHT; 
                party_game_object1.transform.position = left_position.position;
                charas[0].transform.position = formation._formation_list[0].transform.position;
                charas[1].transform.position = formation._formation_list[1].transform.position;
                charas[2].transform.position = formation._formation_list[2].transform.position;
                charas[3].transform.position = formation._formation_list[3].transform.position;
                move_type = 1;

                index += 1;
                if (index >= _party_entity_lists.Length){
                    index = 0;
                }
                for(int i = 0; i < 4; i++){
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i], EntityType.PLAYER, "Player" + i);
                }
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.right);
                    charas[i].Run();
                }

                moveing_count = 2;
                is_move_flg = false;
                iTween.MoveTo(party_game_object1, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", right_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.RIGHT && is_move_flg)
            {
                positon_status = POSTION_STATUS.CENTER; 
                // 0は端っこのやつ
                party_game_object2.transform.position = left_position.position;
                charas[4].transform.position = formation._formation_list[0].transform.position;
                charas[5].transform.position = formation._formation_list[1].transform.position;
                charas[6].transform.position = formation._formation_list[2].transform.position;
                charas[7].transform.position = formation._formation_list[3].transform.position;
                move_type = 2;
                
                index += 1;
                if (index >= _party_entity_lists.Length){
                    index = 0;
                }
                for (int i = 4; i < 8; i++)
                {
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i - 4], EntityType.PLAYER, "Player" + i);
                }
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.right);
                    charas[i].Run();
                }

                moveing_count = 2;
                is_move_flg = false;
                iTween.MoveTo(party_game_object1, iTween.Hash("position", right_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                
            }
        }
        else if (type == 0) {
            if (positon_status == POSTION_STATUS.RIGHT && is_move_flg)
            {
                positon_status = POSTION_STATUS.CENTER; 
                party_game_object2.transform.position = right_position.position;
                charas[4].transform.position = formation._formation_list[8].transform.position;
                charas[5].transform.position = formation._formation_list[9].transform.position;
                charas[6].transform.position = formation._formation_list[10].transform.position;
                charas[7].transform.position = formation._formation_list[11].transform.position;
                move_type = 3;
                
                // Wraps backward: from index 0 it goes to the last deck, which is 2 when there are
                // three decks.
                index -= 1;
                if (index < 0){
                    index =  _party_entity_lists.Length - 1;
                }
                for (int i = 4; i < 8; i++)
                {
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i - 4], EntityType.PLAYER, "Player" + i);
                }
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.left);
                    charas[i].Run();
                }
                moveing_count = 2;
                is_move_flg = false;
                iTween.MoveTo(party_game_object1, iTween.Hash("position", left_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.CENTER && is_move_flg)
            {
                // Group 2 is in view and leaves to the left, so group 1 is staged on the right
                // slots and reloaded.
                positon_status = POSTION_STATUS.LEFT; 
                party_game_object1.transform.position = right_position.position;
                charas[0].transform.position = formation._formation_list[8].transform.position;
                charas[1].transform.position = formation._formation_list[9].transform.position;
                charas[2].transform.position = formation._formation_list[10].transform.position;
                charas[3].transform.position = formation._formation_list[11].transform.position;
                move_type = 4;

                index -= 1;
                if (index < 0){
                    index = _party_entity_lists.Length - 1;
                }
                for(int i = 0; i < 4; i++){
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i], EntityType.PLAYER, "Player" + i);
                }
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.left);
                    charas[i].Run();
                }
                moveing_count = 2;
                is_move_flg = false;
                iTween.MoveTo(party_game_object1, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", left_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
            }
            else if (positon_status == POSTION_STATUS.LEFT && is_move_flg)
            {
                // From LEFT, group 1 is in view; group 2 is staged at the right point and reloaded
                // with the previous deck.
                positon_status = POSTION_STATUS.CENTER; 
                party_game_object2.transform.position = right_position.position;
                charas[4].transform.position = formation._formation_list[8].transform.position;
                charas[5].transform.position = formation._formation_list[9].transform.position;
                charas[6].transform.position = formation._formation_list[10].transform.position;
                charas[7].transform.position = formation._formation_list[11].transform.position;
                move_type = 5;
                
                index -= 1;
                if (index < 0){
                    index = _party_entity_lists.Length - 1;
                }
                for (int i = 4; i < 8; i++)
                {
                    charas[i].Reset();
                    charas[i].Init(19, _party_entity_lists[index][i - 4], EntityType.PLAYER, "Player" + i);
                }
                for (int i = 0; i < charas.Length; i++)
                {
                    charas[i].BodyFilp(DirectionBody.left);
                    charas[i].Run();
                }
                moveing_count = 2;
                is_move_flg = false;
                iTween.MoveTo(party_game_object1, iTween.Hash("position", left_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
                iTween.MoveTo(party_game_object2, iTween.Hash("position", center_position.position, "time", 1f, "oncomplete", "complete", "oncompletetarget", gameObject, "easeType", "linear"));
            }
        }
        Debug.Log("index = " + index);
        return index;
    }

    /// <summary>
    /// Called once per finished tween. The second call of a move brings the count to zero, sets
    /// every character idle and starts MoveClear.
    /// </summary>
    public void complete() {
        moveing_count--;
        if (moveing_count <= 0){
            // Clamped to zero so that an extra call cannot leave the count negative.
            moveing_count = 0;

            for (int i = 0; i < charas.Length; i++)
            {
                charas[i].Idle();
            }
            StartCoroutine(MoveClear());
        }
    }

    public IEnumerator MoveClear() {
        // Snaps the group that just slid in onto center slots 4-7. Moves that reloaded group 2 (0,
        // 2, 3, 5) snap charas 4-7, and moves that reloaded group 1 (1, 4) snap charas 0-3.
        switch(move_type){
            case 0:
            case 2:
            case 3:
            case 5:
                charas[4].transform.position = formation._formation_list[4].transform.position;
                charas[5].transform.position = formation._formation_list[5].transform.position;
                charas[6].transform.position = formation._formation_list[6].transform.position;
                charas[7].transform.position = formation._formation_list[7].transform.position;
                break;
            case 1:
            case 4:
                charas[0].transform.position = formation._formation_list[4].transform.position;
                charas[1].transform.position = formation._formation_list[5].transform.position;
                charas[2].transform.position = formation._formation_list[6].transform.position;
                charas[3].transform.position = formation._formation_list[7].transform.position;
                break;
            }

        // New moves stay blocked for another 0.3 seconds after the snap.
        yield return new WaitForSeconds(0.3f);

        is_move_flg = true;

         
    }

    /// <summary>
    /// True means no move is running, so PartyMove will act on a request.
    /// </summary>
    public bool GetMovingFlg()
    {
        if (is_move_flg)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    void Start()
    {
    }

	
    // Update is called once per frame
    void Update()
    {
    }

}
