/*
 * Encrypts and decrypts strings under a password with DES, following the IEncryption shape.
 * Encrypt makes a random IV, uses it as the salt for PBKDF2 (Rfc2898DeriveBytes) to derive an
 * 8-byte key, and returns Base64 of the IV followed by the ciphertext. TryDecrypt reads that
 * 8-byte prefix back, derives the same key, and decrypts the rest.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Assets.Common.Scripts.Core
{
    public class DESEncryption : IEncryption
    {
        /// <summary>
        /// Both methods must use the same count; changing it stops stored data from decrypting.
        /// </summary>
        private const int Iterations = 1000;

        public DESEncryption()
        {
        }

        public string Encrypt(string plainText, string password)
        {
            if(plainText == null) { throw new ArgumentNullException("plainText"); }
            if(string.IsNullOrEmpty(password) == true) { throw new ArgumentNullException("password"); }

            // バイト配列取り出し
            var des = new DESCryptoServiceProvider();
            des.GenerateIV();
            var deriveBytes = new Rfc2898DeriveBytes(password, des.IV, Iterations);
            var key = deriveBytes.GetBytes(8);

            // 暗号化
            using(var ms = new MemoryStream())
            using(var cs = new CryptoStream(ms, des.CreateEncryptor(key, des.IV), CryptoStreamMode.Write))
            {
                // The IV goes straight into ms and not through cs, so it stays unencrypted as the
                // prefix TryDecrypt reads.
                ms.Write(des.IV, 0, des.IV.Length);
                var payload = Encoding.UTF8.GetBytes(plainText);
                cs.Write(payload, 0, payload.Length);
                // This writes the padded last block; without it ms.ToArray would miss the final
                // bytes.
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public bool TryDecrypt(string cipherText, string password, out string plainText)
        {
            // Null or empty input gives false and an empty plainText instead of throwing.
            if(string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
            {
                plainText = string.Empty;
                return false;
            }

            try
            {
                // バイト配列取り出し
                var bytes = Convert.FromBase64String(cipherText);
                using(var ms = new MemoryStream(bytes))
                {
                    var des = new DESCryptoServiceProvider();
                    var iv = new byte[8];
                    ms.Read(iv, 0, iv.Length);
                    var derive = new Rfc2898DeriveBytes(password, iv, Iterations);
                    var key = derive.GetBytes(8);

                    // 復号化
                    using(var cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                    using(var sr = new StreamReader(cs))
                    {
                        // StreamReader decodes UTF-8 by default, which matches the UTF8 encoding
                        // used in Encrypt.
                        plainText = sr.ReadToEnd();

                        return true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Bad Base64 or a CryptographicException during decryption ends here as false and
                // a log entry.
                Debug.LogError("ex:" + ex.Message);
                plainText = string.Empty;
                return false;
            }
        }
    }
}
