/*
 * Drives a party-selection page: it keeps working copies of the user's party members and party
 * base records, lets the player step through party numbers with wrapping left and right buttons,
 * and redraws the shown party's number, dot indicator, member icons, cost, stat totals,
 * finish-blow and passive skill. Init must run first, because the display and edit methods read
 * the arrays and deckMax it fills. Exchange and ChangePassiveSkill edit only the working copies.
 * IsPartyInfoChanged compares those copies with masterData, and ConnectionPartyChange sends them
 * to the server and queues a re-fetch of the party data.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System.Linq;

/// <summary>
/// Only Init, ButtonLeft and ButtonRight are virtual, so subclasses can hook navigation and setup
/// but not the redraw or the edit methods.
/// </summary>
public class ButtonPartyChange : MonoBehaviour {

    /// <summary> 選択パーティ番号 </summary>
    public int deckID { get; protected set; }
    /// <summary> パーティ枠最大数 </summary>
    public int deckMax { get; protected set; }
    /// <summary> パーティcost </summary>
    public int cost { get; protected set; }
    /// <summary> パーティ編成情報 </summary>
    public UserPartyMemberViewModel[] userPartys { get; protected set; }
    /// <summary> パーティ基礎情報 </summary>
    public UserPartyBaseViewModel[] partyBase { get; protected set; }
    /// <summary> あの人</summary>
    public UserEquipCharacterViewModel[] deckEquips { get; protected set; }

    /// <summary> パーティキャラ表示情報 </summary>
    [SerializeField]
    protected PartyCharacters partyCharacters;
    [SerializeField]
    protected UILabel partyIDLavel;
    [SerializeField]
    protected UILabel costLavel;
    /// <summary>
    /// UpdateView indexes the first deckMax entries, so this array needs at least deckMax sprites.
    /// </summary>
    [SerializeField]
    protected UISprite[] dotSprites;
    [SerializeField]
    protected string dotOnSpriteName = "dot_slider_on";
    [SerializeField]
    protected string dotOffSpriteName = "dot_slider_off";

    [SerializeField]
    protected UILabel hpLabel;
    [SerializeField]
    protected UILabel attackLabel;
    [SerializeField]
    protected UILabel defenceLabel;
    /// <summary>ゲストキャラ</summary>
    [SerializeField]
    protected PartyCharactersIconBase guestCharacter;

    [SerializeField]
    protected UILabel leaderSkillNameLabel;
    [SerializeField]
    protected UILabel leaderSkillInfoLabel;
    [SerializeField]
    protected UITexture passiveSkillIconTexture;
    [SerializeField]
    protected UILabel passiveSkillNameLabel;
    [SerializeField]
    protected UILabel passiveSkillDescLabel;

    /// <summary>
    /// 初期化(パーティページが表示される都度呼ばれる)
    /// </summary>
    /// <param name="initDeckID">表示パーティ番号初期化.指定がない場合は使用中のパーティを表示</param>
    public virtual void Init(int initDeckID = -1)
    {
        // 現在の編成情報で上書き
        userPartys = new UserPartyMemberViewModel[SystemManager.Instance.masterData.UserPartyMember.Length];
        for (var i = 0; i < userPartys.Length; i++)
        {
            // Each element is stored as the result of Copy(). IsPartyInfoChanged later compares
            // these by index with the same masterData array, so their order has to stay as built
            // here.
            userPartys[i] = SystemManager.Instance.masterData.UserPartyMember[i].Copy();
        }

        // 現在のパーティ基礎情報で上書き
        partyBase = new UserPartyBaseViewModel[SystemManager.Instance.masterData.UserPartyBase.Length];
        for (var i = 0; i < partyBase.Length; i++)
        {
            // This array is filled the same way, and IsPartyInfoChanged compares it by index with
            // UserPartyBase.
            partyBase[i] = SystemManager.Instance.masterData.UserPartyBase[i].Copy();
        }

        // パーティ番号が指定されていない場合は現在の使用パーティを表示させる
        if (initDeckID == -1)
        {
            // Falls back to party 1 when no base record has UsingFlg set; if several have it set,
            // the first in array order wins.
            deckID = partyBase.FirstOrDefault(x => x.UsingFlg) != null ? partyBase.First(x => x.UsingFlg).PartyId : 1;
        }
        else
        {
            deckID = initDeckID;
        }


        // ドットカウンターを初期化
        deckMax = SystemManager.Instance.masterData.UserBase.MaxPartyNum;
        for (var i = 0; i < dotSprites.Length; i++)
        {
            // Example: with deckMax 3 and five dot sprites, dots 0 to 2 are shown and dots 3 and 4
            // are hidden.
            dotSprites[i].gameObject.SetActive(i + 1 <= deckMax);
        }

        UpdateView();
    }

    /// <summary>
    /// 左ボタンを押したとき
    /// </summary>
    public virtual void ButtonLeft()
    {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
        // The value is decremented first and then wrapped: with deckMax 3, deckID 1 becomes 0,
        // which is at most 0, so it wraps to 3; deckID 2 simply becomes 1.
        deckID = (--deckID) <= 0 ? deckMax : deckID;
        UpdateView();
    }
    /// <summary>
    /// 右ボタンを押したとき
    /// </summary>
    public virtual void ButtonRight()
    {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
        // With deckMax 3, deckID 3 becomes 4, which exceeds 3, so it wraps to 1.
        deckID = (++deckID) > deckMax ? 1 : deckID;
        UpdateView();
    }

    /// <summary>
    /// 表示更新
    /// </summary>
    public void UpdateView()
    {
        // パーティ番号表示更新
        partyIDLavel.text = "パーティ" + deckID;
        // ドットカウンター更新
        for (var i = 0; i < deckMax; i++)
        {
            // Only the dot whose 1-based number equals deckID gets the on sprite; for example,
            // deckID 2 lights index 1.
            dotSprites[i].spriteName = (i + 1) == deckID ? dotOnSpriteName : dotOffSpriteName;
        }

        // パーティキャラ表示更新
        deckEquips = GetDeckEquipsCharacters();
        // deckEquips is refreshed before anything else, because the cost and stat loop below and
        // UpdateFinishBlow both read it.
        partyCharacters.ChangeParty(deckEquips);

        // 現在表示しているパーティを使用中にする
        foreach (var data in partyBase)
        {
            // Marks the shown party as in use, but only in the working copy; masterData is not
            // touched here.
            data.UsingFlg = (data.PartyId == deckID);
        }

        // パーティcost取得
        var charaMasters = SystemManager.Instance.masterData.CharacterMaster;
        cost = 0;
        var hp = 0;
        var atk = 0;
        var heal = 0;
        foreach (var equipChara in deckEquips)
        {
            // A member whose CharacterId has no master entry adds neither cost nor stats. Cost
            // comes from the master record, while HP, attack and heal come from the equip record.
            var m = charaMasters.FirstOrDefault(x => x.CharacterId == equipChara.CharacterId);
            if (m != null)
            {
                cost += m.Cost;
                hp += equipChara.Hp;
                atk += equipChara.Attack;
                heal += equipChara.Heal;
            }

        }
        // Shows used cost against allowed cost; for example, members costing 8, 10 and 12 give
        // "COST 30/" followed by MaxPartyCost. Nothing here stops the total from exceeding the
        // limit.
        costLavel.text = "COST " + cost + "/" + SystemManager.Instance.masterData.UserBase.MaxPartyCost;


        // ゲストキャラを加算
        if(guestCharacter != null)
        {
            // The guest adds to HP, attack and heal but not to cost. This requires
            // guestCharacter.equipCharacter to be set whenever a guest component is assigned.
            hp += guestCharacter.equipCharacter.Hp;
            atk += guestCharacter.equipCharacter.Attack;
            heal += guestCharacter.equipCharacter.Heal;
        }

        SetParameterValue(hpLabel, hp);
        SetParameterValue(attackLabel, atk);
        // The third label is fed the summed Heal value.
        SetParameterValue(defenceLabel, heal);

        UpdateFinishBlow();

        // パッシブスキル
        UpdatePassiveSkill();

    }
    /// <summary>
    /// キャラクター情報を取得
    /// </summary>
    /// <returns></returns>
    protected UserEquipCharacterViewModel[] GetDeckEquipsCharacters()
    {
        var com = new System.Collections.Generic.List<UserEquipCharacterViewModel>();

        // 編成情報取得
        var deckPartyMember = userPartys.Where(x => x.PartyId == deckID).OrderBy(x => x.PositionId).ToArray();

        // Members of the shown party are sorted by PositionId, so index 0 of the result is
        // position 1. UpdateFinishBlow reads index 0, and PartyCharacters maps index i to
        // positionId i + 1.
        for (var i = 0; i < deckPartyMember.Length; i++)
        {
            // 所持キャラ情報取得
            com.Add(SystemManager.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == deckPartyMember[i].EquipId));
        }

        return com.ToArray();
    }

    private void SetParameterValue(UILabel label, int value)
    {
        // A null label is skipped, so a layout can leave any of the stat labels unassigned.
        if (label != null)
        {
            label.text = string.Format("{0}", value);
        }
    }

    /// <summary>
    /// リーダースキル情報更新
    /// </summary>
    private void UpdateFinishBlow()
    {

        // Nothing happens unless both labels are assigned. When they are, deckEquips must hold at
        // least one member and each First lookup must find a match, or LINQ First throws
        // InvalidOperationException.
        if (leaderSkillNameLabel != null && leaderSkillInfoLabel != null)
        {
            var chatacterId = deckEquips[0].CharacterId;
            var charaMaster = SystemManager.Instance.masterData.CharacterMaster.First(x => x.CharacterId == chatacterId);
            var finishBlowData = SystemManager.Instance.masterData.CharacterFinishBlowMaster.First(x => x.FinishBlowId == charaMaster.FinishBlowId);

            leaderSkillNameLabel.text = finishBlowData.Name;
            leaderSkillInfoLabel.text = finishBlowData.Desc;
        }
    }

    /// <summary>
    /// パッシブスキル情報更新
    /// </summary>
    private void UpdatePassiveSkill()
    {
        // The skill is read from the working partyBase, so a value set by ChangePassiveSkill is
        // displayed before it has been sent.
        var passiveSkillId = partyBase.First(x => x.PartyId == deckID).PassiveSkillId;
        var passiveSkillMaster = SystemManager.Instance.masterData.PassiveSkillMaster.First(x => x.PassiveSkillId == passiveSkillId);

        if (passiveSkillIconTexture != null)
        {
            // Clearing the texture first keeps the previous party's icon from showing while the
            // new one loads.
            passiveSkillIconTexture.mainTexture = null;
            // The icon is loaded asynchronously by a coroutine on this component, and the success
            // callback assigns the texture whenever loading finishes.
            StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Item_Music_" + passiveSkillMaster.IconId,
                (string succeeded, Texture tex) =>
                {
                    passiveSkillIconTexture.mainTexture = tex;
                },
                (string failed, string reason) =>
                {
                    // On failure the icon stays empty and only an error is logged.
                    Debug.LogError(failed + ":" + reason + " AsssetBundleError Music " + passiveSkillMaster.IconId);
                }
            ));
        }

        if (passiveSkillNameLabel != null)
        {
            passiveSkillNameLabel.text = passiveSkillMaster.Name;
        }

        if (passiveSkillDescLabel != null)
        {
            passiveSkillDescLabel.text = passiveSkillMaster.Desc;
        }
    }

    /// <summary>
    /// パッシブスキル
    /// </summary>
    /// <param name="passiveSkillId">設定するパッシブスキルID</param>
    public void ChangePassiveSkill(int passiveSkillId)
    {
        var partyInfo = partyBase.First(x => x.PartyId == deckID);
        // Changes only the shown party's working record; ConnectionPartyChange sends it later.
        partyInfo.PassiveSkillId = passiveSkillId;

        UpdatePassiveSkill();
    }

    /// <summary>
    /// キャラクター置き換え
    /// </summary>
    /// <param name="targetCharacter">リストから外す装備</param>
    /// <param name="changeCharacter">リストに加える装備</param>
    public void Exchange(UserEquipCharacterViewModel targetCharacter, UserEquipCharacterViewModel changeCharacter)
    {
        // 変更対象の装備
        var dPartyMember = userPartys.First(x => x.PartyId == deckID && x.EquipId == targetCharacter.EquipId);
        // 変更する対象の装備
        var cPartyMember = userPartys.FirstOrDefault(x => x.PartyId == deckID && x.EquipId == changeCharacter.EquipId);
        // パーティ編集
        dPartyMember.EquipId = changeCharacter.EquipId;
        // If the incoming equip is already in this party, the two slots swap. For example, target
        // A at position 1 and incoming B at position 3 end with B at position 1 and A at position
        // 3. Otherwise the target slot just takes the new equip.
        if (cPartyMember != null)
        {
            cPartyMember.EquipId = targetCharacter.EquipId;
        }
        // リーダー編集
        if (dPartyMember.PositionId == 1)
        {
            var partyInfo = partyBase.First(x => x.PartyId == deckID);
            // The leader record follows position 1. Here the target slot was position 1, so its
            // new equip becomes LeaderEquipId.
            partyInfo.LeaderEquipId = dPartyMember.EquipId;
        }
        else
        {
            if (cPartyMember != null)
            {
                // The target was not the leader but the incoming equip was. After the swap,
                // position 1 holds the target's equip, which becomes the leader.
                if (cPartyMember.PositionId == 1)
                {
                    var partyInfo = partyBase.First(x => x.PartyId == deckID);
                    partyInfo.LeaderEquipId = cPartyMember.EquipId;
                }
            }
        }
    }

    /// <summary>
    /// 変更があったかどうかの判定
    /// </summary>
    /// <returns></returns>
    public bool IsPartyInfoChanged()
    {
        // Compares element by element, relying on both arrays still lining up with masterData as
        // Init built them; the first element that differs ends the scan with true.
        for (var i = 0; i < userPartys.Length; i++)
        {
            if (!userPartys[i].Equal(SystemManager.Instance.masterData.UserPartyMember[i]))
            {
                return true;
            }
        }

        for (var i = 0; i < partyBase.Length; i++)
        {
            if (!partyBase[i].Equal(SystemManager.Instance.masterData.UserPartyBase[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// パーティを切り替える通信
    /// </summary>
    /// <param name="success">通信成功時の処理</param>
    /// <param name="failed">通信失敗時の処理</param>
    public void ConnectionPartyChange(System.Action success, System.Action failed)
    {

        // パーティ基礎情報を上書き
        foreach (var data in partyBase)
        {
            // Repeats UpdateView's flag update so that the partyBase being sent names the shown
            // party as in use.
            data.UsingFlg = (data.PartyId == deckID);
        }

        // Clears any queued requests before these are added.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        var partyConnection = new PartyConnection();
        // The party change request carries no callbacks. Success and failed are attached to the
        // re-fetch of party and member data queued after it.
        Singleton<ServerDataController>.Instance.AddActionListener(
            partyConnection.GetActionListenerPartyChange(partyBase, userPartys),
            null,
            null
            );

        // 再取得
        var userConnection = new UserinfoConnection();
        // ユーザーパーティ情報を取得
        Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[] {
            userConnection.GetActionListenerUserPartyData(),
            userConnection.GetActionListenerUserPartyMemberData()},
            success,
            failed
        );

        // 通信を遅延させると通信状態が表示されず、ユーザー入力を受け付けてしまうので
        // 遅延を0に。
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
    }
}
