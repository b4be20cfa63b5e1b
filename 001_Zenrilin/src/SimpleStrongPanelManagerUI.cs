/// <summary>
/// The dialog for errors that must be answered ("UI_Panel_SimpleStrongPanel"): the same dialog as
/// SimplePanelManager, a panel of its own so that it shows above the other dialogs and a plain
/// dialog can be open under it. isActive tells whether it is on screen.
/// </summary>
public class SimpleStrongPanelManagerUI : SimplePanelManager
{
}
