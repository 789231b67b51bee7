using System.Globalization;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// OSM layer
    /// </summary>
    public class OSMLayer
    {
        /// <summary>
        /// Base service URL
        /// </summary>
        public string url;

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
        /// OSM layer constructor
        /// </summary>
        /// <param name="url_">Base service URL</param>
        /// <param name="maxExtent_">Max map extent</param>
        /// <param name="maxResolution_">Max map resolution</param>
        /// <param name="maxZoomLevel_">Max zoom level</param>
        /// <param name="featureZoomLevel_">Feature zoom level</param>
        public OSMLayer(string url_, MapExtent maxExtent_, double maxResolution_, int maxZoomLevel_, int featureZoomLevel_)
        {
            // Values are stored as given with no validation, and all fields stay public and
            // writable afterwards.
            url = url_;
            maxExtent = maxExtent_;
            maxResolution = maxResolution_;
            maxZoomLevel = maxZoomLevel_;
            featureZoomLevel = featureZoomLevel_;
        }

        /// <summary>
        /// Returns XML format of the object
        /// </summary>
        public string ToXMLString()
        {
            StringBuilder xml = new StringBuilder();

            xml = xml.Append("<object id=\"OSMLayer\">");
            // The URL is written as a string property exactly as stored.
            xml = XMLUtil.AppendXMLProperty(xml, TN.STR, "url", url);
            // maxExtent must be set before serialising, because a null extent throws
            // NullReferenceException here.
            xml = XMLUtil.AppendXMLProperty(xml, TN.OBJ, "maxExtent", maxExtent.ToXMLString());
            // Invariant culture keeps '.' as the decimal mark whatever the machine's regional
            // settings.
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "maxResolution", maxResolution.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "maxZoomLevel", maxZoomLevel.ToString(CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, "featureZoomLevel", featureZoomLevel.ToString(CultureInfo.InvariantCulture));
            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }
}
