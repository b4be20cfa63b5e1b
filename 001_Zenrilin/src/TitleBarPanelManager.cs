/*
 * Title bar panel with a title label and optional left and right buttons. Callers supply each
 * button's action and sprite through the setters. HandleButton plays a back or push sound, then
 * invokes the stored action.
 */
using UnityEngine;
using System;

public class TitleBarPanelManager : UIPanelManager {

    public UILabel titleName;
    public GameObject leftButton;
    public GameObject rightButton;

    public UIAtlas globalAtlas;

    public System.Action rightButtonAction{ get; private set; }
    public System.Action leftButtonAction{ get; private set; }

    protected override void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update( )
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Left":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                // The stored action is called with no null check, so SetLeftButton must be called
                // before this button is pressed.
                leftButtonAction();
            break;
            case "Button_Right":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                rightButtonAction();
            break;
            default:
                base.HandleButton(caller);
            break;

        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch(caller.name)
        {
            case "":
            break;
            default:
                base.HandleSlider(caller);
            break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleToggle(caller);
                break;
        }
    }

    public void SetTitleName( string titleName ){
        this.titleName.text = titleName;
    }

    /// <summary>
    /// Shows the button and stores its action. A null spriteName keeps the current sprite;
    /// otherwise the child sprite is swapped and resized to its pixel size.
    /// </summary>
    public void SetLeftButton( System.Action leftButtonAction, string spriteName ){
        this.leftButton.SetActive( true );
        this.leftButtonAction = leftButtonAction;
        if (spriteName != null)
        {
            UISprite sprite = leftButton.GetComponentInChildren<UISprite>();
            sprite.spriteName = spriteName;
            sprite.MakePixelPerfect();
        }

    }
    public void SetRightButton( System.Action rightButtonAction, string spriteName ){
        this.rightButton.SetActive( true );
        this.rightButtonAction = rightButtonAction;
        if (spriteName != null)
        {
            UISprite sprite = this.rightButton.GetComponentInChildren<UISprite>();
            sprite.spriteName = spriteName;
            sprite.MakePixelPerfect();
        }
    }
    /// <summary>
    /// Only hides the button; its stored action stays set.
    /// </summary>
    public void EndLeftButton()
    {
        this.leftButton.SetActive(false);
    }
    public void EndRightButton()
    {
        this.rightButton.SetActive(false);

    }
}
