using System.Security.Cryptography;
using System.Text;

namespace OBRANOR.Util
{
    /// <summary>
    /// Hashing for login signatures.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes of text, as 32 lowercase hex digits.
        /// </summary>
        public static string StrToMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
