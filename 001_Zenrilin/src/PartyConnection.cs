/*
 * Prepares the party requests: selling characters by equip id and saving changed party setups.
 * Both requests use SuccessPartySale and FailedPartySale, which only log the raw result, so
 * nothing from either reply is stored.
 */
using Zenrilin.Core.ViewModel.User;
using Assets.Common.Scripts.Util;
using System.Linq;

public class PartyConnection
{
    public PartyConnection()
    {

    }
 
    public ActionListener GetActionListenerPartySale(long[] equipIds)
    {
        // Unlike the other requests, the parameters here are an array of dictionaries, one per
        // equip id, each holding a single EquipId entry; for ids {5, 9} that is two dictionaries.
        // An empty input yields an empty array, and a null input throws from Select.
        return new ActionListener("/party/saleusercharacter",
                                  equipIds.Select(x =>
                                                  {
                                                      var dic = new System.Collections.Generic.Dictionary<string, object>();
                                                      dic.Add("EquipId", x);
                                                      return dic;
                                                  }).ToArray()
                                  , SuccessPartySale, FailedPartySale);

    }

    /// <summary>
    /// パーティ売却・編成変更成功時
    /// </summary>
    /// <param name="connectionId"></param>
    /// <param name="result"></param>
    private void SuccessPartySale(string connectionId, string result)
    {
        UnityEngine.Debug.Log("result " + result);
    }

    private void FailedPartySale(string connectionId, string result)
    {
        UnityEngine.Debug.Log("result " + result);
    }

    public ActionListener GetActionListenerPartyChange(
        UserPartyBaseViewModel[] userPartyBase, 
        UserPartyMemberViewModel[] userPartyMember)
    {
        // The party-base and member arrays are flattened into two lists of dictionaries, nested in
        // one dictionary under the UpdateUserPartyBase and UpdatePartyMember keys, so both changes
        // travel in a single listener.
        var above = new System.Collections.Generic.Dictionary<string, object>();
        var UpdateUserPartyBase = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
        
        foreach(UserPartyBaseViewModel data in userPartyBase)
        {
            var dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("PartyId", data.PartyId);
            dic.Add("UsingFlg", data.UsingFlg);
            dic.Add("LeaderEquipId", data.LeaderEquipId);
            dic.Add("PassiveSkillId", data.PassiveSkillId);
            UpdateUserPartyBase.Add(dic);
        }

        var UpdatePartyMember = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();

        foreach(UserPartyMemberViewModel data in userPartyMember)
        {
            var dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("PartyId", data.PartyId);
            dic.Add("PositionId", data.PositionId);
            dic.Add("EquipId", data.EquipId);
            UpdatePartyMember.Add(dic);
        }
        
        above.Add("UpdateUserPartyBase", UpdateUserPartyBase);
        above.Add("UpdatePartyMember", UpdatePartyMember);

        var action = new ActionListener("/party/changeuserparty",
        above
        , SuccessPartySale, FailedPartySale);
        
        return action;
    }
}
