/*
 * Encrypts strings to a braced Base64 form and back with DES through DESCryptoServiceProvider,
 * which uses CBC mode and PKCS7 padding by default. Both directions use the same key and
 * initialisation vector taken from this class's constants. Both swallow every exception and return
 * their input unchanged, so a failure looks like a pass-through rather than an error. Null or
 * empty input always yields an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// DES加密解密
    /// </summary>
    public class DesBuilder
    {
        private const string EncryptKey = "KEY_HERE";
        private static readonly Byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Encrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            try
            {
                // The UTF-8 bytes of EncryptKey are the DES key, so they must be exactly 8 bytes
                // long, or key creation throws and the catch returns the plain text.
                Byte[] keyArray = Encoding.UTF8.GetBytes(EncryptKey);
                Byte[] iv = Keys;//向量

                Byte[] buffer = Encoding.UTF8.GetBytes(value);

                var provider = new DESCryptoServiceProvider();
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream stream = new CryptoStream(ms, provider.CreateEncryptor(keyArray, iv), CryptoStreamMode.Write))
                    {
                        stream.Write(buffer, 0, buffer.Length);
                        stream.FlushFinalBlock();//批量处理数据
                        string result = Convert.ToBase64String(ms.ToArray());//Base64编码
                        // Decrypt expects these braces and strips them before Base64 decoding.
                        return "{" + result + "}";
                    }
                }
            }
            catch
            {
                return value; //加密过程中出错时直接返回明文
            }
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            try
            {
                // The first and last characters are dropped without checking that they are braces;
                // a plain value such as "abc" leaves "b", which is not valid Base64, so the catch
                // returns "abc" unchanged.
                string cipherText = value.Substring(1, value.Length - 2);//去掉{}
                Byte[] keyArray = Encoding.UTF8.GetBytes(EncryptKey);
                Byte[] iv = Keys;//加密向量

                Byte[] buffer = Convert.FromBase64String(cipherText);

                var provider = new DESCryptoServiceProvider();

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream stream = new CryptoStream(ms, provider.CreateDecryptor(keyArray, iv), CryptoStreamMode.Write))
                    {
                        stream.Write(buffer, 0, buffer.Length);
                        stream.FlushFinalBlock();//批量处理数据
                        return Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
            catch
            {
                return value;
            }
        }
    }
}
