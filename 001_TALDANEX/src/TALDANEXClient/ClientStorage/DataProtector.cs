using System.Security.Cryptography;

namespace TALDANEX.TALDANEXClient.ClientStorage
{
    /// <summary>
    /// Encrypts and decrypts the data store with the platform's data protection in the machine's
    /// scope, so every account on the machine reads the same store.
    /// </summary>
    public class DataProtector
    {
        public enum Store
        {
            USE_MACHINE_STORE
        }

        public DataProtector(Store store)
        {
        }

        public byte[] Encrypt(byte[] plainText, byte[] optionalEntropy)
        {
            return ProtectedData.Protect(plainText, optionalEntropy, DataProtectionScope.LocalMachine);
        }

        public byte[] Decrypt(byte[] cipherText, byte[] optionalEntropy)
        {
            return ProtectedData.Unprotect(cipherText, optionalEntropy, DataProtectionScope.LocalMachine);
        }
    }
}
