/*
 * Encrypts and decrypts text with Triple DES. Encrypt turns UTF-8 text into base64 ciphertext, and
 * Decrypt reverses it. Both go through one Transform, which builds the cipher key by hashing the
 * key string with MD5.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace brideVo.Common
{
    /// <summary>
    /// Triple DES over base64 text: the key is the MD5 hash of the key string, ECB, PKCS7
    /// </summary>
    public class TDESCrypto : Crypto
    {
        public override string Encrypt(string text, string key)
        {
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), key, true));
        }
        public override string Decrypt(string text, string key)
        {
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), key, false));
        }
        private static byte[] Transform(byte[] data, string key, bool encrypt)
        {
            using (MD5 md5 = MD5.Create())
            using (TripleDES tdes = TripleDES.Create())
            {
                // MD5 gives 16 bytes, which Triple DES takes as a two-key key, so the same key
                // string always yields the same key.
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                // ECB uses no IV, so equal text under an equal key always gives equal ciphertext.
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform transform = encrypt ? tdes.CreateEncryptor() : tdes.CreateDecryptor())
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
