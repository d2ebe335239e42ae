using System;
using System.Runtime.Serialization;

namespace FastReport.Reporting.Base.XML
{
    /// <summary>
    /// Lets a SoapFormatter build only the expected type and its subtypes, plain values and the
    /// Data list of an exception; any other type that a payload names stops the deserialisation
    /// before an object of it is set up. The formatter asks for a surrogate for the type of every
    /// object it reads (Mono's SoapFormatter ignores a Binder, but asks this too).
    /// </summary>
    internal class SoapTypeFilter : ISurrogateSelector
    {
        private static readonly Type exceptionData = new Exception().Data.GetType();
        private readonly Type expected;

        public SoapTypeFilter(Type expected)
        {
            this.expected = expected;
        }

        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            selector = null;
            Type t = type.IsArray ? type.GetElementType() : type;
            if (expected.IsAssignableFrom(t) || t.IsPrimitive || t == typeof(string) || (t.DeclaringType ?? t) == exceptionData)
                return null;
            throw new SerializationException("Type not allowed here: " + type.FullName);
        }

        public void ChainSelector(ISurrogateSelector selector)
        {
            throw new NotSupportedException();
        }

        public ISurrogateSelector GetNextSelector()
        {
            return null;
        }
    }
}
