/*
 * Converts objects to and from strings in two formats: XML through XmlSerializer and SOAP through
 * SoapFormatter. XML output goes through a StringWriter that reports UTF-8. XML input goes through
 * readers that prohibit DTDs, with optional schema validation whose errors a shared handler
 * throws. SOAP text becomes UTF-8 bytes in a MemoryStream for the formatter, and the SOAP readers
 * pass a SoapTypeFilter for the expected type. Empty input gives null or default for the XML
 * reads, but an ArgumentException for SOAPToObject.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization;

namespace FastReport.Reporting.Base.XML
{
	/// <summary>
  /// Static helpers for serializing objects to and from XML and SOAP strings.
  /// </summary>
	public class StringSerializer
	{
    /// <summary>
    /// XmlSerializer writes the writer's Encoding into the XML declaration, so this override makes
    /// the string declare utf-8 instead of the utf-16 that a plain StringWriter reports.
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return new UTF8Encoding(false); }
        }
    }

    /// <summary>
    /// Casting to object lets the runtime type, not T, choose the serializer, so a derived instance
    /// is written as its own type.
    /// </summary>
    public static string Serialize<T>(T value)
    {
      return Serialize((object)value);
    }

    /// <summary>
    /// Serializes an object in to an xml string
    /// </summary>
    /// <param name="value">Object to serialize. Must be xml serializable.</param>
    /// <returns>An xml string, or an empty string when value is null</returns>
    public static string  Serialize (object value)
    {
      if (value == null) return string.Empty;

      // The serializer is built from value.GetType() for the same reason, and a type that
      // XmlSerializer cannot handle throws here.
      XmlSerializer serializer = new XmlSerializer(value.GetType());
      using (StringWriter textWriter = new Utf8StringWriter())
      {
          serializer.Serialize(textWriter, value);
          return textWriter.ToString();
      }
    }

    public static T Deserialize<T>(string xml)
    {
      return (T)Deserialize(xml, typeof(T));
    }

    /// <summary>
    /// Deserializes an XML string representation of an object
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="type"></param>
    public static object Deserialize(string xml, Type type)
    {
        if (string.IsNullOrEmpty(xml)) 
      {
        return null;
      }
      XmlSerializer serializer = new XmlSerializer(type);
      
      using(StringReader textReader = new StringReader(xml))
      {
          using(XmlTextReader xmlReader = new XmlTextReader(textReader))
          {
              // A DOCTYPE makes reading throw, and with no resolver no external entity or schema
              // is fetched.
              xmlReader.DtdProcessing = DtdProcessing.Prohibit;
              xmlReader.XmlResolver = null;
              return serializer.Deserialize(xmlReader);
          }
      }
    }

    public static T SOAPToObject<T>(string SOAP)
		{
			// Unlike the XML readers, empty input here is an error rather than a null result.
			if(string.IsNullOrEmpty(SOAP))
			{
				throw new ArgumentException("SOAP can not be null/empty");
			}

			using(MemoryStream SOAPStream = new MemoryStream(UTF8Encoding.UTF8.GetBytes(SOAP)))
			{
				// SoapTypeFilter fills the surrogate-selector argument of the SoapFormatter
				// constructor.
				SoapFormatter soapFormatter = new SoapFormatter(new SoapTypeFilter(typeof(T)), new StreamingContext(StreamingContextStates.All));
				return (T)soapFormatter.Deserialize(SOAPStream);
			}
		}


    /// <summary>
    /// Deserializes an XML string representation of an object
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="xml"></param>
    /// <param name="validatorSchema"></param>
    public static T Deserialize<T>(string xml, string validatorSchema)
    {
      if (string.IsNullOrEmpty(xml))
      {
        // For a value type this is its zero value, for example 0 for int.
        return default(T);
      }
      XmlSerializer serializer = new XmlSerializer(typeof(T));
      XmlReaderSettings settings = new XmlReaderSettings();
      if (!string.IsNullOrEmpty(validatorSchema))
      {
        // This argument is a schema location, not schema text, and a null namespace takes the
        // schema's own targetNamespace.
        settings.Schemas.Add(null, validatorSchema);
        settings.ValidationType = ValidationType.Schema;
        // The handler throws, so the first validation error stops deserialization.
        settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(settings_ValidationEventHandler);
      }


      using (StringReader textReader = new StringReader(xml))
      {
        using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
        {
          // Without a schema the reader uses default settings, which also prohibit DTDs.
          return (T)serializer.Deserialize(xmlReader);
        }
      }
    }

    public static string SerializeToSoap(object obj)
		{
      SoapFormatter soapFormatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.CrossMachine));
      string XML = string.Empty;
			using (MemoryStream soapStream = new MemoryStream())
			{
        soapFormatter.Serialize(soapStream, obj);
        soapStream.Flush();
        // Rewinding is required because Serialize leaves the position at the end, where ReadToEnd
        // would return an empty string.
        soapStream.Position = 0;
        using (StreamReader reader = new StreamReader(soapStream))
				{
          XML = reader.ReadToEnd();
				}
			}
      return XML;
		}



    /// <summary>
    /// Reads what SerializeToSoap wrote for an exception; other types are refused.
    /// </summary>
    public static object DeserializeFromSoap(string soapXml)
		{
      SoapFormatter soapFormatter = new SoapFormatter(new SoapTypeFilter(typeof(Exception)), new StreamingContext(StreamingContextStates.CrossMachine));
      using (MemoryStream soapStream = new MemoryStream(Encoding.UTF8.GetBytes(soapXml)))
			{
				return soapFormatter.Deserialize(soapStream);
			}
		}


    private static void settings_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
    {
      // Rethrows with the line number and position of the original error so the caller can find
      // the offending node.
      throw new XmlSchemaValidationException(e.Message, e.Exception, ((XmlSchemaValidationException)e.Exception).LineNumber, ((XmlSchemaValidationException)e.Exception).LinePosition);
    }
	}
}
