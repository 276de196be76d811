// Stand-in for the NETCore.Encrypt package (not served here): only the member that src/ calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace NETCore.Encrypt.Extensions
{
    public static class EncryptExtensions
    {
        /// <summary>
        /// Hex SHA-256 of the UTF-8 bytes of the text.
        /// </summary>
        public static string SHA256(this string srcString)
        {
            return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(srcString)));
        }
    }
}
