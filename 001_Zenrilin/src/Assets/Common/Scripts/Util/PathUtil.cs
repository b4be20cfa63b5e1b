/*
 * Joins path segments in order with Path.Combine; for {"a", "b", "c"} it yields a, b and c joined
 * by the platform separator.
 */
using System.IO;

namespace Assets.Common.Scripts.Util
{
    /// <summary>
    /// パス操作関数集です。
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// 可変長による複数パスを結合します。
        /// </summary>
        /// <param name="args">パスが格納された可変長配列です。 </param>
        /// <returns>結合されたパスを返却します。</returns>
        public static string Combine(string[] args)
        {
            var path = string.Empty;

            foreach (string arg in args)
            {
                // While the result is still null or empty, the segment replaces it instead of
                // being combined, so leading empty segments are skipped.
                if (string.IsNullOrEmpty(path))
                {
                    path = arg;
                }
                else
                {
                    path = Path.Combine(path, arg);
                }
            }

            return path;
        }
    }

}
