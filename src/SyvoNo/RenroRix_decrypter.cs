/*
 * Encrypts a UTF-8 string with DES and returns Base64, and Decrypt reverses it. Both methods
 * derive the key from the first 8 characters of a static string, use a fixed static IV, and return
 * an empty string on any exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyvoNo
{
    public class RenroRix_decrypter
    {
        public string Encrypt(string Input)
        {
            try
            {
                // Substring throws if the string has fewer than 8 characters, and multi-byte
                // characters give a key length DES rejects. In both cases the catch returns empty.
                key = Encoding.UTF8.GetBytes(EncryptionKey.Substring(0, 8));
                DESCryptoServiceProvider THIS = new DESCryptoServiceProvider();
                Byte[] inputByteArray = Encoding.UTF8.GetBytes(Input);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms
                    , THIS.CreateEncryptor(key, IV)
                    , CryptoStreamMode.Write);
                cs.Write(inputByteArray
                    , 0
                    , inputByteArray.Length);
                // Writes the final padded block; without it, the last partial block would be
                // missing from ms.
                cs.FlushFinalBlock();
                return System.Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception)
            {
                // Empty output cannot be told apart from a failed call.
                return "";
            }
        }

        public string Decrypt(string Input)
        {
            Byte[] inputByteArray = new Byte[Input.Length];
            try
            {
                key = Encoding.UTF8.GetBytes(EncryptionKey.Substring(0, 8));
                DESCryptoServiceProvider THIS = new DESCryptoServiceProvider();
                // The input must be valid Base64; otherwise FromBase64String throws and the method
                // returns empty. The array allocated above is replaced here.
                inputByteArray = System.Convert.FromBase64String(Input);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms
                    , THIS.CreateDecryptor(key, IV)
                    , CryptoStreamMode.Write);
                cs.Write(inputByteArray
                    , 0
                    , inputByteArray.Length);
                cs.FlushFinalBlock();
                Encoding encoding = Encoding.UTF8;
                return encoding.GetString(ms.ToArray());
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Static and overwritten by every call, so all instances share it.
        /// </summary>
        private static byte[] key = new byte[0];
        private static byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
        static string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
    }
}
