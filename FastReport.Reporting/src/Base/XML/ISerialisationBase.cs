/*
 * Declares writing an object of type T to a file, optionally compressed or protected with a
 * password, or rendering it as a string.
 */
using System.IO;
using System.Xml.Serialization;
using FastReport.Reporting.Base;

namespace FastReport.Reporting.Base.XML {
    #region interfaces
    public interface ISerialisationBase<T> {
        void ToFile(T obj, FileInfo fileInfo, bool doCompress = false, string encryptionPassword = null);
        void ToFile(T obj, string fileName, bool doCompress = false, string encryptionPassword = null);
        string ToString(T obj);
    }
    #endregion interfaces
}
