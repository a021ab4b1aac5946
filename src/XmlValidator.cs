/*
 * Reads an XML file or reader through a validating reader, which checks it against the DTD or
 * schema it references, and returns false once an error-level validation event clears the
 * per-thread flag or reading throws.
 */
using System;
using System.Xml;
using System.Xml.Schema;
namespace ValDoc_VB
{
    public class XmlValidator
    {
        /// <summary>
        /// One per thread, as the handler runs on the reading thread, so concurrent validations
        /// each keep their own result.
        /// </summary>
        [ThreadStatic]
        private static bool m_isValid = false;
        public XmlValidator()
        {
        }
        private static void ErrorHandler(object sender,
        ValidationEventArgs e)
        {
            // Warnings leave the flag set, so only error-severity events make the document
            // invalid.
            if (e.Severity == XmlSeverityType.Error)
                m_isValid = false;
            }
            public static bool ValidateXmlDocument(string fileName)
            {
            XmlTextReader r = new XmlTextReader (fileName);
            // A null resolver keeps external entities and DTDs from being fetched.
            r.XmlResolver = null;
            return ValidateXmlDocument(r);
            }
            public static bool ValidateXmlDocument(XmlReader coreReader)
            {
                XmlValidatingReader r = new XmlValidatingReader(coreReader);
                r.XmlResolver = null;
                r.ValidationType = ValidationType.Auto;
                r.ValidationEventHandler += new ValidationEventHandler(ErrorHandler);
                try
                {
                    // Reset first, since the flag keeps this thread's previous result.
                    m_isValid = true;
                // Reading stops at the first error, so later errors are never raised.
                while (r.Read() && m_isValid)
                //body of while loop
                ;            }
            catch(System.Exception)
            {
                r.Close();
                // Malformed XML or any other exception counts as invalid instead of propagating.
                return false;
            }
                    r.Close();
                return m_isValid;
                        }
    }
}
