/*
 * Point types with public mutable coordinate fields, built either from numbers or from a
 * string-keyed table, and written as XML objects by ToXMLString. Point3DStd adds per-axis standard
 * deviations to Point3D. Its table constructor fills only the deviations, leaving the coordinates
 * NaN until updatePoint3D copies them from another point.
 */
using System.Collections.Generic;
using System.Text;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Represents a point.
    /// </summary>
    public class Point2D : I2FlashObject
    {
        /// <summary>
        /// Key names shared by the table constructor and ToXMLString, so output uses the same keys
        /// the input is read from.
        /// </summary>
        private static readonly string X_NAME = "x";
        private static readonly string Y_NAME = "y";

        public double x;
        public double y;

        /// <summary> Constructor. </summary>
        public Point2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        /// <summary> Internal constructor. </summary>
        internal Point2D(Dictionary<string, string> data)
        {
            // NaN is passed as the fallback value, so a coordinate missing from the table stays
            // distinguishable from a real 0.
            this.x = TableUtils.GetDouble(data, X_NAME, double.NaN);
            this.y = TableUtils.GetDouble(data, Y_NAME, double.NaN);
        }

        /// <summary> Internal function for communication with flash. </summary>
        public string ToXMLString()
        {
            // Wraps one numeric property per coordinate in an object element with id Point2D.
            // Invariant culture keeps the decimal separator a period on every locale, so 1.5 is
            // never written as 1,5.
            StringBuilder xml = new StringBuilder();
            xml = xml.Append("<object id=\"Point2D\">");
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, X_NAME, x.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, Y_NAME, y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }

    /// <summary>
    /// Represents a point.
    /// </summary>
    public class Point3D : I2FlashObject
    {
        /// <summary>
        /// Internal rather than private, so other classes in the assembly can read table keys with
        /// the same names.
        /// </summary>
        internal static readonly string X_NAME = "x";
        internal static readonly string Y_NAME = "y";
        internal static readonly string Z_NAME = "z";
        
        public double x;
        public double y;
        public double z;

        /// <summary> Constructor. </summary>
        public Point3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        
        /// <summary> Internal constructor. </summary>
        internal Point3D(Dictionary<string, string> data)
        {
            this.x = TableUtils.GetDouble(data, X_NAME, double.NaN);
            this.y = TableUtils.GetDouble(data, Y_NAME, double.NaN);
            this.z = TableUtils.GetDouble(data, Z_NAME, double.NaN);
        }
        
        /// <summary> Internal function for communication with flash. </summary>
        public string ToXMLString()
        {
            // Same layout as Point2D plus a z property; Point3DStd inherits this unchanged, so its
            // deviations are not written out.
            StringBuilder xml = new StringBuilder();
            xml = xml.Append("<object id=\"Point3D\">");
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, X_NAME, x.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, Y_NAME, y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = XMLUtil.AppendXMLProperty(xml, TN.NUM, Z_NAME, z.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xml = xml.Append("</object>");
            return xml.ToString();
        }
    }

    /// <summary>
    /// Represents a 3D-point with standard deviation information.
    /// </summary>
    public class Point3DStd : Point3D
    {
        /// <summary>
        /// Deviations per axis, kept apart from the inherited coordinates, which updatePoint3D
        /// replaces without touching these.
        /// </summary>
        public double Std_x;
        public double Std_y;
        public double Std_z;

        /// <summary> Constructor. </summary>
        public Point3DStd(double x, double y, double z, double x_std, double y_std, double z_std)
            : base(x, y, z)
        {
            Std_x = x_std;
            Std_y = y_std;
            Std_z = z_std;
        }
        /// <summary> Constructor. </summary>
        public Point3DStd(Point3D p, double x_std, double y_std, double z_std)
            : base(p.x, p.y, p.z)
        {
            Std_x = x_std;
            Std_y = y_std;
            Std_z = z_std;
        }
        /// <summary> Constructor. </summary>
        public Point3DStd(double x_std, double y_std, double z_std)
            : base(double.NaN, double.NaN, double.NaN)
        {
            Std_x = x_std;
            Std_y = y_std;
            Std_z = z_std;
        }
        /// <summary> Constructor. </summary>
        public Point3DStd(Dictionary<string, string> argStd)
            : base(double.NaN, double.NaN, double.NaN)
        {
            // The deviations come from the same x, y and z keys Point3D uses for coordinates, so
            // the table given here holds deviations, not a position.
            Std_x = TableUtils.GetDouble(argStd, X_NAME, double.NaN);
            Std_y = TableUtils.GetDouble(argStd, Y_NAME, double.NaN);
            Std_z = TableUtils.GetDouble(argStd, Z_NAME, double.NaN);
        }

        /// <summary> Updates the coordinates. </summary>
        /// <param name="p">The new coordinates.</param>
        public void updatePoint3D(Point3D p)
        {
            // Copies the three values, so later changes to p do not reach this point; the Std
            // fields stay as they were.
            this.x = p.x;
            this.y = p.y;
            this.z = p.z;
        }

    }
}
