#region Using Directives

using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

#endregion

namespace AnarchyEngine.Core.Helpers
{
    /// <summary>
    /// Serialization methods
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Serialize Object 
        /// </summary>
        /// <param name="dataObject">Object to Serialize</param>
        /// <returns>XML of object</returns>
        public static string ObjectToXML(object dataObject)
        {
            // Uses the runtime type, so a derived object keeps its own fields; a null dataObject
            // throws here.
            XmlSerializer xs = new XmlSerializer(dataObject.GetType());
            // Writing to a StringWriter makes the XML header declare UTF-16.
            StringWriter writer = new StringWriter();
            xs.Serialize(writer, dataObject);
            return writer.ToString();
        }

        /// <summary>
        /// De-Serialize XML
        /// </summary>
        /// <param name="xmlString">XML to deserialize</param>
        /// <param name="objectType">Object type to deserialize into</param>
        /// <returns></returns>
        public static object XMLToObject(string xmlString, Type objectType)
        {
            // Any failure, such as malformed XML or a type mismatch, returns null just like a null
            // input, so callers cannot tell these apart.
            try
            {
                if (xmlString == null) return null;
                XmlSerializer serializer = new XmlSerializer(objectType);
                StringReader reader = new StringReader(xmlString);
                XmlReaderSettings settings = new XmlReaderSettings();
                // With no resolver, external resources referenced by the XML are not fetched.
                settings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(reader, settings);
                return serializer.Deserialize(xmlReader);
            }
            catch 
            {
                return null;
            }
        }
    }
}
