/*
 * Encrypts and decrypts strings with DES and writes the result as {base64}. Encrypt takes the
 * UTF-8 bytes of the value and passes them through a DES encryptor built from the UTF-8 bytes of
 * EncryptKey, with Keys as the IV. It then wraps the Base64 result in braces, and Decrypt removes
 * the first and last characters and reverses the steps. Both return an empty string for null or
 * empty input and return the input unchanged when any step throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alsaren.IUS.Common.Utilities
{
    public class DesBuilder
    {
        //密钥   
        private const string EncryptKey = @"YOUR_KEY";

        private static readonly byte[] Keys = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        public static string Encrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            try
            {
                var encryptedKey = Encoding.UTF8.GetBytes(EncryptKey);
                var keys = Keys;
                var bytes = Encoding.UTF8.GetBytes(value);
                var dcsp = new DESCryptoServiceProvider();
                using (var mStream = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(mStream,
                        dcsp.CreateEncryptor(encryptedKey, keys), CryptoStreamMode.Write))
                    {
                        cStream.Write(bytes, 0, bytes.Length);
                        // FlushFinalBlock writes the padded last block before the memory stream is
                        // read; without it the output would lack its final block.
                        cStream.FlushFinalBlock();
                        var str = Convert.ToBase64String(mStream.ToArray());
                        return @"{" + str + "}";
                    }
                }
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        ///     解密"value"   
        /// </summary>
        public static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            try
            {
                // The first and last characters are removed without checking that they are braces;
                // a value shorter than two characters throws here and is returned as is.
                var inner = value.Substring(1, value.Length - 2);
                var encryptedKey = Encoding.UTF8.GetBytes(EncryptKey);
                var keys = Keys;
                var bytes = Convert.FromBase64String(inner);
                var dcsp = new DESCryptoServiceProvider();
                using (var mStream = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(mStream,
                        dcsp.CreateDecryptor(encryptedKey, keys), CryptoStreamMode.Write))
                    {
                        cStream.Write(bytes, 0, bytes.Length);
                        cStream.FlushFinalBlock();
                        return Encoding.UTF8.GetString(mStream.ToArray());
                    }
                }
            }
            catch
            {
                // Text that was never encrypted, for example text that is not valid Base64, passes
                // through unchanged.
                return value;
            }
        }
    }
}
