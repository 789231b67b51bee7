using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Reads the viewer's XML values. A node may be the value element itself or a property that
    /// holds it; &lt;null/&gt; and &lt;undefined/&gt; read as false, NaN, 0, null or an empty
    /// table or array.
    /// </summary>
    internal static class Parser
    {
        /// <summary> Ignores the reply. </summary>
        public static readonly Func<XmlNode, object> VOID = x => null;

        public static string xml2String(XmlNode node)
        {
            XmlNode value = Value(node);
            if (value == null || value.Name == "null" || value.Name == "undefined")
            {
                return null;
            }
            return (value.Name == "true" || value.Name == "false") ? value.Name : value.InnerText;
        }

        public static bool xml2Bool(XmlNode node)
        {
            XmlNode value = Value(node);
            return value != null && value.Name == "true";
        }

        public static double xml2Double(XmlNode node)
        {
            string text = xml2String(node);
            return text == null ? double.NaN : double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static int xml2Int(XmlNode node)
        {
            double value = xml2Double(node);
            return double.IsNaN(value) ? 0 : (int)value;
        }

        public static uint xml2Uint(XmlNode node)
        {
            double value = xml2Double(node);
            return double.IsNaN(value) ? 0 : (uint)value;
        }

        public static string[] xml2Array(XmlNode node)
        {
            return Properties(node).Select(xml2String).ToArray();
        }

        /// <summary>
        /// The properties of an object; throws when the node holds no object.
        /// </summary>
        public static Dictionary<string, string> xml2Table(XmlNode node)
        {
            return xml2Table(node, true);
        }

        /// <summary>
        /// The properties of an object; a node that holds no object gives an empty table, or
        /// throws when <paramref name="required"/>.
        /// </summary>
        public static Dictionary<string, string> xml2Table(XmlNode node, bool required)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            XmlNode value = Value(node);
            if (value == null || value.Name != TN.OBJ)
            {
                if (required)
                {
                    throw new FormatException("Expected an object, got " + (value == null ? "nothing" : value.OuterXml));
                }
                return table;
            }
            foreach (XmlElement property in Properties(value))
            {
                table[property.GetAttribute("id")] = xml2String(property);
            }
            return table;
        }

        /// <summary>
        /// One table per element of an array; an element that is no object gives an empty table.
        /// </summary>
        public static Dictionary<string, string>[] xml2TableArray(XmlNode node)
        {
            return Properties(node).Select(x => xml2Table(x, false)).ToArray();
        }

        /// <summary> The value element: the node itself, or the element a property holds. </summary>
        private static XmlNode Value(XmlNode node)
        {
            if (node == null || node.Name != "property")
            {
                return node;
            }
            return node.ChildNodes.OfType<XmlElement>().FirstOrDefault();
        }

        private static IEnumerable<XmlElement> Properties(XmlNode node)
        {
            XmlNode value = Value(node);
            return value == null ? Enumerable.Empty<XmlElement>() : value.ChildNodes.OfType<XmlElement>().Where(x => x.Name == "property");
        }
    }
}
