/*
 * LINQ-style extension methods for client-side paging, fixed-size chunking, grouping into a
 * key-to-array dictionary, competition ranking by score, set and distinct-by-key conversion, eager
 * iteration and a random pick. Paginate and ToRankingDictionary count the whole source up front
 * and reject it above fixed caps. Methods that use yield are split into a public wrapper that
 * checks arguments and a private iterator, so bad arguments throw at call time, not on first
 * enumeration. The random pick seeds its generator from a cryptographic source.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace System.Linq
{
    /// <summary>
    /// IEnumerable拡張クラスです。
    /// </summary>
    public static class IEnumerableEx
    {

        /// <summary>
        /// ページング対象の最大要素数
        /// </summary>
        private const int PaginateMaxElementCount = 1000;

        /// <summary>
        /// ランキング対象の最大要素数
        /// </summary>
        private const int ToRankingMaxElementCount = 100;


        /// <summary>
        /// サーバが行うページング処理をクライアント側でエミュレートします。
        /// </summary>
        /// <typeparam name="T">要素の型</typeparam>
        /// <param name="source">データソース</param>
        /// <param name="pageSize">一つのページに表示する最大要素数</param>
        /// <param name="currentPage">表示対象のページ番号(1~)</param>
        /// <returns>クエリ結果</returns>
        public static IEnumerable<T> Paginate<T>(this IEnumerable<T> source, int pageSize, int currentPage)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Count() reads the whole source once, and Skip/Take read it again when the result is
            // enumerated; 1000 elements pass and 1001 throw.
            if (source.Count() > PaginateMaxElementCount)
            {
                throw new ArgumentException(string.Format("ページング対象のシーケンスの要素数が{0}件を超えています。", PaginateMaxElementCount));
            }
            // Pages are 1-based: with pageSize 10 and currentPage 3 this skips 20 and takes
            // elements 21 to 30. A page past the end yields an empty sequence.
            return source.Skip(pageSize * (currentPage - 1)).Take(pageSize);
        }

        /// <summary>
        /// 暗号学的に強力な擬似乱数で、初期値を生成します。
        /// </summary>
        /// <returns>初期値。</returns>
        private static int GenerateRandomSeed()
        {
            var buffer = new byte[4];
            var cryptRng = new RNGCryptoServiceProvider();
            cryptRng.GetBytes(buffer);
            // Four random bytes read as an Int32, so the seed can be any int, including negatives.
            return BitConverter.ToInt32(buffer, 0);
        }

        
        /// <summary>
        /// 指定されたシーケンスから、指定された数ずつで構成されたシーケンスを作成します。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="count">バッファのサイズ。</param>
        /// <returns>シーケンス。</returns>
        public static IEnumerable<T[]> Buffer<T>(this IEnumerable<T> source, int count)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            // BufferCore is an iterator, so its body runs only when the result is enumerated;
            // keeping the checks here makes them throw immediately.
            return BufferCore(source, count);
        }

        /// <summary>
        /// Buffer関数の実処理です。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="count">バッファのサイズ。</param>
        /// <returns>シーケンス。</returns>
        private static IEnumerable<T[]> BufferCore<T>(this IEnumerable<T> source, int count)
        {
            // With 7 items and count 3 this yields [a,b,c], [d,e,f] and then [g].
            var buffer = new T[count];
            var index = 0;
            foreach (var item in source)
            {
                buffer[index++] = item;
                if (index == count)
                {
                    yield return buffer;
                    index = 0;
                    // A fresh array after each yield keeps chunks already handed out from being
                    // overwritten by later items.
                    buffer = new T[count]; 
                }
            }

            // A partial last chunk is copied into an array of its exact length; an empty source
            // yields no chunks at all.
            if (index != 0)
            {
                var dest = new T[index];
                Array.Copy(buffer, dest, index);
                yield return dest;
            }
        }

        /// <summary>
        /// 通常のコレクションを辞書型にキャッシュするように変換します。
        /// </summary>
        /// <typeparam name="TKey">キーの型。</typeparam>
        /// <typeparam name="TRow">値の型。</typeparam>
        /// <param name="rows">コレクション。</param>
        /// <param name="keyProvider">キー取得用ファンクタ。</param>
        /// <returns>辞書。</returns>
        public static Dictionary<TKey, IEnumerable<TRow>> GenerateCache<TKey, TRow>(
            this IEnumerable<TRow> rows, Func<TRow, TKey> keyProvider)
        {
            if (rows == null)
            {
                throw new ArgumentNullException("rows");
            }

            var cache = new Dictionary<TKey, IEnumerable<TRow>>();
            // GroupBy gives each key once, so Add meets no duplicate, and ToArray stores each
            // group's rows so reading the cache does not regroup. The ForEach here is the eager
            // extension defined below.
            rows.GroupBy(keyProvider).ForEach(x => cache.Add(x.Key, x.ToArray()));
            return cache;
        }

        /// <summary>
        /// ランキング化された辞書を返します。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="scoreProvider">スコアを取得するファンクタ。</param>
        /// <returns>ランキング化された辞書。</returns>
        public static IEnumerable<KeyValuePair<int, T>> ToRankingDictionary<T>(
            this IEnumerable<T> source,
            Func<T, int> scoreProvider)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // At most 100 elements are ranked; the count reads the whole source before the
            // deferred ranking starts.
            if (source.Count() > ToRankingMaxElementCount)
            {
                throw new System.ArgumentException(
                    string.Format("ランキング対象のシーケンスの要素数が{0}件を超えています。", ToRankingMaxElementCount));
            }

            return ToRankingDictionaryCore<T>(source, scoreProvider);
        }

        /// <summary>
        /// ランキング化された辞書を返します。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="scoreProvider">スコアを取得するファンクタ。</param>
        /// <returns>ランキング化された辞書。</returns>
        private static IEnumerable<KeyValuePair<int, T>> ToRankingDictionaryCore<T>(
            this IEnumerable<T> source,
            Func<T, int> scoreProvider)
        {
            // Competition ranking: scores 90, 80, 80, 70 give ranks 1, 2, 2, 4, because
            // rankCounter advances on every element and ties only reuse lastRank.
            var rankCounter = 1;
            var lastRank = 1;
            // A first score of int.MinValue matches this start value, yet it still gets rank 1
            // because lastRank also starts at 1.
            var lastScore = int.MinValue;
            // OrderByDescending is stable, so tied elements keep their source order; scoreProvider
            // runs once for sorting and once more per element below.
            foreach (var element in source.OrderByDescending(scoreProvider))
            {
                var rank = rankCounter++;
                var score = scoreProvider(element);
                if (lastScore == score)
                {
                    rank = lastRank;
                }
                lastScore = score;
                lastRank = rank;
                yield return new KeyValuePair<int, T>(rank, element);
            }
        }

      
        /// <summary>
        /// 指定したシーケンスを、HashSetに変換する処理です。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <returns>変換したHashSet。</returns>
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Duplicates collapse under the default equality comparer for T.
            return new HashSet<T>(source);
        }

        /// <summary>
        /// ユニークなキーを指定して、値の重複除去を行います。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <typeparam name="TKey">ユニークキーとして指定する型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="selector">ユニークキー</param>
        /// <returns>結果のシーケンス。</returns>
        public static IEnumerable<T> Distinct<T, TKey>(
            this IEnumerable<T> source, Func<T, TKey> selector)
        {
            // Keeps the first element seen for each key, in source order; elements count as equal
            // when their selector keys are equal.
            return source.Distinct(new CompareSelector<T, TKey>(selector));
        }

        /// <summary>
        /// 対象のシーケンスに対して、アクションを呼び出します。
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        /// <param name="action">アクション。</param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs at once rather than deferred, calling action for every element in order.
            foreach (var item in source)
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// Enumに対してRandom指定を行った場合のイベント
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <param name="source">シーケンス。</param>
        public static T FirstToRandom<T>(this IEnumerable<T> source)
        {
            // The whole source is read into an array so an index can pick one element.
            var DictArray = source.ToArray ( );
            
            var maxRange = DictArray.Length;
         
            // A local generator seeded from the cryptographic source, leaving the shared
            // UnityEngine.Random state untouched.
            var random = new System.Random(GenerateRandomSeed());

            // Next excludes its max, so rand falls in 0 to Length−1. An empty source
            // gives Next(0, 0) = 0, and the index then throws.
            int rand = random.Next ( 0, maxRange ); 
            
            return DictArray[rand]; 
        }

        /// <summary>
        /// IEqualityComparerの実装クラスです
        /// </summary>
        /// <typeparam name="T">要素の型。</typeparam>
        /// <typeparam name="TKey">キーの型。</typeparam>
        internal class CompareSelector<T, TKey> : IEqualityComparer<T>
        {
            /// <summary>
            /// セレクタ。
            /// </summary>
            private Func<T, TKey> selector;

            /// <summary>
            /// コンストラクタ。
            /// </summary>
            /// <param name="selector">セレクタ。</param>
            public CompareSelector(Func<T, TKey> selector)
            {
                // Equality and hashing both go through this key selector, so Distinct's hash
                // lookups agree with its Equals checks.
                this.selector = selector;
            }

            public bool Equals(T x, T y)
            {
                // Calls Equals on x's key, so a null key from the selector throws
                // NullReferenceException here.
                return this.selector(x).Equals(this.selector(y));
            }

            public int GetHashCode(T obj)
            {
                // Equal keys give equal hash codes, which Distinct needs before it calls Equals.
                return this.selector(obj).GetHashCode();
            }
        }
    }
}
