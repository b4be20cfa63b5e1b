/*
 * Shows the active party's leader on the result screen and plays its win pose. Init converts the
 * active party and quest guest data into entity data, picks the leader's entity and sets up the
 * first slot with it. It then starts CharaWin, which waits for the body to finish initialising and
 * moves the character to chara_position.
 */
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel;

public class ResultCharaMannager : MonoBehaviour
{
    /// <summary>
    /// Only element 0 is used, so Init needs at least one entry.
    /// </summary>
    public Party3DCharaEntity[] charas;

    const string jsonFileDirectory = "JsonBDatas/"; // Json File Directory
    private EntityData[] _party_entity_list;
    private EntityData _leader_entity;

    // キャラクターの位置
    private Vector3 _position;
    /// <summary>
    /// CharaWin reads this as a world point of the bottom UI camera, so set it before calling Init.
    /// </summary>
    public Vector3 chara_position
    {
        get { return this._position; }
        set { this._position = value; }
    }

    Camera BottomCamera;
    Camera CharaCamera;

    private JsonReader _jsonReader;

    void Awake()
    {
    }

    void Start()
    {

    }

    public void Init()
    {
        var active_party = Singleton<SystemManager>.Instance.masterData.GetActivePartyBase();

        BattleDataConvert converter = new BattleDataConvert();
        _party_entity_list = converter.ConvertToEntityDataFromParty(
            Singleton<SystemManager>.Instance.masterData.CharacterMaster,
            Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster,
            Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster,
            Singleton<SystemManager>.Instance.masterData.GetActivePartyBase(),
            Singleton<SystemManager>.Instance.masterData.GetQuestPartyMember(Singleton<SystemManager>.Instance.selectButtleGuestId),
            Singleton<SystemManager>.Instance.masterData.GetQuestEquipCharacters(Singleton<SystemManager>.Instance.selectButtleGuestId)
        );

        // First throws if no equipped character matches the leader's equip id, or if the converted
        // party lacks that character id.
        var leaderCharacterId = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter
            .First(x => x.EquipId == active_party.LeaderEquipId)
            .CharacterId;

        _leader_entity = this._party_entity_list.First(x => x.character_id == leaderCharacterId);
        charas[0].Init(19, this._leader_entity, EntityType.PLAYER, "Player1");
        
        BottomCamera = GameObject.FindWithTag("BottomUICamera").camera;
        CharaCamera = GameObject.FindWithTag("Player").camera;
        Vector3 pos = BottomCamera.WorldToScreenPoint(_position);
        // Parks the character far off until CharaWin can place it after the body has initialised.
        charas[0].transform.position = new Vector3(1000,1000,1000); 
        StartCoroutine(CharaWin());
    }

    public IEnumerator CharaWin()
    {
        bool wait = true;
        // Loops each frame while initialized is still false.
        while (wait != charas[0].bodyController.initialized)
        {
            yield return null;
        }
        yield return charas[0].entityAnimController;
        BottomCamera = GameObject.FindWithTag("BottomUICamera").camera;
        CharaCamera = GameObject.FindWithTag("Player").camera;
        Vector3 pos = BottomCamera.WorldToScreenPoint(_position);
        // Projecting through both cameras keeps the character at the screen point where
        // chara_position appears in the bottom UI camera.
        charas[0].transform.position = CharaCamera.ScreenToWorldPoint(pos);
        charas[0].Win();
    }
}
