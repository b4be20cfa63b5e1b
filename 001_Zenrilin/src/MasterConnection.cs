/*
 * Prepares requests for the game's master-data endpoints and, when a request succeeds, parses the
 * JSON reply and stores its payload on the shared SystemManager singleton's masterData. Each
 * public method pairs an endpoint path and a parameter dictionary with one private success handler
 * and with FailedData, which this class takes from DefaultConnection, and hands the resulting
 * ActionListener back to the caller. Only the story request carries a parameter. Handlers unwrap
 * ContentResponse<T>.AppData: most assign it as is, the character and skill handlers copy it into
 * a freshly sized array, and the song handler rewrites names first. Some handlers catch and log
 * every exception, while others let it leave the handler.
 */
using System.Linq;
using Assets.Common.Scripts.Master.ViewModel.Story;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.Master;
using UnityEngine;

/// <summary>
/// マスター接続
/// </summary>
public class MasterConnection : DefaultConnection
{
    /// <summary>
    /// キャラマスターデータ取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerCharacterMaster()
    {
        return new ActionListener("/master/getcharactermaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessCharacterMasterData, FailedData);
    }
    /// <summary>
    /// Success callback for the character request; connectionId is not read, and result is the raw
    /// JSON body, parsed as a ContentResponse wrapping a CharacterMasterViewModel array.
    /// </summary>
    private void SuccessCharacterMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<CharacterMasterViewModel[]>>(result);
            // Allocates an array of exactly AppData's length and copies into it, so masterData
            // holds a separate array from the response's; a 40-element reply gives a new 40-slot
            // array. If AppData is null, Count() throws before the assignment, so the previous
            // CharacterMaster stays in place and the catch only logs.
            Singleton<SystemManager>.Instance.masterData.CharacterMaster = new CharacterMasterViewModel[resultData.AppData.Count()];
            resultData.AppData.CopyTo(Singleton<SystemManager>.Instance.masterData.CharacterMaster, 0);
        }
        catch (System.Exception e)
        {
            // Any parse or copy failure goes to Unity's error log and is swallowed, so no
            // exception leaves this callback.
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// スキルマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerSkillMaster()
    {
        // Same pattern as the character request: an empty parameter dictionary, with the reply
        // going to SuccessSkillMasterData.
        return new ActionListener("/master/getcharacterskillmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessSkillMasterData, FailedData);
    }
    private void SuccessSkillMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<CharacterSkillMasterViewModel[]>>(result);
            // Copies into a new array sized by Count() as in the character handler, leaving
            // CharacterSkillMaster unchanged when AppData is null.
            Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster = new CharacterSkillMasterViewModel[resultData.AppData.Count()];
            resultData.AppData.CopyTo(Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster, 0);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 必殺技マスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerFinishBlowMaster()
    {
        return new ActionListener("/master/getcharacterfinishblowmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessFinishBlowMasterData, FailedData);
    }
    private void SuccessFinishBlowMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<CharacterFinishBlowMasterViewModel[]>>(result);
            // Unlike the two handlers above, stores the deserialized array itself without copying,
            // so a null AppData is stored as null.
            Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// ストーリーマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerGetStoryAndCharacterMaster(int storyId)
    {
        // The only request in this class with a non-empty parameter dictionary.
        var action = new ActionListener("/master/getstoryandcharactermaster", new System.Collections.Generic.Dictionary<string, object>()
        {
            { "StoryId", storyId }
        }, SuccessGetStoryAndCharacterMaster, FailedData);
        return action;
    }
    private void SuccessGetStoryAndCharacterMaster(string connectionId, string result)
    {
        // The reply holds a single StoryInfoMasterViewModel, not an array. This handler has no
        // try/catch, so a deserialization or null-response exception is not caught here.
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<StoryInfoMasterViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.StoryData = resultData.AppData;
    }

    /// <summary>
    /// 進化マスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerEvolutionMaster()
    {
        var action = new ActionListener("/master/getevolutionmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetEvolutionMaster, FailedData);
        return action;
    }
    private void SuccessGetEvolutionMaster(string connectionId, string result)
    {
        // Logs the raw JSON before parsing, so the body is visible even when deserialization then
        // throws; as in the story handler, nothing here catches that exception.
        Debug.Log("check result = " + result);
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<EvolutionMasterViewModel[]>>(result);
        Singleton<SystemManager>.Instance.masterData.EvolutionMaster = resultData.AppData;
    }

    /// <summary>
    /// パッシブマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerPassiveSkillMaster()
    {
        var action = new ActionListener("/master/getpassiveskillmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetPassiveSkillMaster, FailedData);
        return action;
    }
    private void SuccessGetPassiveSkillMaster(string connectionId, string result)
    {
        Debug.Log("result = " + result);
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<PassiveSkillMasterViewModel[]>>(result);
        // Stores the array directly, with no copy and no exception handling.
        Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster = resultData.AppData;
    }

    /// <summary>
    /// 楽曲マスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerSongMaster()
    {
        var action = new ActionListener("/master/getsongmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetSongMaster, FailedData);
        return action;
    }
    private void SuccessGetSongMaster(string connectionId, string result)
    {
        Debug.Log("result = " + result);
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<SongMasterViewModel[]>>(result);
        var convertItem = new Assets.Common.Scripts.Core.ConvertItem();

		// Each song name is passed through ConvertItem.ConvertSymbol and written back into the
		// same response objects before the array is stored, so the names this handler stores are
		// the converted ones. A null AppData makes the foreach throw, and nothing here catches it,
		// so SongMaster keeps its previous value.
		foreach(SongMasterViewModel item in resultData.AppData){
			item.Name = convertItem.ConvertSymbol(item.Name);
		}

        Singleton<SystemManager>.Instance.masterData.SongMaster = resultData.AppData;

    }

    /// <summary>
    /// アニメーションセットマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerAnimationSetMaster()
    {
        var action = new ActionListener("/master/getanimationsetmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetAnimationSetMaster, FailedData);
        return action;
    }
    private void SuccessGetAnimationSetMaster(string connectionId, string result)
    {
        // The animation-set and telop handlers parse and store AppData directly, with no exception
        // handling.
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<AnimationSetMasterViewModel[]>>(result);
        Singleton<SystemManager>.Instance.masterData.AnimationSetMaster = resultData.AppData;
    }

    /// <summary>
    /// テロップマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerTelopMaster()
    {
        var action = new ActionListener("/master/gettelopmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetTelopMaster, FailedData);
        return action;
    }
    private void SuccessGetTelopMaster(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<TelopMasterViewModel[]>>(result);
        Singleton<SystemManager>.Instance.masterData.TelopMaster = resultData.AppData;
    }
    /// <summary>
    /// キャラクター会話マスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerCharacterTalkMaster()
    {
        return new ActionListener("/master/getcharactertalkmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessCharacterTalkMasterData, FailedData);
    }
    private void SuccessCharacterTalkMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<CharacterTalkMasterViewModel[]>>(result);
            // Stores the array directly, unlike the character and skill handlers; failures are
            // logged and swallowed.
            Singleton<SystemManager>.Instance.masterData.CharacterTalkMasterViewModel = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// ガチャマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerGachaMaster()
    {
        return new ActionListener("/master/getgachamaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGachaMasterData, FailedData);
    }
    private void SuccessGachaMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<GachaMasterViewModel[]>>(result);
            Singleton<SystemManager>.Instance.masterData.GachaMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// クエストワールドマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerQuestWorldMaster()
    {
        return new ActionListener("/master/getquestworldmaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessQuestWorldMasterData, FailedData);
    }
    private void SuccessQuestWorldMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestWorldMasterViewModel[]>>(result);
            // The quest world, area and stage masters come from three separate requests and land
            // in three separate masterData fields; each handler logs and swallows its own failure.
            Singleton<SystemManager>.Instance.masterData.QuestWorldMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// クエストエリアマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerQuestAreaMaster()
    {
        return new ActionListener("/master/getquestareamaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessQuestAreaMasterData, FailedData);
    }
    private void SuccessQuestAreaMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestAreaMasterViewModel[]>>(result);
            Singleton<SystemManager>.Instance.masterData.QuestAreaMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// クエストステージマスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerQuestStageMaster()
    {
        return new ActionListener("/master/getqueststagemaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessQuestStageMasterData, FailedData);
    }
    private void SuccessQuestStageMasterData(string connectionId, string result)
    {
        try
        {
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestStageMasterViewModel[]>>(result);
            Singleton<SystemManager>.Instance.masterData.QuestStageMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 標準基礎マスター取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerGameStandardMaster()
    {
        return new ActionListener("/master/getgamestandardmaster3", new System.Collections.Generic.Dictionary<string, object>(), SuccessGameStandardMasterData, FailedData);
    }
    private void SuccessGameStandardMasterData(string connectionId, string result)
    {
        try
        {
            // The reply is parsed as one GameStandardMaster3ViewModel object, not an array, and
            // assigned whole.
            var resultData = JsonUtil.DeserializeJsonData<ContentResponse<GameStandardMaster3ViewModel>>(result);
            Singleton<SystemManager>.Instance.masterData.GameStandardMaster = resultData.AppData;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }


    /// <summary>
    /// 課金マスター取得
    /// </summary>
    /// <returns></returns>
	public ActionListener GetActionListenerGetPurchaseCrystalMaster()
	{
		var action = new ActionListener("/master/GetCurrentPurchaseCristalMaster", new System.Collections.Generic.Dictionary<string, object>(), SuccessGetPurchaseCristalMaster, FailedData);
		return action;
	}
	
	private void SuccessGetPurchaseCristalMaster(string connectionId, string result)
	{
		// This handler has no try/catch and logs the parsed AppData before storing it directly.
		var resultData = JsonUtil.DeserializeJsonData<ContentResponse<PurchaseCristalMasterViewModel[]>>(result);
		Debug.Log("response = " + resultData.AppData);
		Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster = resultData.AppData;
    }

}
