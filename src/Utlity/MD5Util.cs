/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lowercase hexadecimal text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Utlity
{
    /// <summary>
    /// MD5 摘要
    /// </summary>
    public static class MD5Util
    {
        /// <summary>
        /// UTF-8 编码后取 MD5，返回 32 位小写十六进制串
        /// </summary>
        public static string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    // x2 writes each of the 16 digest bytes as two zero-padded lowercase digits,
                    // which makes the result exactly 32 characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
