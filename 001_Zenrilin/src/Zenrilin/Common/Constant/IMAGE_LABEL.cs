namespace Zenrilin.Common.Constant
{
    /// <summary>
    /// ダイアログの表示優先度（UIManager.Insertの深度）
    /// </summary>
    public class IMAGE_LABEL
    {
        /// <summary>
        /// The depth the other material checks use for their UI_Panel_Simple error dialog.
        /// </summary>
        public const int FUSION_ERROR_HIGH_PRIORITY = 211;
    }
}
