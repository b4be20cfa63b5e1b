/*
 * Wraps .NET Rijndael for string encryption in two forms. The first is raw CBC with PKCS7 padding
 * and a caller-supplied key and IV. The second is a passphrase mode that derives the key and IV
 * from a random salt with MD5 and returns Base64 of a "Salted__" header, the salt and the
 * ciphertext. The public OpenSSL pair calls DeriveKeyAndIV and then the private Aes helpers, while
 * test runs the raw pair as a round trip. A separate SHA-1 helper hashes UTF-16 text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
namespace EncriptControlLibrary
{
	class _AES
	{
		public _AES()
		{
		}

		/// <summary>
		/// Generates a fresh random 128-bit key and IV, logs their lengths (16 bytes each),
		/// encrypts and decrypts the input, and logs the result; any exception, including the one
		/// thrown for empty input, is caught and logged.
		/// </summary>
		static public void test(string original)
		{
			try
			{
				// Create a new instance of the RijndaelManaged
				// class.  This generates a new key and initialization 
				// vector (IV).
				using (RijndaelManaged myRijndael = new RijndaelManaged())
				{

					myRijndael.KeySize = 128;
					myRijndael.Mode = CipherMode.CBC ;
					myRijndael.Padding = PaddingMode.PKCS7;

					myRijndael.GenerateKey();
					byte[] key = myRijndael.Key;
					Debug.Log("L:key "+key.Length);
					myRijndael.GenerateIV();

					byte[] iv = myRijndael.IV;
					Debug.Log("L:len "+ iv.Length );

					// Encrypt the string to an array of bytes.
					byte[] encrypted = EncryptStringToBytes(original, key,iv);

					// Decrypt the bytes to a string.
					string roundtrip = DecryptStringFromBytes(encrypted, key, iv);

					Debug.Log("over " + roundtrip);
				}
			}
			catch (Exception e)
			{
				Debug.Log("EncriptControlLibrary _AES test " + e);
			}
		}
		/// <summary>
		/// Encrypts the UTF-8 bytes of the text with CBC and PKCS7 padding; null or empty arguments
		/// throw ArgumentNullException, and the IV must be 16 bytes, the block size.
		/// </summary>
		static public byte[] EncryptStringToBytes(string plainText, byte[] Key, byte[] IV)
		{
			// Check arguments.
			if (plainText == null || plainText.Length <= 0)
				throw new ArgumentNullException("plainText");
			if (Key == null || Key.Length <= 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length <= 0)
				throw new ArgumentNullException("Iv");
			byte[] encrypted;
			// Create an RijndaelManaged object
			// with the specified key and IV.
			using (RijndaelManaged rijAlg = new RijndaelManaged())
			{

				rijAlg.KeySize = 128;
				rijAlg.Mode = CipherMode.CBC;
				rijAlg.Padding=PaddingMode.PKCS7;

				// Assigning Key resets KeySize to the key's own length, so a 16, 24 or 32-byte key
				// picks the AES strength regardless of the 128 set above.
				rijAlg.Key = Key;
				rijAlg.IV =IV;

				// Create an encryptor to perform the stream transform.
				ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

				// Create the streams used for encryption.
				using (MemoryStream msEncrypt = new MemoryStream())
				{
					using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
					{
						using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
						{

							//Write all data to the stream.
							swEncrypt.Write(plainText);
						}
						// This read happens only after the StreamWriter is disposed, which closes
						// the CryptoStream and flushes the padded final block; reading earlier
						// would lose that block. Example: 5 ASCII characters pad to 16 bytes, and
						// 16 characters pad to 32.
						encrypted = msEncrypt.ToArray();
					}
				}
			}


			// Return the encrypted bytes from the memory stream.
			return encrypted;
		}
		/// <summary>
		/// Reverses EncryptStringToBytes when given the same key and IV; a wrong key usually fails
		/// the padding check with a CryptographicException instead of returning text.
		/// </summary>
		static public string DecryptStringFromBytes(byte[] cipherText,byte[] Key ,byte[] IV )
		{
			// Check arguments.
			if (cipherText == null || cipherText.Length <= 0)
				throw new ArgumentNullException("cipherText");
			if (Key == null || Key.Length <= 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length <= 0)
				throw new ArgumentNullException("IV");

			// Declare the string used to hold
			// the decrypted text.
			string plaintext = null;

			// Create an RijndaelManaged object
			// with the specified key and IV.
			using (RijndaelManaged rijAlg = new RijndaelManaged())
			{
				rijAlg.KeySize = 128;
				rijAlg.Mode = CipherMode.CBC;
				rijAlg.Padding=PaddingMode.PKCS7;
				rijAlg.Key = Key;
				rijAlg.IV = IV;

				// Create a decrytor to perform the stream transform.
				ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

				// Create the streams used for decryption.
				using (MemoryStream msDecrypt = new MemoryStream(cipherText))
				{
					using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
					{
						using (StreamReader srDecrypt = new StreamReader(csDecrypt))
						{

							// Read the decrypted bytes from the decrypting stream
							// and place them in a string.
							plaintext = srDecrypt.ReadToEnd();
						}
					}
				}

			}

			return plaintext;
		}

		/// <summary>
		/// Returns Base64 of 8 header bytes, then 8 salt bytes, then the AES-256-CBC ciphertext.
		/// Example: 5 ASCII characters give 16 cipher bytes, 32 bytes in total and 44 Base64
		/// characters.
		/// </summary>
		public static String OpenSSLEncrypt(string plainText, string passphrase)
		{
			// generate salt
			byte[] key, iv;
			byte[] saltBytes = new byte[8];
			RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();
			// Each call draws a new salt, so the same text and passphrase encrypt to a different
			// output every time.
			rngCsp.GetNonZeroBytes(saltBytes);
			// derive key and IV from the passphrase and salt
			DeriveKeyAndIV(passphrase, saltBytes, out key, out iv);

			Debug.Log("OpenSSLEncrypt ["+key+"] ["+iv+"]");

			byte[] encrypted = EncryptStringToBytesAes(plainText, key, iv);

			// result = "Salted__" + salt + encrypted;
			byte[] output = new byte[saltBytes.Length+ encrypted.Length + 8];
			Buffer.BlockCopy(Encoding.ASCII.GetBytes("Salted__"), 0, output, 0, 8);
			Buffer.BlockCopy(saltBytes, 0, output, 8, saltBytes.Length);
			Buffer.BlockCopy(encrypted, 0, output, saltBytes.Length +8, encrypted.Length);

			return Convert.ToBase64String(output);

		}
		/// <summary>
		/// Expects the OpenSSLEncrypt layout: bytes 0-7 are skipped without being checked, bytes
		/// 8-15 are the salt and the rest is ciphertext. Fewer than 16 decoded bytes gives a
		/// negative array size and throws. Exactly 16 bytes leaves empty ciphertext, which is
		/// rejected with ArgumentNullException.
		/// </summary>
		public static String OpenSSLDecrypt(string encrypted, string passphrase)
		{
			byte[] cipheredBytes  = Convert.FromBase64String(encrypted);

			byte[] saltBytes = new byte[8];
			byte[] msg = new byte[cipheredBytes.Length-saltBytes.Length-8];
			Buffer.BlockCopy(cipheredBytes,8,saltBytes,0,saltBytes.Length);
			Buffer.BlockCopy(cipheredBytes, saltBytes.Length+8,msg,0,msg.Length);

			byte[] key, iv;

			DeriveKeyAndIV(passphrase, saltBytes, out key, out iv);
			string decrypted = DecryptStringFromBytesAes(msg, key, iv);
			return decrypted;
		}


		/// <summary>
		/// Derives 48 bytes in the manner of OpenSSL's EVP_BytesToKey with MD5 and one iteration:
		/// D1 = MD5(pass+salt), and each later Di = MD5(Di-1+pass+salt). Three 16-byte rounds reach
		/// 48 bytes; bytes 0-31 become the key and bytes 32-47 the IV.
		/// </summary>
		private static void DeriveKeyAndIV(string passphrase, byte[] salt, out byte[] key, out byte[] iv)
		{
			// generate key and iv
			List<byte> concatenatedHashes = new List<byte>(48);

			// The passphrase is encoded as UTF-8, so whoever decrypts must encode it the same way
			// to get the same key.
			byte[] password = UTF8Encoding.UTF8.GetBytes(passphrase);
			byte[] currentHash = new byte[0];
			MD5 md5 = MD5.Create();
			bool enoughBytesForKey = false;
			// See http://www.openssl.org/docs/crypto/EVP_BytesToKey.html#KEY_DERIVATION_ALGORITHM

			while (!enoughBytesForKey)
			{
				int preHashLength = currentHash.Length + password.Length + salt.Length;
				byte[] preHash = new byte[preHashLength];

				Buffer.BlockCopy(currentHash, 0, preHash, 0, currentHash.Length);
				Buffer.BlockCopy(password, 0, preHash, currentHash.Length, password.Length);
				Buffer.BlockCopy(salt, 0, preHash, currentHash.Length + password.Length, salt.Length);

				currentHash = md5.ComputeHash(preHash);
				concatenatedHashes.AddRange(currentHash);

				if (concatenatedHashes.Count >= 48)
					enoughBytesForKey = true;
			}

			key = new byte[32];
			iv = new byte[16];
			concatenatedHashes.CopyTo(0, key, 0, 32);
			concatenatedHashes.CopyTo(32, iv, 0, 16);

			md5.Clear();
			md5 = null;
		}

		/// <summary>
		/// Uses AES-256-CBC with the default PKCS7 padding and the same argument checks as
		/// EncryptStringToBytes; Key is assigned after KeySize, so the key's length still sets the
		/// final size.
		/// </summary>
		static byte[] EncryptStringToBytesAes(string plainText, byte[] key, byte[] iv)
		{
			if (plainText == null || plainText.Length <= 0)
				throw new ArgumentNullException("plainText");
			if (key == null || key.Length <= 0)
				throw new ArgumentNullException("key");
			if (iv == null || iv.Length <= 0)
				throw new ArgumentNullException("iv");

			MemoryStream encrypted;
			RijndaelManaged rijndaelManaged = null;

			// The finally block clears the algorithm object whether or not encryption throws.
			try
			{
				// generate encrypted bytes
				rijndaelManaged = new RijndaelManaged()
				{
					Mode = CipherMode.CBC,
					KeySize = 256,
					BlockSize = 128,
					Key = key,
					IV = iv
				};

				ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

				encrypted = new MemoryStream();
				using (CryptoStream cs = new CryptoStream(encrypted, encryptor, CryptoStreamMode.Write))
				using (StreamWriter sw = new StreamWriter(cs))
				{
					sw.Write(plainText);
					sw.Flush();
					sw.Close();
				}
			}
			finally { if (rijndaelManaged != null) rijndaelManaged.Clear(); }

			// ToArray still works after the CryptoStream has closed this MemoryStream, and the
			// array then includes the padded final block.
			return encrypted.ToArray();
		}
		/// <summary>
		/// Reverses EncryptStringToBytesAes using identical settings, and the reader decodes the
		/// plaintext as UTF-8.
		/// </summary>
		static string DecryptStringFromBytesAes(byte[] cipherText, byte[] key, byte[] iv)
		{
			if (cipherText == null || cipherText.Length <= 0)
				throw new ArgumentNullException("cipherText");
			if (key == null || key.Length <= 0)
				throw new ArgumentNullException("key");
			if (iv == null || iv.Length <= 0)
				throw new ArgumentNullException("iv");

			RijndaelManaged rijndaelManaged = null;
			string plain;

			try
			{
				rijndaelManaged = new RijndaelManaged()
				{
					Mode = CipherMode.CBC,
					KeySize = 256,
					BlockSize = 128,
					Key = key,
					IV = iv
				};


				ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);
				using (MemoryStream encrypted = new MemoryStream(cipherText))
				using (CryptoStream cs = new CryptoStream(encrypted, decryptor, CryptoStreamMode.Read))
				using (StreamReader sr = new StreamReader(cs))
				{
					plain = sr.ReadToEnd();

					sr.Close();
				}
			}
			finally { if (rijndaelManaged != null) rijndaelManaged.Clear(); }

			return plain;
		}

		/// <summary>
		/// Hashes the UTF-16LE bytes of the string into a 20-byte SHA-1 digest, so the result
		/// differs from a hash of the UTF-8 form of the same text.
		/// </summary>
		public static byte[] SHA1Crypt(string inputString)
		{
			System.Security.Cryptography.SHA1CryptoServiceProvider crypto = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			byte[] sha = crypto.ComputeHash(System.Text.Encoding.Unicode.GetBytes(inputString));
			return sha;
		}


	}
}
