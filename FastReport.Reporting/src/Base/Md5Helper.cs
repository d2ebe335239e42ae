/*
 * Produces hash strings and numbers: MD5 hex of text or of file contents, a user hash from a name
 * and a PIN, and a 64-bit value folded from SHA-256. The text MD5 is uppercase hex, while the file
 * MD5 and the user hash are lowercase.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FastReport.Reporting.Base
{
    public class MD5Helper
    {
        #region Public Methods

        public static string CreateUserHash(string userName, string pin)
        {
            // Both parts are trimmed and joined without a separator, so ("ab","c") and ("a","bc")
            // produce the same hash.
            string token = string.Format("{0}{1}", userName.Trim(), pin.Trim());
            return CreateMD5Hash(token).ToLower();
        }

        public static string CreateMD5Hash(string input)
        {
            // Use input string to calculate MD5 hash
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // ASCII encoding replaces non-ASCII characters with '?', so "ü" and "?" hash the same.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two uppercase hex digits, which gives 32 characters for the
                // 16-byte hash.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static string CreateMD5Hash(FileInfo file)
        {
            // Use file content to calculate MD5 hash
            byte[] fileArray;
            using (var stream = File.OpenRead(file.FullName))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                fileArray = md5.ComputeHash(stream);
                stream.Close();
            }

            // Removes the dashes that BitConverter inserts and lowercases the hex.
            return BitConverter.ToString(fileArray).Replace("-", "").ToLower();
        }

        public static ulong GetHashCode(string input)
        {
            ulong result = 0;

            // Null or empty input returns 0.
            if (!string.IsNullOrEmpty(input))
            {
                // compute the 32 byte SHA256 hash of the UTF-16 bytes
                var by = Encoding.Unicode.GetBytes(input);
                SHA256 sha256 = new SHA256CryptoServiceProvider();
                var hash = sha256.ComputeHash(by);
                // split those 32byte input to 3 ulong then xor the value return.
                ulong part1 = BitConverter.ToUInt64(hash, 0);
                ulong part2 = BitConverter.ToUInt64(hash, 8);
                // Folds the 8-byte blocks at offsets 0, 8 and 24 with XOR; bytes 16 to 23 of the
                // hash do not enter the result.
                ulong part3 = BitConverter.ToUInt64(hash, 24);
                result = part1 ^ part2 ^ part3;
            }

            return result;
        }

        #endregion
    }
}
