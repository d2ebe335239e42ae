/*
 * Turns an exception into SOAP XML text and rebuilds it, using SoapFormatter with a cross-machine
 * streaming context in both directions. Deserialization goes through a SoapTypeFilter that is
 * given the Exception type.
 */
using System;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;



namespace FastReport.Reporting.Base
{
    public static class ExceptionExtension
    {   
        public static string ToXmlString(this Exception This)
        {
            // To Serialize
            SoapFormatter sp = new SoapFormatter(null, new StreamingContext(StreamingContextStates.CrossMachine));

            string res = string.Empty;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                sp.Serialize(ms, This);
                ms.Flush();
                // Rewinds the stream after serializing; without this, ReadToEnd would start at the
                // end and return an empty string.
                ms.Position = 0;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(ms))
                {
                    res = reader.ReadToEnd();
                }
            }

            return res;
        }

        public static Exception FromXmlString(string s)
        {
            // To De-serialize: only exceptions and the values they hold are built

            SoapFormatter sp = new SoapFormatter(new XML.SoapTypeFilter(typeof(Exception)), new StreamingContext(StreamingContextStates.CrossMachine));
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(s)))
            {
                // The cast throws InvalidCastException if the deserialized root object is not an
                // Exception.
                return (Exception)sp.Deserialize(ms);
            }
        }
    }
}
