using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Common.Scripts.Util
{
    /// <summary>
    /// 文字列操作関数集です。
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// The MD5 of the UTF-8 text as 32 lower-case hex digits, used as a file name for a name or
        /// an address.
        /// </summary>
        public static string HashCode(this string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Adds key=value to the query of url, both escaped: "/a" gives "/a?key=value" and
        /// "/a?x=1" gives "/a?x=1&amp;key=value".
        /// </summary>
        public static string WithParamater(this string url, string key, string value)
        {
            var separator = url.Contains("?") ? "&" : "?";
            return url + separator + Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Adds the revision to the query of url, so that each revision has its own address.
        /// </summary>
        public static string WithImageRevision(this string url, string revision)
        {
            return url.WithParamater("revision", revision);
        }

        /// <summary>
        /// Wraps text in an NGUI colour tag; code is hex RGB with no leading '#', e.g. "7e512b".
        /// </summary>
        public static string ToColorByCode(this string text, string code)
        {
            return "[" + code + "]" + text + "[-]";
        }

        /// <summary>
        /// The text of the file at path on this device, or an empty string when there is none.
        /// </summary>
        public static string LocalTextFile(this string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            return File.ReadAllText(path);
        }
    }
}
