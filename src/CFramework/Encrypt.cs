/*
 * Hashing and encoding helpers that work on a string's UTF-8 bytes.
 */
using System;
using System.Text;

namespace CFramework
{
    public class Encrypt
    {
        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 bytes.
        /// </summary>
        public static string MD5(string str)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // "x2" gives two lower-case hex digits per byte: the 16-byte hash becomes 32
                // characters, and a byte of 10 becomes "0a".
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string Base64Encode(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }
    }
}
