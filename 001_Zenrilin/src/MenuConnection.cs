/*
 * Prepares requests for the menu endpoints: nickname change, invite codes, serial codes, the
 * user's archived characters and the SNS message master. The class does not derive from
 * DefaultConnection, so it declares its own failure callback, FailedDefault, which every request
 * here uses. Replies that are kept are written to the SystemManager singleton, two into masterData
 * and the archive list onto SystemManager itself.
 */
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.UserArchive;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts;

public class MenuConnection
{
    public MenuConnection()
    {

    }
    public ActionListener GetActionListenerChangeNickName(string newNickName)
    {
        var action = new ActionListener("/menu/changenickname",
          new System.Collections.Generic.Dictionary<string, object>()
        {
             {"NewNickName",newNickName}
        }, SucessChangeNickName, FailedDefault);
        return action;
    }

    private void SucessChangeNickName(string connectionId, string result)
    {

    }

    /// <summary>
    /// Failure callback for every request in this class; it logs only the connection id, so the
    /// body in result is not logged.
    /// </summary>
    private void FailedDefault(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    public ActionListener GetActionListenerGetInvite()
    {
        var action = new ActionListener("/menu/getinvitecode",
          new System.Collections.Generic.Dictionary<string, object>(),
          SucessGetInvite, FailedDefault);
        return action;
    }

    private void SucessGetInvite(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<InviteCodeViewModel>>(result);
        // Stores the parsed invite-code object on masterData; no try/catch surrounds it, so a
        // parse exception leaves the previous value in place.
        Singleton<SystemManager>.Instance.masterData.InviteCodeViewMode = resultData.AppData;
    }
	public ActionListener GetActionListenerInputInviteCode(string inputCode)
    {
		var action = new ActionListener("/menu/InputInviteCode",
			new Dictionary<string, object>()
			{
			{"InviteCode", inputCode},
			},
			SucessInputInviteCode, FailedDefault);
		return action;
    }
	private void SucessInputInviteCode(string connectionId, string result)
    {
       
    }

    public ActionListener GetActionListenerInputSerialCode(string serial)
    {
        var action = new ActionListener("/menu/inputserialcode",
           new Dictionary<string, object>()
        {
            {"SerialCode", serial},
        }, SucessInputSerialCode, FailedDefault);
        return action;
    }

    private void SucessInputSerialCode(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<BookCharacterViewModel>>(result);
        UnityEngine.Debug.Log(result);
    }
    
    private void SucessChangeDevice(string connectionId, string result)
    {
       
    }

    public ActionListener GetActionListenerUserArchiveCharacters()
    {
        // Sends an empty parameter dictionary; the reply handler below keeps only the book
        // numbers.
        var action = new ActionListener("/menu/getbookcharacter",
            new Dictionary<string, object>()
            {
			},
            SucessUserArchiveCharacters, FailedDefault);
        return action;
    }

    private void SucessUserArchiveCharacters(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<BookCharacterViewModel>>(result);
        // Sizes a new long array to the count of BookNumbers and copies into it, so SystemManager
        // keeps its own array, stored on SystemManager directly rather than on masterData. A null
        // BookNumbers throws from Count() before anything is assigned.
        Singleton<SystemManager>.Instance.UserArchiveCharacterIds = new long[resultData.AppData.BookNumbers.Count()];
        resultData.AppData.BookNumbers.CopyTo(Singleton<SystemManager>.Instance.UserArchiveCharacterIds, 0);
    }
    
    public ActionListener GetActionListenerGetSnsMessageMaster(ZenrilinCode.TargetSNS targetSns)
    {
        var action = new ActionListener("/menu/getsnsmessagemaster",
            new Dictionary<string, object>()
            {
                {"TargetSns", (int)targetSns}
            },
          SucessGetSnsMessageMaster, FailedDefault);
        return action;
    }

    private void SucessGetSnsMessageMaster(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<SnsMessageMasterViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.SnsMessageMaster = resultData.AppData;
    }
}
