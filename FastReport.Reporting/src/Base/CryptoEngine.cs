/*
 * Encrypts and decrypts byte arrays, files and Base64 text with Triple DES in ECB mode and PKCS7
 * padding. The key comes from a string that is cut or space-padded to 16 characters and then
 * either hashed with MD5 or used as its UTF-8 bytes. Overloads without a key read the static Key
 * property, which is backed by the shared field myKey, so that field must be set before they are
 * called. ReencryptFile and CheckFile load a whole file through ReadFully before decrypting it.
 * EncryptInteger and DecryptInteger add a two-character checksum, taken from MD5Helper, in front
 * of hex text.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Globalization;
using System.Linq;

namespace FastReport.Reporting.Base
{
    public class CryptoEngine
    {
        static public string myKey= string.Empty;

        public static byte[] Encrypt(byte[] arrayToEncrypt, string aKey, bool useHashing)
        {
            

            // Normalizes the key to exactly 16 characters: "abc" gains 13 trailing spaces, and a
            // 20-character key keeps only its first 16.
            if (aKey.Length < 16)
                aKey = aKey.PadRight(16, ' ');
            if (aKey.Length > 16)
                aKey = aKey.Substring(0, 16);

            byte[] keyArray;

            // Without hashing, the key bytes are the UTF-8 bytes of the 16 characters, which is 16
            // bytes only for ASCII text; Triple DES rejects any key length other than 16 or 24
            // bytes when tdes.Key is set.
            if (useHashing)
            {
                // MD5 yields 16 bytes for any input, so the hashed key always has a length Triple
                // DES accepts.
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(aKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(aKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // With PKCS7 the ciphertext is the input rounded up to the next multiple of 8 bytes: 5
            // bytes become 8, and 8 bytes become 16.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(arrayToEncrypt, 0, arrayToEncrypt.Length);
            tdes.Clear();

            return resultArray;

        }

        public static byte[] Encrypt(byte[] arrayToEncrypt, bool useHashing)
        {
            // Uses the shared myKey; while it is still empty, the key becomes 16 spaces.
            return Encrypt(arrayToEncrypt, Key, useHashing);
        }

        public static string Encrypt(string valueString, string key, bool useHashing)
        {
            // UTF-8 bytes are encrypted and the ciphertext is returned as Base64, which is the
            // format the string Decrypt overload expects.
            byte[] arrayToEncrypt = UTF8Encoding.UTF8.GetBytes(valueString);
            arrayToEncrypt = Encrypt(arrayToEncrypt, key, useHashing);

            return Convert.ToBase64String(arrayToEncrypt);
        }

        static public string Key
        {
            get { return myKey; }
            set { myKey = value; }
        }

        public static string EncryptInteger(int v)
        {
            // Only negative values are rejected; zero passes and encodes as the checksum followed
            // by "0".
            if (v < 0)
            {
                throw new Exception("Value must be > 0");
            }

            // Formats the value as uppercase hex without padding, so 255 gives "FF" and the result
            // is checksum("FF") + "FF", four characters in total.
            var result = string.Format("{0:X}", v);
            result = checksum(result) + result;

            return result;
        }

        public static int DecryptInteger(string s)
        {
            // Text of two characters or fewer returns 0, while a checksum mismatch or a parse
            // failure returns -1.
            if (s.Length <= 2)
                return 0;

            string checkSum = s.Substring(0, 2);
            string value = s.Substring(2);

            string c = checksum(value);

            if (!c.Equals(checkSum))
                return -1;

            int result;
            // Hex text longer than eight digits fails to parse and returns -1.
            if (!Int32.TryParse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result))
                return -1;

            return result;
        }

        public static string checksum(string s)
        {
            string m = MD5Helper.CreateMD5Hash(s);
            // Takes the last character and then the second-to-last character of the 32-character
            // uppercase MD5 hex, in that order.
            return string.Format("{0}{1}", m[m.Length - 1], m[m.Length - 2]);
        }

        /// <summary>
        /// Needs the same key and the same useHashing value that Encrypt used; a wrong key usually
        /// fails the PKCS7 padding check and throws a CryptographicException.
        /// </summary>
        public static byte[] Decrypt(byte[] encryptedArray, string aKey, bool useHashing)
        {
            

            if (aKey.Length < 16)
                aKey = aKey.PadRight(16, ' ');
            if (aKey.Length > 16)
                aKey = aKey.Substring(0, 16);

            byte[] keyArray;

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(aKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(aKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(encryptedArray, 0, encryptedArray.Length);
            tdes.Clear();

            return resultArray;
        }

        public static string Decrypt(string valueString, string key, bool useHashing)
        {
            // Reverses the string Encrypt: it decodes the Base64, decrypts the bytes and reads
            // them back as UTF-8.
            byte[] arrayToDecrypt = Convert.FromBase64String(valueString);
            arrayToDecrypt = Decrypt(arrayToDecrypt, key, useHashing);

            return UTF8Encoding.UTF8.GetString(arrayToDecrypt);
        }

        public static byte[] Decrypt(byte[] encryptedArray, bool useHashing)
        {
            return Decrypt(encryptedArray, Key, useHashing);
        }

        /// <summary>
        /// Runs a full decryption and discards the output, so it either returns without a result or
        /// throws.
        /// </summary>
        public static void Check(byte[] EncryptedArray, string aKey, bool useHashing)
        {
            byte[] keyArray;
            var k = aKey;

            if (k.Length < 16)
                k = k.PadRight(16, ' ');
            if (k.Length > 16)
                k = k.Substring(0, 16);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(k));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(k);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // throws a CryptographicException if the key is not correct
            cTransform.TransformFinalBlock(EncryptedArray, 0, EncryptedArray.Length);
            tdes.Clear();
        }

        /// <summary>
        /// The whole file is held in memory. The file is written only after both decryption and
        /// encryption succeed, so a wrong OldKey throws and leaves the file as it was.
        /// </summary>
        public static void ReencryptFile(string Filename, string OldKey, string NewKey, bool useHashing)
        {
            byte[] fileData;
            // read file and decrypt using old key
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
            {
                fileData = ReadFully(fs);
                fs.Close();
            }
            fileData = Decrypt(fileData, OldKey, useHashing);
            fileData = Encrypt(fileData, NewKey, useHashing);

            // FileMode.Create truncates the existing file before the new ciphertext is written.
            using (FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write))
            {
                fs.Write(fileData, 0, fileData.Length);
                fs.Flush();
                fs.Close();
            }
        }

        public static void CheckFile(string Filename, string aKey, bool useHashing)
        {
            byte[] fileData;
            // read file
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
            {
                fileData = ReadFully(fs);
                fs.Close();
            }
            Check(fileData, aKey, useHashing);
        }

        private static byte[] ReadFully(Stream stream)
        {
            // Reads in 32 KB chunks until Read returns 0 at the end of the stream, then returns
            // every byte that was collected.
            byte[] buffer = new byte[0x8000];
            int bytesRead;
            using (MemoryStream ms = new MemoryStream())
            {
                for (;;)
                {
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                    if (bytesRead <= 0)
                        return ms.ToArray();
                    ms.Write(buffer, 0, bytesRead);
                }
            }
        }
    }
}
