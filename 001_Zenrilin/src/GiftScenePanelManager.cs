/*
 * A panel that handles buttons, sliders and toggles. For each, a control with an empty name is
 * consumed and every other control is passed to the base class handler. Awake, Start and Update
 * have empty bodies.
 */
using UnityEngine;

using Zenrilin.Core.ViewModel.Gacha;

public class GiftScenePanelManager : UIPanelManager
{
	// Use this for initialization
	protected override void Awake() {}
    void Start() {}
    // Update is called once per frame
    void Update () {}

    // ボタンが押されたときに呼び出される
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // An unnamed control returns here and never reaches base.HandleButton. The same
            // pattern is used for sliders and toggles below.
            case "":
                return;
            default:
                break;
        }

        // 未知の入力なので親に処理をブン投げる
        base.HandleButton(caller);
    }

    // スライダー入力を受け取ったときに呼び出される
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                return;
            default:
                break;
        }

        // 未知の入力なので親に処理をブン投げる
        base.HandleSlider(caller);
    }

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
