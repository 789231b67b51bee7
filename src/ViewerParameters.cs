using System.Collections.Generic;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Represents the view parameters of a viewer.
    /// If <c>DateFrom</c> and <c>DateTo</c> are empty all the <c>RecordingLocation</c> on the same position will be presented.
    /// </summary>
    public class ViewerParameters : I2FlashObject
    {
        /// <summary>
        /// These key names are shared by the parsing constructor and ToXMLString, so renaming one
        /// changes both the field read from the table and the property id written back.
        /// </summary>
        private static readonly string YAW = "yaw";
        private static readonly string PITCH = "pitch";
        private static readonly string HFOV = "hFov";
        private static readonly string DATE_FROM = "dateFrom";
        private static readonly string DATE_TO = "dateTo";

        private double _yaw;
        private double _pitch;
        private double _hFov;
        private string _dateFrom;
        private string _dateTo;

        /// <summary> Read only property representing yaw of the viewer. </summary>
        public double Yaw
        {
            get {return _yaw;}
        }

        /// <summary> Read only property representing pitch of the viewer. </summary>
        public double Pitch
        {
            get { return _pitch; }
        }

        /// <summary> Read only property representing horizontal field of view of the viewer. </summary>
        public double HFov
        {
            get { return _hFov; }
        }

        /// <summary> Read only property representing the date from which to start looking (the default date value is today)</summary>
        public string DateFrom
        {
            get { return _dateFrom; }
        }

        /// <summary> Read only property representing date to end at (the default date value is today)</summary>
        public string DateTo
        {
            get { return _dateTo; }
        }

        /// <summary>
        /// Angles default to NaN and dates to null when absent; null dates are what ToXMLString
        /// uses to leave the date properties out.
        /// </summary>
        internal ViewerParameters(Dictionary<string, string> table)
        {
            _yaw = TableUtils.GetDouble(table, YAW, double.NaN);
            _pitch = TableUtils.GetDouble(table, PITCH, double.NaN);
            _hFov = TableUtils.GetDouble(table, HFOV, double.NaN);
            // Null rather than an empty string is the "not set" marker; an empty string would
            // still be written as a dateTo or dateFrom property.
            _dateFrom = TableUtils.GetString(table, DATE_FROM, null);
            _dateTo = TableUtils.GetString(table, DATE_TO, null);
        }

        /// <summary>
        /// Create a new ViewerParameters structure.
        /// </summary>
        /// <param name="yaw_">Restricts the <c>yaw</c>-angle</param>
        /// <param name="pitch_">Restricts the <c>pitch</c>-angle</param>
        /// <param name="hFov_">Restricts the <c>hFov</c></param>
        public ViewerParameters(double yaw_, double pitch_, double hFov_)
        {
            // Dates stay null in this overload, so the serialized object carries no date
            // restriction at all.
            _yaw = yaw_;
            _pitch = pitch_;
            _hFov = hFov_;
        }

        /// <summary>
        /// Create a new ViewerParameters structure.
        /// </summary>
        /// <param name="yaw_">Restricts the <c>yaw</c>-angle</param>
        /// <param name="pitch_">Restricts the <c>pitch</c>-angle</param>
        /// <param name="hFov_">Restricts the <c>hFov</c></param>
        /// <param name="dateFrom_">Restricts the <c>DateFrom</c></param>
        public ViewerParameters(double yaw_, double pitch_, double hFov_,string dateFrom_)
        {
            _yaw = yaw_;
            _pitch = pitch_;
            _hFov = hFov_;
            // DateTo stays null here, so only the lower date bound is sent.
            _dateFrom = dateFrom_;
        }
  
        /// <summary>
        /// Create a new ViewerParameters structure.
        /// </summary>
        /// <param name="yaw_">Restricts the <c>yaw</c>-angle</param>
        /// <param name="pitch_">Restricts the <c>pitch</c>-angle</param>
        /// <param name="hFov_">Restricts the <c>hFov</c></param>
        /// <param name="dateFrom_">Restricts the <c>DateFrom</c></param>
        /// <param name="dateTo_">Restricts the <c>DateTo</c></param>
        public ViewerParameters(double yaw_, double pitch_, double hFov_, string dateFrom_, string dateTo_)
        {
            _yaw = yaw_;
            _pitch = pitch_;
            _hFov = hFov_;
            _dateFrom = dateFrom_;
            _dateTo = dateTo_;
        }

        /// <summary>
        /// Parse this object as an XML string.
        /// </summary>
        /// <returns>The XML string.</returns>
        public string ToXMLString()
        {
            // Numbers are formatted with the invariant culture so a decimal point is always
            // written; under a culture such as one using a comma, 12.5 would otherwise become
            // "12,5".
            StringBuilder xml = new StringBuilder();
            xml = xml.Append("<object id=\"ViewerParameters\">");
            // NaN angles from a missing table entry are written as the invariant text "NaN", not
            // skipped.
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, YAW,    _yaw.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, PITCH,  _pitch.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, HFOV,   _hFov.ToString(System.Globalization.CultureInfo.InvariantCulture));
  
            // Date properties are emitted only when set, so an instance built without dates
            // serializes with just yaw, pitch and hFov.
            if (_dateFrom != null)
            {
                xml = XMLUtil.AppendXMLProperty(xml, TN.STR, DATE_FROM, _dateFrom);
            }
            if (_dateTo != null)
            {
                xml = XMLUtil.AppendXMLProperty(xml, TN.STR, DATE_TO, _dateTo);
            }

            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }
}
