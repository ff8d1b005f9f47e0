/*
 * Encrypts and decrypts strings with DES, using the first eight characters of the given or default
 * key and the fixed byte field as IV, with Base64 as the text form. Both methods catch and log
 * every failure: encryption then returns an empty string, and decryption returns its input
 * unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Configuration
{
    public class ConfigCrypter
    {
        private byte[] _keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        private string _defaultKey = "CHANGEME";

        public string EncryptDES(string encryptString, string encryptKey = "")
        {
            try
            {
                encryptKey = string.IsNullOrEmpty(encryptKey) ? _defaultKey : encryptKey;
                // A key shorter than eight characters makes Substring throw, and characters that
                // encode to more than one UTF-8 byte give a key DES rejects; both cases end in the
                // catch.
                var rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                var rgbIv = _keys;
                var inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                var dCsp = new DESCryptoServiceProvider();
                var mStream = new MemoryStream();

                var cStream = new CryptoStream(mStream, dCsp.CreateEncryptor(rgbKey, rgbIv), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Encrypt failed:{ex}");
                return string.Empty;
            }

        }

        public string DecryptDES(string decryptString, string decryptKey = "")
        {
            try
            {
                if (string.IsNullOrEmpty(decryptString))
                    return string.Empty;

                // Input that is not valid Base64 is treated as already plain and returned as is.
                // Plain text that happens to be valid Base64, such as "abcd", still goes through
                // decryption and comes back unchanged when that fails.
                if (!IsBase64Formatted(decryptString))
                    return decryptString;

                decryptKey = string.IsNullOrEmpty(decryptKey) ? _defaultKey : decryptKey;
                var rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                var rgbIv = _keys;
                var inputByteArray = Convert.FromBase64String(decryptString);
                var dCsp = new DESCryptoServiceProvider();
                var mStream = new MemoryStream();

                var cStream = new CryptoStream(mStream, dCsp.CreateDecryptor(rgbKey, rgbIv), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"decrypt failed:{ex}");
                return decryptString; //解密出现异常,就返回解密之前的
            }
        }

        /// <summary>
        /// Validity is tested by attempting the conversion and catching any exception.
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
