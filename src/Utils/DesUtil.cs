/*
 * Turns a base64 DES ciphertext back into UTF-8 text from a key string, in one call with no shared
 * state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace zenmevik.Utils
{
    public static class DesUtil
    {
        // Scheme: DES-CBC, PKCS7; key = first 8 bytes of UTF-8(key) (zero-padded), IV = key; input base64, output UTF-8.
        public static string Decrypt(string cipherText, string key)
        {
            byte[] keyBytes = new byte[8];
            byte[] given = Encoding.UTF8.GetBytes(key);
            // Only the first 8 key bytes count, and a shorter key leaves zero bytes at the end:
            // "abc" gives 61 62 63 followed by five zero bytes.
            Array.Copy(given, keyBytes, Math.Min(8, given.Length));
            using (DES des = DES.Create())
            {
                des.Key = keyBytes;
                des.IV = keyBytes;
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.PKCS7;
                byte[] input = Convert.FromBase64String(cipherText);
                byte[] plain = des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
