using System;

namespace Assets.Common.Scripts.Util
{
    /// <summary>
    /// 時間表示関数集です。
    /// </summary>
    public static class TimeSpanUtil
    {
        /// <summary>
        /// The time left before a limit, in its largest whole unit: 26 hours gives "あと1日",
        /// 45 minutes gives "あと45分", and anything under a minute, or already past, "あと1分".
        /// </summary>
        public static string CreateStringForLimitTime(this TimeSpan span)
        {
            if (span.Days >= 1)
            {
                return string.Format("あと{0}日", span.Days);
            }
            if (span.Hours >= 1)
            {
                return string.Format("あと{0}時間", span.Hours);
            }
            return (span.Minutes >= 1) ? string.Format("あと{0}分", span.Minutes) : "あと1分";
        }
    }
}
