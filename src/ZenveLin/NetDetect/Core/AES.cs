/*
 * Encrypts and decrypts with Rijndael in ECB mode with PKCS7 padding, always using a 32-byte key
 * built from a string or byte-array key. The string overloads turn UTF-8 text into bytes and carry
 * ciphertext as Base64. All paths end in the byte-array Encrypt or Decrypt, which pass the key
 * through keyWord once more.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// AES ECB加密。
    /// </summary>
    public class AES
    {
        /// <summary>
        /// Key size in bytes, which makes the cipher AES-256 given RijndaelManaged's default
        /// 128-bit block.
        /// </summary>
        const byte m_keyMaxLength = 32;
        const byte m_defaultByteValue = 42;
        /// <summary>
        /// For example, "abc" becomes 0x61 0x62 0x63 followed by 29 bytes of 42; keys longer than
        /// 32 UTF-8 bytes are cut, which can split a multibyte character.
        /// </summary>
        private static byte[] keyWord(string key)
        {
            byte[] tempKey = new byte[m_keyMaxLength];
            byte[] inputKey = Encoding.UTF8.GetBytes(key);
            for (byte i = 0; i < m_keyMaxLength; ++i)
            {
                if (i < inputKey.Length)
                {
                    tempKey[i] = inputKey[i];
                }
                else
                {
                    tempKey[i] = m_defaultByteValue;
                }
            }

            return tempKey;
        }
        /// <summary>
        /// A 32-byte key comes back as the same array, so the second keyWord call made by the
        /// string overloads changes nothing; other lengths are padded or truncated as above.
        /// </summary>
        private static byte[] keyWord(byte[] key)
        {
            if (key.Length == m_keyMaxLength)
            {
                return key;
            }

            byte[] tempKey = new byte[m_keyMaxLength];
            for (byte i = 0; i < m_keyMaxLength; ++i)
            {
                if (i < key.Length)
                {
                    tempKey[i] = key[i];
                }
                else
                {
                    tempKey[i] = m_defaultByteValue;
                }
            }

            return tempKey;
        }

        /// <summary>
        /// 加密方法。
        /// </summary>
        /// <param name="toEncrypt">必须加密数据字符串 UTF-8编码</param>
        /// <param name="key">加密的key</param>
        /// <returns>base64字符串</returns>
        public static string Encrypt(string toEncrypt, string key)
        {
            byte[] input = Encoding.UTF8.GetBytes(toEncrypt);

            byte[] results = Encrypt(input, keyWord(key));

            // PKCS7 always adds 1 to 16 bytes, so 5 input bytes give 16 bytes (24 Base64
            // characters) and 16 give 32 bytes (44 characters).
            return Convert.ToBase64String(results, 0, results.Length);
        }
        
        /// <summary>
        /// 加密方法。
        /// </summary>
        /// <param name="toEncrypt">必须加密二进制数据</param>
        /// <param name="key">加密的key</param>
        /// <returns>加密后字节数组</returns>
        public static byte[] Encrypt(byte[] toEncrypt, byte[] key)
        {
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyWord(key);
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // Processes the whole input at once; an empty input still yields one 16-byte padding
            // block.
            return cTransform.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);
        }

        /// <summary>
        /// 加密方法。
        /// </summary>
        /// <param name="toEncrypt">必须加密二进制数据</param>
        /// <param name="key">加密的key</param>
        /// <returns>加密后字节数组</returns>
        public static byte[] Encrypt(byte[] toEncrypt, string key)
        {
            return Encrypt(toEncrypt, keyWord(key));
        }

        /// <summary>
        /// 解密方法。
        /// </summary>
        /// <param name="toDecrypt">必须解密数据 base64字符串</param>
        /// <param name="key">解密的key</param>
        /// <returns>解密后字符串 UTF-8编码</returns>
        public static string Decrypt(string toDecrypt, string key)
        {
            byte[] input = Convert.FromBase64String(toDecrypt);

            byte[] results = Decrypt(input, keyWord(key));

            // Invalid UTF-8 bytes are replaced, not reported.
            return Encoding.UTF8.GetString(results);
        }

        /// <summary>
        /// 解密方法。
        /// </summary>
        /// <param name="toDecrypt">必须解密数据</param>
        /// <param name="key">解密的key</param>
        /// <returns>解密后字节数组</returns>
        public static byte[] Decrypt(byte[] toDecrypt, byte[] key)
        {
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyWord(key);
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            // A wrong key or altered data usually leaves bad padding, and input whose length is
            // not a multiple of 16 fails, so CryptographicException is thrown.
            return cTransform.TransformFinalBlock(toDecrypt, 0, toDecrypt.Length);
        }

        /// <summary>
        /// 解密方法。
        /// </summary>
        /// <param name="toDecrypt">必须解密数据</param>
        /// <param name="key">解密的key</param>
        /// <returns>解密后字节数组</returns>
        public static byte[] Decrypt(byte[] toDecrypt, string key)
        {
            return Decrypt(toDecrypt, keyWord(key));
        }
    }
}
