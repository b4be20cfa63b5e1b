namespace UnityCommon.UI.Panel
{
    /// <summary>
    /// パネルの描画順（UIManager.Insertの深度）
    /// </summary>
    public enum DrawOrder
    {
        /// <summary>
        /// A dialog over the current window; the depth CellPhoneChangePanelManager uses for the same
        /// UI_Panel_Simple.
        /// </summary>
        NextWindow = 210,
    }
}
