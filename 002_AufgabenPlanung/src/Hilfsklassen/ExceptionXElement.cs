/*
 * Turns an exception and its chain of inner exceptions into nested XML. The element is built in a
 * lambda that is invoked at once and handed to the XElement copy constructor, because a base call
 * cannot hold statements.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
namespace AufgabenPlanung.Hilfsklassen
{
    /// <summary>
    /// Allows an instance of the System.Exception class to be stored in an XML document. This is particularly
    /// useful for error reporting.
    /// </summary>
    public class ExceptionXElement : XElement
    {
        /// <summary>
        /// Initializes a new instance of the ExceptionXElement class.
        /// </summary>
        /// <param name="exception">
        /// The exception to store in the XML document.
        /// </param>
        public ExceptionXElement(Exception exception)
            : this(exception, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExceptionXElement class.
        /// </summary>
        /// <param name="exception">
        /// The exception to store in the XML document.
        /// </param>
        /// <param name="omitStackTrace">
        /// True to exclude stack trace information from the XML document; otherwise, false.
        /// </param>
        public ExceptionXElement(Exception exception, bool omitStackTrace)
            : base(new Func<XElement>(() =>
            {
                // The check runs inside the lambda, so a null argument throws before the base
                // constructor receives anything.
                if (exception == null)
                    throw new ArgumentNullException("exception");

                // The element is named after the full type name, for example
                // System.InvalidOperationException.
                var xml = new XElement(exception.GetType().ToString());
                if (exception.Message != null)
                    xml.Add(new XElement("Message", exception.Message));

                if (!omitStackTrace && exception.StackTrace != null)
                {
                    // Each trace line becomes one Frame; Substring(6) drops the first six
                    // characters, so '   at Foo.Bar()' becomes 'Foo.Bar()'.
                    xml.Add(new XElement("StackTrace",
                        from frame in exception.StackTrace.Split('\n')
                        let prettierFrame = frame.Substring(6).Trim()
                        select new XElement("Frame", prettierFrame)));
                }

                if (exception.Data.Count > 0)
                {
                    // Keys are encoded into valid XML names, so a key 'my key' becomes element
                    // my_x0020_key; a null value is written as the text null.
                    xml.Add(new XElement("Data",
                        from entry in exception.Data.Cast<System.Collections.DictionaryEntry>()
                        let key = XmlConvert.EncodeName(entry.Key.ToString())
                        let value = entry.Value == null ? "null" : entry.Value.ToString()
                        select new XElement(key, value)));
                }

                // Recursion nests the inner exception as a child and passes omitStackTrace on to
                // every level.
                if (exception.InnerException != null)
                    xml.Add(new ExceptionXElement(exception.InnerException, omitStackTrace));

                return xml;
            })())
        {
        }
    }
}
