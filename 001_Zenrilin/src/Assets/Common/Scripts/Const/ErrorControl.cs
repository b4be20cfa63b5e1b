namespace Assets.Common.Scripts.Const
{
    /// <summary>
    /// 通信エラーの制御
    /// </summary>
    public class ErrorControl
    {
        /// <summary>
        /// エラーウィンドウの種類（ContentResponse.WindowType）。TypeN is the server's WindowType N;
        /// ServerDataController shows the matching dialog, and any other number quits the app.
        /// </summary>
        public class WindowTypes
        {
            public const int Type1 = 1;  // タイトルへ
            public const int Type2 = 2;  // リトライ / タイトルへ
            public const int Type3 = 3;  // リトライ
            public const int Type4 = 4;  // 閉じる
            public const int Type5 = 5;  // リトライ / 閉じる
            public const int Type6 = 6;  // アップデート
            public const int Type7 = 7;  // ショップへ / 閉じる
            public const int Type9 = 9;  // 終了する
        }
    }
}
