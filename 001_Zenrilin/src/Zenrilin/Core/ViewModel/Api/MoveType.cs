namespace Zenrilin.Core.ViewModel.Api
{
    /// <summary>
    /// パネルの移動（UIManager.Pushに渡すTweenグループ）
    /// </summary>
    public class MoveType
    {
        /// <summary>
        /// Tween group 1, the push group that the other Push calls use.
        /// </summary>
        public const int Left = 1;
    }
}
