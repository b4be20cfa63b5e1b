// Stand-in for the game's server: the body encoding the client's _AES.OpenSSLEncrypt/OpenSSLDecrypt use.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// OpenSSL "Salted__" text: Base64 of "Salted__" + 8-byte salt + AES-256-CBC (PKCS7) of the UTF-8
    /// text, key and IV from the passphrase and salt by MD5 EVP_BytesToKey with one iteration.
    /// </summary>
    public static class OpenSslText
    {
        public static string Encrypt(string plainText, string passphrase)
        {
            byte[] salt = new byte[8];
            RandomNumberGenerator.Fill(salt);
            // The client draws salt bytes that are never zero; do the same.
            for (int i = 0; i < salt.Length; i++)
            {
                if (salt[i] == 0) salt[i] = 1;
            }
            byte[] key, iv;
            DeriveKeyAndIV(passphrase, salt, out key, out iv);
            byte[] encrypted;
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                encrypted = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv, PaddingMode.PKCS7);
            }
            byte[] output = new byte[16 + encrypted.Length];
            Buffer.BlockCopy(Encoding.ASCII.GetBytes("Salted__"), 0, output, 0, 8);
            Buffer.BlockCopy(salt, 0, output, 8, 8);
            Buffer.BlockCopy(encrypted, 0, output, 16, encrypted.Length);
            return Convert.ToBase64String(output);
        }

        public static string Decrypt(string encrypted, string passphrase)
        {
            byte[] data = Convert.FromBase64String(encrypted);
            byte[] salt = new byte[8];
            Buffer.BlockCopy(data, 8, salt, 0, 8);
            byte[] message = new byte[data.Length - 16];
            Buffer.BlockCopy(data, 16, message, 0, message.Length);
            byte[] key, iv;
            DeriveKeyAndIV(passphrase, salt, out key, out iv);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                byte[] plain = aes.DecryptCbc(message, iv, PaddingMode.PKCS7);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static void DeriveKeyAndIV(string passphrase, byte[] salt, out byte[] key, out byte[] iv)
        {
            byte[] password = Encoding.UTF8.GetBytes(passphrase);
            List<byte> hashes = new List<byte>(48);
            byte[] current = new byte[0];
            while (hashes.Count < 48)
            {
                byte[] input = new byte[current.Length + password.Length + salt.Length];
                Buffer.BlockCopy(current, 0, input, 0, current.Length);
                Buffer.BlockCopy(password, 0, input, current.Length, password.Length);
                Buffer.BlockCopy(salt, 0, input, current.Length + password.Length, salt.Length);
                current = MD5.HashData(input);
                hashes.AddRange(current);
            }
            key = hashes.GetRange(0, 32).ToArray();
            iv = hashes.GetRange(32, 16).ToArray();
        }
    }
}
