using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// WMS layer
    /// </summary>
    public class WMSLayer
    {
        /// <summary>
        /// Base service URL
        /// </summary>
        public string url;

        /// <summary>
        /// List of layers, separated by commas
        /// </summary>
        public string layers;

        /// <summary>
        /// WMS protocol version, 1.0 … 1.3.0
        /// </summary>
        public string version;

        /// <summary>
        /// Is background of images transparent?
        /// </summary>
        public bool transparent;

        /// <summary>
        /// Is layer tiled?
        /// </summary>
        public bool tiled;

        /// <summary>
        /// Background color
        /// </summary>
        public Color bgcolor;

        /// <summary>
        /// Max extent
        /// </summary>
        public MapExtent maxExtent;

        /// <summary>
        /// Max resolution
        /// </summary>
        public double maxResolution;

        /// <summary>
        /// Max zoom level
        /// </summary>
        public int maxZoomLevel;

        /// <summary>
        /// Feature zoom level
        /// </summary>
        public int featureZoomLevel;

        /// <summary>
        /// WMS layer constructor
        /// </summary>
        public WMSLayer()
        {
        }

        /// <summary>
        /// Packs the colour as ARGB, alpha in the top byte. For example, Color.Red (A=255, R=255,
        /// G=0, B=0) becomes 0xFFFF0000 = 4294901760. Being unsigned, an opaque colour never comes
        /// out negative.
        /// </summary>
        internal static UInt32 Color2Uint(Color c)
        {
            return (uint)c.A << 24 | (uint)c.R << 16 | (uint)c.G << 8 | (uint)c.B;
        }

        /// <summary>
        /// Returns XML format of the object
        /// </summary>
        public string ToXMLString()
        {
            StringBuilder xml = new StringBuilder();

            xml = xml.Append("<object id=\"WMSLayer\">");
            // url, layers and version also start as null and are passed on unchanged.
            xml = XMLUtil.AppendXMLProperty(xml, TN.STR, "url", url);
            xml = XMLUtil.AppendXMLProperty(xml, TN.STR, "layers", layers);
            xml = XMLUtil.AppendXMLProperty(xml, TN.STR, "version", version);
            // bool.ToString writes "True" or "False" with a capital first letter.
            xml = XMLUtil.AppendXMLProperty(xml, TN.BOOL, "transparent", transparent.ToString());
            xml = XMLUtil.AppendXMLProperty(xml, TN.BOOL, "tiled", tiled.ToString());
            // The packed ARGB value is written as a decimal string. An unset bgcolor (Color.Empty)
            // packs to 0.
            xml = XMLUtil.AppendXMLProperty(xml, TN.STR, "bgcolor", Color2Uint(bgcolor).ToString(CultureInfo.InvariantCulture));
            // The parameterless constructor leaves maxExtent null, so it must be assigned before
            // this call or a NullReferenceException is thrown.
            xml = XMLUtil.AppendXMLProperty(xml, TN.OBJ, "maxExtent", maxExtent.ToXMLString());
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "maxResolution", maxResolution.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "maxZoomLevel", maxZoomLevel.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "featureZoomLevel", featureZoomLevel.ToString(CultureInfo.InvariantCulture));
            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }
}
