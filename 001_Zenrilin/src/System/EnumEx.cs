using System;
using System.Collections.Generic;
using System.Linq;

namespace System
{
    /// <summary>
    /// 列挙型に関する拡張クラスです。
    /// </summary>
    public static class EnumEx
    {
        /// <summary>
        /// 対象のEnumから、EnumValueで指定した値を取得します。
        /// </summary>
        /// <typeparam name="T">値の型。</typeparam>
        /// <param name="o">列挙型オブジェクト。</param>
        /// <returns>対象の値。</returns>
        public static T GetValue<T>(this Enum o)
        {
            // A null category matches only attributes declared with the single-value constructor.
            return GetValue<T>(o, null);
        }

        /// <summary>
        /// カテゴリ名で指定した値を、対象のEnumから取得します。
        /// </summary>
        /// <typeparam name="T">値の型。</typeparam>
        /// <param name="o">列挙型オブジェクト。</param>
        /// <param name="category">カテゴリ。</param>
        /// <returns>対象の値。</returns>
        public static T GetValue<T>(this Enum o, string category)
        {
            Type type = o.GetType();
            // The field is looked up by member name. For members that share a numeric value, the
            // result depends on which name ToString returns.
            System.Reflection.FieldInfo info = type.GetField(o.ToString());
            EnumValueAttribute[] values = info.GetCustomAttributes(typeof(EnumValueAttribute), false) as EnumValueAttribute[];
            // Only the first attribute with a matching category counts. A member with no match
            // returns default(T) and does not throw.
            if (values.Count(a => a.Category == category) > 0)
            {
                // Convert.ChangeType throws when the stored value cannot be converted to T.
                return (T)Convert.ChangeType(values.Where(a => a.Category == category).ElementAt(0).Value, typeof(T));
            }
            return default(T);
        }

        /// <summary>
        /// 対象の列挙型から、指定した既定の値と一致するメンバを検索します。
        /// </summary>
        /// <param name="enumType">列挙型。</param>
        /// <param name="value">値。</param>
        /// <returns>対象のメンバ。</returns>
        public static object ParseByValue(Type enumType, object value)
        {
            return ParseByValue(enumType, value, null);
        }

        /// <summary>
        /// 対象の列挙型から、カテゴリと値が一致するメンバを検索します。
        /// </summary>
        /// <param name="enumType">列挙型。</param>
        /// <param name="value">値。</param>
        /// <param name="category">カテゴリ。</param>
        /// <returns>対象のメンバ。</returns>
        public static object ParseByValue(Type enumType, object value, string category)
        {
            // GetFields also returns the enum's value__ field. It has no EnumValueAttribute, so it
            // never matches.
            foreach (var field in enumType.GetFields())
            {
                EnumValueAttribute[] values = field.GetCustomAttributes(typeof(EnumValueAttribute), false) as EnumValueAttribute[];
                // Values are compared by ToString, so 10 matches an attribute holding "10". On
                // duplicates the first member in field order wins.
                if (values.Count(a => a.Category == category) > 0 && 
                    values.Where(a => a.Category == category).ElementAt(0).Value.ToString() == value.ToString())
                {
                    return (Enum)field.GetValue(null);
                }
            }
            // No match throws instead of returning null.
            throw new ArgumentException(string.Format("\"{0}\"を{1}に変換できません", value, enumType));
        }

        /// <summary>
        /// 対象の列挙型からメンバのリストを取得します。
        /// </summary>
        /// <typeparam name="T">列挙型</typeparam>
        /// <returns>メンバのリスト。</returns>
        public static List<T> GetItemList<T>()
        {
            // T must be an enum type, or Enum.GetValues throws ArgumentException.
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }
    }

    /// <summary>
    /// 列挙型メンバに対して、メンバの値(基底型)を添付する属性です。
    /// 【使用例】
    /// enum A
    /// { [EnumValue(10)]
    ///   Value1,
    ///   [EnumValue(20)]
    ///   Value2,
    ///   [EnumValue(10))]
    ///   Value3
    /// }
    /// 
    /// このような型を使用するとき、A.Value1、A.Value3は同じ値を指しているように思えます。
    /// しかし、C#で型Aを基底型に変換して比較を行う場合、10!=10の扱いになり不等号扱いになります。
    /// これは列挙型をintを基底型に変換するとき、メンバの値がどんな値であっても、0~最大値までの値になるためです。
    /// 意図的に同じ値を指しているのに、どのメンバを指示しているのか区別できなくなります。
    /// 各メンバの値が基底型にキャストされるとき、添付したメンバが変換後にメンバ値として設定されます。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumValueAttribute : Attribute
    {
        /// <summary>
        /// 値を指定して初期化します。
        /// </summary>
        /// <param name="val">値。</param>
        public EnumValueAttribute(object val)
        {
            this.Value = val;
        }

        /// <summary>
        /// カテゴリと値を指定して初期化します。
        /// </summary>
        /// <param name="category">カテゴリ。</param>
        /// <param name="val">値。</param>
        public EnumValueAttribute(string category, object val)
        {
            this.Category = category;
            this.Value = val;
        }

        /// <summary>
        /// カテゴリ
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// 値。
        /// </summary>
        public object Value { get; private set; }
    }
}
