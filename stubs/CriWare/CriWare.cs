// Stand-in for CRIWARE's CriWare and CriWareInitializer: the decryption settings keep what is set; nothing is decrypted.
using UnityEngine;

public class CriWareInitializer : MonoBehaviour
{
	public class DecrypterConfig
	{
		public bool enableAtomDecryption;
		public bool enableManaDecryption;
	}

	public DecrypterConfig decrypterConfig = new DecrypterConfig();
}

public static class CriWare
{
	public static bool criWareUnity_SetDecryptionKey(ulong key, string authenticationFile, bool enableAtomDecryption, bool enableManaDecryption)
	{
		Debug.Log("CriWare: decryption key set with " + authenticationFile + " (atom " + enableAtomDecryption + ", mana " + enableManaDecryption + ")");
		return true;
	}
}
