namespace Assets.Common.Scripts.Core
{
    /// <summary>
    /// Encrypts text with a password and decrypts it back.
    /// </summary>
    public interface IEncryption
    {
        string Encrypt(string plainText, string password);

        /// <summary>
        /// False, with an empty plainText, when the text cannot be decrypted with the password.
        /// </summary>
        bool TryDecrypt(string cipherText, string password, out string plainText);
    }
}
