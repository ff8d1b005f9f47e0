/*
 * Turns a string into Base64 DES ciphertext and back. The key is the first eight characters of a
 * supplied key, or of the built-in default key when none is given, and the initialization vector
 * comes from a fixed field. Neither method throws: each catches every exception and logs it
 * through Logger. On failure, encryption returns an empty string and decryption returns its input
 * unchanged, so a value that was never encrypted still reads through. IsBase64Formatted decides
 * beforehand whether decryption is attempted at all.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Configuration
{
    /// <summary>
    /// des加密
    /// </summary>
    public class ConfigCrypter
    {
        /// <summary>
        /// Used as the initialization vector in both directions, so it must stay the same for
        /// earlier ciphertext to decrypt.
        /// </summary>
        private byte[] _keys =
        {
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00,
            0x00
        };

        private string _defaultKey = "CHANGEME";

        public string EncryptDES(string encryptString, string encryptKey = "")
        {
            try
            {
                encryptKey = string.IsNullOrEmpty(encryptKey) ? _defaultKey : encryptKey;
                // DES takes a 64-bit key, so only eight characters are used. A key shorter than
                // eight characters makes Substring throw, and the catch then returns an empty
                // string.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = _keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                var des = new DESCryptoServiceProvider();
                var mStream = new MemoryStream();
                var cStream = new CryptoStream(mStream, des.CreateEncryptor(rgbKey, rgbIV),
                    CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block; without it the tail of the
                // ciphertext would be missing from mStream.
                cStream.FlushFinalBlock();
                Convert.ToBase64String(mStream.ToArray());
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Encrypt failed:{0}", ex));
                return string.Empty;
            }
        }

        public string DecryptDES(string decryptString, string decryptKey = "")
        {
            // Null or empty input returns an empty string before any key handling.
            if (string.IsNullOrEmpty(decryptString))
            {
                return string.Empty;
            }
            string value;
            // Text that is not valid Base64 is treated as plain and returned as is. For example, a
            // value containing a character outside the Base64 alphabet never reaches the
            // decryptor.
            if (IsBase64Formatted(decryptString))
            {
                try
                {
                    decryptKey = string.IsNullOrEmpty(decryptKey) ? _defaultKey : decryptKey;
                    byte[] keys = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                    byte[] Iv = _keys;
                    byte[] inputByteArray = Convert.FromBase64String(decryptString);
                    var des = new DESCryptoServiceProvider();
                    var mStream = new MemoryStream();
                    var cStream = new CryptoStream(mStream, des.CreateDecryptor(keys, Iv),
                        CryptoStreamMode.Write);
                    cStream.Write(inputByteArray, 0, inputByteArray.Length);
                    cStream.FlushFinalBlock();
                    Encoding.UTF8.GetString(mStream.ToArray());
                    value = Encoding.UTF8.GetString(mStream.ToArray());
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("decrypt failed:{0}", ex));
                    // With a wrong key, or plain text that happens to look like Base64, the caller
                    // gets the input back instead of an error.
                    value = decryptString;
                }
            }
            else
            {
                return decryptString;
            }
            return value;
        }

        /// <summary>
        /// Attempts a full decode and treats any exception as not Base64. A string such as "abcd"
        /// decodes fine and is therefore tried as ciphertext.
        /// </summary>
        private bool IsBase64Formatted(string input)
        {
            try
            {
                Convert.FromBase64String(input);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
