using System.Collections.Generic;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Represents a recording location.
    /// </summary>
    public class RecordingLocation
    {
        /// <summary>
        /// All fields are assigned only in the constructor, making each instance a read-only copy
        /// of one parsed table.
        /// </summary>
        private string _id;
        private string _recordedAt;
        private double _x;
        private double _y;
        private double _z;
        private double _sx;
        private double _sy;
        private double _sz;
        private double _height;
        private double _sHeight;
        private bool _usedInMeasurements;

        /// <summary> Read only property representing database specific key for every image/location. </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary> Read only property representing time of recording. e.g. "RecordedAt="2008-07-17T05:09:00-07:00".</summary>
        public string RecordedAt
        {
            get { return _recordedAt; }
        }

        /// <summary> Read only property representing X - North - in the set coordinate system given in RHR coodinates. </summary>
        public double X
        {
            get { return _x; }
        }

        /// <summary> Read only property representing Y - East - in the set coordinate system given in RHR coodinates. </summary>
        public double Y
        {
            get { return _y; }
        }

        /// <summary> Read only property representing Z - Height - in the set coordinate system given in RHR coodinates. </summary>
        public double Z
        {
            get { return _z; }
        }

        /// <summary> Read only property representing SX - standard dev of x-axis. To be precise of north-axis (X-axis) in RHR coordinates relativ the set coordinate system. </summary>
        public double SX
        {
            get { return _sx; }
        }

        /// <summary> Read only property representing SY - standard dev of y-axis. To be precise of east-axis (Y-axis) in RHR coordinates relativ the set coordinate system. </summary>
        public double SY
        {
            get { return _sy; }
        }

        /// <summary> Read only property representing SZ - standard dev of Z-axis.  To be precise of height-axis (Z-axis) in RHR coordinates relativ the set coordinate system. </summary>
        public double SZ
        {
            get { return _sz; }
        }

        /// <summary> Read only property representing height of the location above general earth surface. The height is calculated with respect to the Dmax theorem. </summary>
        public double Height
        {
            get { return _height; }
        }

        /// <summary> Read only property representing standard dev of height of the location above general earth surface. To be precise of height-axis (Z-axis) in RHR coordinates relativ the set coordinate system. </summary>
        public double SHeight
        {
            get { return _sHeight; }
        }

        /// <summary> Read only property representing if this location has been used in a measurement involving the investigated entity. </summary>
        public bool UsedInMeasurements
        {
            get { return _usedInMeasurements; }
        }

        /// <summary>
        /// Missing keys fall back to "[unknown]" for the text fields, NaN for every numeric field
        /// and false for the flag, so callers must test with double.IsNaN rather than comparing to
        /// zero.
        /// </summary>
        internal RecordingLocation(Dictionary<string, string> table)
        {
            // The id and time are kept as strings exactly as received; no parsing of the recording
            // time happens here.
            _id = TableUtils.GetString(table, "id", "[unknown]");
            _recordedAt = TableUtils.GetString(table, "recordedAt", "[unknown]");   
            // NaN is used instead of 0 because 0 can be a real coordinate or deviation, and any
            // arithmetic on a missing value then stays NaN instead of producing a plausible wrong
            // number.
            _x = TableUtils.GetDouble(table, "x", double.NaN);
            _y = TableUtils.GetDouble(table, "y", double.NaN);
            _z = TableUtils.GetDouble(table, "z", double.NaN);
            _sx = TableUtils.GetDouble(table, "sx", double.NaN);
            _sy = TableUtils.GetDouble(table, "sy", double.NaN);
            _sz = TableUtils.GetDouble(table, "sz", double.NaN);
            _height = TableUtils.GetDouble(table, "height", double.NaN);
            _sHeight = TableUtils.GetDouble(table, "sHeight", double.NaN);
            // Defaults to false, so a location is treated as not used in measurements unless the
            // table says otherwise.
            _usedInMeasurements = TableUtils.GetBool(table, "usedInMeasurements", false);
        }
    }
}
