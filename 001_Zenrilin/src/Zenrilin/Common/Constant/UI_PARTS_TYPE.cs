namespace Zenrilin.Common.Constant
{
    /// <summary>
    /// UIパーツの種類
    /// </summary>
    public class UI_PARTS_TYPE
    {
        /// <summary>
        /// 文字表示の種類（UIManager.InsertのTweenグループ）
        /// </summary>
        public class FONT_TYPE
        {
            /// <summary>
            /// Tween group 1, the push group the other dialogs use.
            /// </summary>
            public const int ERROR_MESSAGE = 1;
        }
    }
}
