using System;
using System.Security;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Writes values in the XML the viewer exchanges with its host.
    /// </summary>
    internal static class XMLUtil
    {
        public static string bool2STR(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// Appends <c>&lt;property id="id"&gt;</c>, the value written as <paramref name="type"/>
        /// and <c>&lt;/property&gt;</c>.
        /// </summary>
        public static StringBuilder AppendXMLProperty(StringBuilder xml, string type, string id, string value)
        {
            xml.Append("<property id=\"").Append(SecurityElement.Escape(id)).Append("\">");
            return AppendXMLValue(xml, type, value).Append("</property>");
        }

        /// <summary>
        /// Appends a value written as one of the TN types; a null value is written as &lt;null/&gt;.
        /// A boolean reads "true" in any case as true.
        /// </summary>
        internal static StringBuilder AppendXMLValue(StringBuilder xml, string type, string value)
        {
            if (value == null)
            {
                return xml.Append("<null/>");
            }
            switch (type)
            {
                case TN.BOOL:   return xml.Append(value.Equals("true", StringComparison.OrdinalIgnoreCase) ? "<true/>" : "<false/>");
                case TN.OBJ:    return xml.Append(value);
                case TN.STR:    value = SecurityElement.Escape(value); break;
            }
            return xml.Append('<').Append(type).Append('>').Append(value).Append("</").Append(type).Append('>');
        }
    }
}
