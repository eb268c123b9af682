using System;
using System.Runtime.Serialization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Model
{
    /// <summary>
    /// Encrypts and decrypts the model's sensitive values while a vault is saved or loaded, with
    /// the DataConversion of that vault.
    /// </summary>
    public static class Converter
    {
        [ThreadStatic]
        private static DataConversion current;

        /// <summary>
        /// The DataConversion of the vault being saved or loaded on this thread.
        /// </summary>
        internal static DataConversion Current
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// Adds exactly one entry, the encrypted text, even for null.
        /// </summary>
        public static void EncryptString(SerializationInfo info, string key, string plain)
        {
            info.AddValue(key, current.EncryptText(plain));
        }

        public static string UnencryptText(SerializationInfo info, string key)
        {
            return current.UnencryptText(info.GetString(key));
        }
    }
}
