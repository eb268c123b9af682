using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Holds one vault's password and encrypts and decrypts its texts with AES. The key comes from
    /// the password through Rfc2898DeriveBytes with a random salt, which travels with each
    /// encrypted text. The crib (password check value) holds a salt and a check value derived with
    /// the same function, so a password can be tested without decrypting anything. An empty
    /// password means none: texts are then kept as they are and the crib is empty.
    /// </summary>
    public class DataConversion
    {
        #region Constants

        private const int SaltLength = 16;
        private const int KeyLength = 32;
        private const int Iterations = 10000;
        private const char EscapeChar = '\\';

        #endregion

        #region Fields

        private string password;
        private byte[] salt;
        private string crib;
        private readonly Dictionary<string, byte[]> keys = new Dictionary<string, byte[]>();

        #endregion

        #region Constructors

        public DataConversion(string password)
        {
            XmlVersion = 1;
            Update(password);
        }

        /// <summary>
        /// Copies the password of another converter; null gives a converter without a password.
        /// </summary>
        public DataConversion(DataConversion converter)
            : this(converter == null ? string.Empty : converter.password)
        {
            if (converter != null)
            {
                XmlVersion = converter.XmlVersion;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The format version of the XML files read or written with this converter.
        /// </summary>
        public int XmlVersion { get; set; }

        /// <summary>
        /// The password check value of the current password; empty when there is no password.
        /// </summary>
        public string Crib
        {
            get
            {
                if (crib == null)
                {
                    crib = HasPassword() ? Convert.ToBase64String(combine(salt, deriveBytes(salt, 2 * KeyLength), KeyLength)) : string.Empty;
                }
                return crib;
            }
        }

        #endregion

        #region Password

        public bool HasPassword()
        {
            return !string.IsNullOrEmpty(password);
        }

        public void Update(string pwd)
        {
            password = pwd ?? string.Empty;
            salt = new byte[SaltLength];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            crib = null;
            keys.Clear();
        }

        public bool CheckPassword(string pass)
        {
            return string.Equals(password, pass ?? string.Empty, StringComparison.Ordinal);
        }

        /// <summary>
        /// Tests a password against a crib, without the password this converter holds.
        /// </summary>
        public bool CheckPassword(string pass, string crib)
        {
            return new DataConversion(pass).CheckCrib(crib);
        }

        /// <summary>
        /// True when the crib was made from this converter's password. Without a password only an
        /// empty crib matches.
        /// </summary>
        public bool CheckCrib(string crib)
        {
            if (!HasPassword())
            {
                return string.IsNullOrEmpty(crib);
            }
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(crib ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            if (bytes.Length != SaltLength + KeyLength)
            {
                return false;
            }
            byte[] cribSalt = new byte[SaltLength];
            Array.Copy(bytes, cribSalt, SaltLength);
            byte[] check = deriveBytes(cribSalt, 2 * KeyLength);
            int diff = 0;
            for (int i = 0; i < KeyLength; i++)
            {
                diff |= bytes[SaltLength + i] ^ check[KeyLength + i];
            }
            return diff == 0;
        }

        #endregion

        #region Encryption

        /// <summary>
        /// Encrypts a text as base64 of salt, IV and AES cipher text. Null and empty texts, and all
        /// texts when there is no password, are returned as they are.
        /// </summary>
        public string EncryptText(string text)
        {
            if (string.IsNullOrEmpty(text) || !HasPassword())
            {
                return text;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = getKey(salt);
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    return Convert.ToBase64String(combine(combine(salt, aes.IV, aes.IV.Length), cipher, cipher.Length));
                }
            }
        }

        /// <summary>
        /// Reverses EncryptText; a text encrypted with another password throws.
        /// </summary>
        public string UnencryptText(string text)
        {
            if (string.IsNullOrEmpty(text) || !HasPassword())
            {
                return text;
            }
            byte[] bytes = Convert.FromBase64String(text);
            byte[] textSalt = new byte[SaltLength];
            Array.Copy(bytes, textSalt, SaltLength);
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(bytes, SaltLength, iv, 0, iv.Length);
                aes.Key = getKey(textSalt);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    int start = SaltLength + iv.Length;
                    byte[] plain = decryptor.TransformFinalBlock(bytes, start, bytes.Length - start);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private byte[] getKey(byte[] keySalt)
        {
            string id = Convert.ToBase64String(keySalt);
            byte[] key;
            if (!keys.TryGetValue(id, out key))
            {
                key = deriveBytes(keySalt, KeyLength);
                keys[id] = key;
            }
            return key;
        }

        /// <summary>
        /// The first KeyLength bytes are the AES key; the crib uses the next KeyLength bytes.
        /// </summary>
        private byte[] deriveBytes(byte[] bytesSalt, int count)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, bytesSalt, Iterations))
            {
                return kdf.GetBytes(count);
            }
        }

        private static byte[] combine(byte[] first, byte[] second, int secondCount)
        {
            byte[] result = new byte[first.Length + secondCount];
            Array.Copy(first, result, first.Length);
            Array.Copy(second, second.Length - secondCount, result, first.Length, secondCount);
            return result;
        }

        #endregion

        #region Zip

        public static byte[] Zip2Bytes(string text)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    zip.Write(bytes, 0, bytes.Length);
                }
                return ms.ToArray();
            }
        }

        public static string UnZip2String(byte[] data)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// Escapes tabs, line breaks and the escape character, so one value fits one cell of a
        /// tab-separated line.
        /// </summary>
        public static string Data2Clipboard(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case EscapeChar: sb.Append(EscapeChar).Append(EscapeChar); break;
                    case '\t': sb.Append(EscapeChar).Append('t'); break;
                    case '\r': sb.Append(EscapeChar).Append('r'); break;
                    case '\n': sb.Append(EscapeChar).Append('n'); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reverses Data2Clipboard.
        /// </summary>
        public static string Clipboard2Data(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == EscapeChar && i + 1 < text.Length)
                {
                    char next = text[++i];
                    switch (next)
                    {
                        case 't': c = '\t'; break;
                        case 'r': c = '\r'; break;
                        case 'n': c = '\n'; break;
                        default: c = next; break;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion
    }
}
