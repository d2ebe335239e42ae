/*
 * Serializes T to text through StringSerializer and back, optionally storing it compressed and
 * encrypted. On write, the content is compressed first and then encrypted; on read, it is
 * decrypted first and then decompressed, so the two steps undo each other in reverse order.
 * Encryption uses the string extension, which means Triple DES with an MD5-hashed key and Base64
 * output. The explicit interface members forward to the static methods.
 */
using System.IO;
using System.Text;



namespace FastReport.Reporting.Base.XML
{
    public class SerialisationBase<T> : ISerialisationBase<T>
    {
        static public T FromFile(FileInfo fileInfo, bool doDecompress = false, string decryptPassword = null)
        {
            var filename = fileInfo.FullName;

            return FromFile(filename, doDecompress, decryptPassword);
        }

        /// <summary>
        /// Reads the file in the given encoding; null detects it from the byte order mark (UTF-8 by default).
        /// </summary>
        static public T FromFile(FileInfo fileInfo, Encoding encoding)
        {
            // This overload applies neither decryption nor decompression.
            return FromString(encoding == null ? File.ReadAllText(fileInfo.FullName) : File.ReadAllText(fileInfo.FullName, encoding));
        }

        static public T FromFile(string fileName, bool doDecompress = false, string decryptPassword = null)
        {
            // read file 
            string content = File.ReadAllText(fileName);

            // A null or empty password skips decryption, which matches ToFile skipping encryption
            // in the same case.
            if (!string.IsNullOrEmpty(decryptPassword))
            {
                content = content.Decrypt(decryptPassword);
            }

            if (doDecompress)
            {
                // Text without the compression prefix is returned unchanged, so a doDecompress
                // flag on uncompressed content does no harm.
                content = content.Decompress();
            }

            return FromString(content);
        }

        static public void ToFile(T obj, FileInfo fileInfo, bool doCompress = false, string encryptionPassword = null)
        {
            var filename = fileInfo.FullName;

            ToFile(obj, filename, doCompress, encryptionPassword);
        }
                
        static public void ToFile(T obj, string fileName, bool doCompress = false, string encryptionPassword = null)
        {
            // to Serialize
            var toFile = ToString(obj);

            string writeContent = toFile;

            if (doCompress)
            {   
                writeContent = toFile.Compress();
            }

            if (!string.IsNullOrEmpty(encryptionPassword))
            {
                writeContent = writeContent.Encrypt(encryptionPassword);
            }
            
            // Writes UTF-8 without a byte order mark.
            File.WriteAllText(fileName, writeContent, new UTF8Encoding(false));
        }

        public static T FromString(string content)
        {
            return StringSerializer.Deserialize<T>(content);
        }
        
        public static T FromString(string content, string validatorSchema)
        {
            return StringSerializer.Deserialize<T>(content, validatorSchema);
        }
        
        public static string ToString(T obj)
        {
            return StringSerializer.Serialize<T>(obj);
        }

        /// <summary>
        /// Lets callers holding the interface reach the static ToFile and ToString methods.
        /// </summary>
        void ISerialisationBase<T>.ToFile(T obj, FileInfo fileInfo, bool doCompress, string encryptionPassword)
        {
            ToFile(obj, fileInfo, doCompress, encryptionPassword);
        }

        void ISerialisationBase<T>.ToFile(T obj, string fileName, bool doCompress, string encryptionPassword)
        {
            ToFile(obj, fileName, doCompress, encryptionPassword);
        }

        string ISerialisationBase<T>.ToString(T obj)
        {
            return ToString(obj);
        }
    }
}
