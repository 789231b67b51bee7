/*
 * Stores a rectangle as four bounds fixed at construction, taken either as arguments or from a
 * string dictionary under the keys xmin, ymin, xmax and ymax, and writes them back under the same
 * keys inside an XML object element. Bounds are kept as given, with no check that left is below
 * right or bottom below top.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Rectangular map extent.
    /// </summary>
    public class MapExtent
    {
        /// <summary>
        /// Written only by the constructors, so an extent cannot change once built.
        /// </summary>
        private double _left;
        private double _bottom;
        private double _right;
        private double _top;

        public double left
        {
            get { return _left; }
        }

        public double bottom
        {
            get { return _bottom; }
        }

        public double right
        {
            get { return _right; }
        }

        public double top
        {
            get { return _top; }
        }

        /// <summary>
        /// Map extent constructor
        /// </summary>
        /// <param name="left">Left offset of extent</param>
        /// <param name="bottom">Bottom offset of extent</param>
        /// <param name="right">Right offset of extent</param>
        /// <param name="top">Top offset of extent</param>
        public MapExtent(double left, double bottom, double right, double top)
        {
            _left = left;
            _bottom = bottom;
            _right = right;
            _top = top;
        }

        /// <summary>
        /// Reads the minimum keys into left and bottom and the maximum keys into right and top.
        /// </summary>
        internal MapExtent(Dictionary<string, string> data)
        {
            _left = TableUtils.GetDouble(data, "xmin", 0);
            _bottom = TableUtils.GetDouble(data, "ymin", 0);
            _right = TableUtils.GetDouble(data, "xmax", 0);
            _top = TableUtils.GetDouble(data, "ymax", 0);
        }

        /// <summary>
        /// Returns XML format of the object
        /// </summary>
        public string ToXMLString()
        {
            StringBuilder xml = new StringBuilder();

            xml = xml.Append("<object id=\"Extent\">");
            // Invariant culture keeps a period as decimal separator, so 2.5 is written as 2.5, not
            // 2,5, under a comma-decimal culture.
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "xmin", _left.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "ymin", _bottom.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "xmax", _right.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "ymax", _top.ToString(CultureInfo.InvariantCulture));
            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }
}
