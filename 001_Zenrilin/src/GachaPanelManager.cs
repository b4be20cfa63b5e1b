/*
 * Test panel that buys one draw of a fixed gacha when Button_Gacha is pressed and shows the first
 * drawn character id in a label. The server reply arrives on a callback and is stored in
 * ResultString, which Update copies into the label every frame.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Api;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts.Util;

public class GachaPanelManager : UIPanelManager {
    private UILabel _label;

    private string ResultString { get; set; }

    protected override void Awake()
    {
    }

    private void Start()
    {
        // Start runs before the first Update, so the label is found before Update writes to it.
        _label = GameObject.Find("Label").GetComponent<UILabel>();
    }

    private void Update()
    {
        _label.text = ResultString;
    }


    /// <summary>
    /// Handle the button, based on the name of the button invoked
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleButton( UIWidgetActionButton caller )
    {
        switch ( caller.name ) {
            case "Button_Gacha":
                ExecuteNormalGacha();
            break;

            default:
                base.HandleButton( caller );
                break;
        }
    }




    /// <summary>
    /// ガチャ実行処理
    /// </summary>
    private void ExecuteNormalGacha()
    {
        // パラメーター
        var _parameter = new Dictionary<string, object>
        {
            {"GachaId", 100 },
            {"ExecuteNum", 1 }
        };

        // Posts GachaId 100 with ExecuteNum 1 to the gacha buy path on the authentication domain;
        // failures are ignored and leave the label unchanged.
        Singleton<SystemManager>.Instance.connector.Post(
            Singleton<SystemManager>.Instance.UserSetting.DomainAuthentication + "/gacha/gacha/buy",
            _parameter,
            ( _connectionId, _result ) => {
                // 成功
                var r = JsonUtil.DeserializeJsonData<GachaResponse>(_result);
                // Only the first drawn id is kept; First throws if DrewCharacterIds is empty.
                ResultString = r.AppData.DrewCharacterIds.First().ToString();
                return;
            },
            ( _connectionId, _result ) => {
                // 失敗
                return;
			}
			);
    }


    //////////////////////////////////////////////////////////////////////////////
    protected override void HandleSlider( UIWidgetActionSlider caller )
    {
        switch ( caller.name ) {
            // Controls with an empty name are consumed here; all others go to the base handler.
            case "":
                break;

            default:
                base.HandleSlider( caller );
                break;
        }
    }


    //////////////////////////////////////////////////////////////////////////////
    protected override void HandleToggle( UIWidgetActionToggle caller )
    {
        switch ( caller.name ) {
            case "":
                break;

            default:
                base.HandleToggle( caller );
                break;
        }
    }

    //////////////////////////////////////////////////////////////////////////////
    // Json Response
    public class GachaResponse
    {
        /// <summary>
        /// Shape of the JSON reply; only AppData.DrewCharacterIds is read.
        /// </summary>
        public Data AppData;
        public string LastNotification;
        public int Code;
        public string Message;
        public class Data
        {
            public int[] DrewCharacterIds;
        }
    }

}
