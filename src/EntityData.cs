using System;
using System.Collections.Generic;
using System.Xml;

namespace GlobeSpotterAPI
{
    internal static class EntityDataFactory
    {
        /// <summary>
        /// Dispatches on the text of the first descendant property whose id is "type"; any
        /// unrecognized type yields UnknownEntityData holding the raw node. If no such property
        /// exists, n is null and reading InnerText throws.
        /// </summary>
        public static EntityData CreateEntityData(XmlNode data)
        {
            XmlNode n = data.SelectSingleNode("descendant::property[@id=\"type\"]");
            // The string cases must match the type names sent in the event data exactly, including
            // case.
            switch (n.InnerText)
            {
                case "heightEntityType":    return new HeightEntityData(data);
                case "areaEntityType":      return new AreaEntityData(data);
                case "volumeEntityType":    return new VolumeEntityData(data);
                case "pointEntityType":     return new PointEntityData(data);
                case "lineEntityType":      return new LineEntityData(data);
                default:                    return new UnknownEntityData(data);
            }
        }
    }

    /// <summary>
    /// Abstract object given in every call-back from the API representing the entity that was called and any available data.
    /// </summary>
    public abstract class EntityData
    {
        /// <summary>
        /// This constructor is internal to hide it from the API client.
        /// </summary>
        internal EntityData() { }
    }

    internal class UnknownEntityData : EntityData
    {
        /// <summary>
        /// The raw XML node is kept unparsed so data of an unlisted entity type is still available
        /// to internal code.
        /// </summary>
        public XmlNode _xml;
        public UnknownEntityData(XmlNode node)
        {
            _xml = node;
        }
    }

    /// <summary>
    /// Representing an entity entry in the 3DEntityData table.
    /// </summary>
    public class PointEntityData : EntityData
    {
        private double _tf;
        private Point3D _position;
        private Point3DStd _std;
        private Boolean _validEstimate;

        /// <summary> Read only property representing the Mean image Tf value in degree. Note typo tF. </summary>
        public double Tf { get { return _tf; } }
        /// <summary> Read only property representing the point in the measured set coordinate system. </summary>
        public Point3D Position { get { return _position; } }
        /// <summary> Read only property representing the standard deviation of the point in the measured set coordinate system. </summary>
        public Point3DStd Stdv { get { return _std; } }
        /// <summary> Read only property showing if we this is a valid estimation. </summary>
        public bool ValidEstimate { get { return _validEstimate; } }

        /// <summary>
        /// An empty std or Tf property maps to NaN values instead of being parsed; the std and Tf
        /// nodes must exist, since InnerText is read before any null check.
        /// </summary>
        internal PointEntityData(XmlNode data)
        {
            XmlNode xml_std = data.SelectSingleNode("descendant::property[@id=\"std\"]");
            // When std is empty its coordinates are NaN; when present the table supplies only the
            // deviations and the base coordinates start as NaN until overwritten below.
            _std = xml_std.InnerText.Equals("") ? new Point3DStd(double.NaN, double.NaN, double.NaN) : new Point3DStd(Parser.xml2Table(xml_std));

            XmlNode xml_Tf = data.SelectSingleNode("descendant::property[@id=\"Tf\"]");
            _tf = xml_Tf.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_Tf);
            
            XmlNode xml_vEst = data.SelectSingleNode("descendant::property[@id=\"validEstimate\"]");
            _validEstimate = Parser.xml2Bool(xml_vEst);

            XmlNode xml_pos = data.SelectSingleNode("descendant::property[@id=\"pos\"]");
            // The position is created with "new", so it is never null here and the following check
            // always passes.
            _position = new Point3D(Parser.xml2Table(xml_pos));
            if (_position != null)
            {
                // Copies the position into the std point, so Stdv carries both the measured
                // coordinates and their deviations.
                _std.updatePoint3D(_position);
            }
        }

    }

    /// <summary>
    /// Representing an entity entry in the 3DEntityData table.
    /// </summary>
    public class LineEntityData : EntityData
    {
        private double _tf;
        private Point3D[] _positions;
        private Boolean _validEstimate;
        private double _stdLength;
        private double _lineLength;

        /// <summary> Read only property representing the line length in the measured set coordinate system. </summary>
        public double LineLength { get { return _lineLength; } }
        /// <summary> Read only property representing the standard deviation of the line length in the measured set coordinate system. </summary>
        public double StdLength { get { return _stdLength; } }
        /// <summary> Read only property representing the Mean image Tf value in degree. Note typo tF. </summary>
        public double Tf { get { return _tf; } }
        /// <summary> Read only property representing the positions that defines the line in the measured set coordinate system. </summary>
        public Point3D[] Positions { get { return _positions; } }
        /// <summary> Read only property showing if this is a valid estimation. </summary>
        public Boolean ValidEstimate { get { return _validEstimate; } }

        internal LineEntityData(XmlNode data)
        {
            // The standard deviation of the length is read from the "std" property, as the
            // height entity reads its deviation.
            XmlNode xml_std = data.SelectSingleNode("descendant::property[@id=\"std\"]");
            _stdLength = xml_std.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_std);
            
            XmlNode xml_length = data.SelectSingleNode("descendant::property[@id=\"lineLength\"]");
            _lineLength = xml_length.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_length);
            
            XmlNode xml_Tf = data.SelectSingleNode("descendant::property[@id=\"Tf\"]");
            _tf = xml_Tf.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_Tf);
            
            XmlNode xml_vEst = data.SelectSingleNode("descendant::property[@id=\"validEstimate\"]");
            _validEstimate = Parser.xml2Bool(xml_vEst);

            XmlNode xml_posArray = data.SelectSingleNode("descendant::property[@id=\"posArray\"]");
            // When posArray is absent, Positions stays null rather than becoming an empty array;
            // callers must check for null.
            if (xml_posArray != null)
            {
                Dictionary<string, string>[] posArray = Parser.xml2TableArray(xml_posArray);
                _positions = new Point3D[posArray.Length];
                for (int i = 0; i < posArray.Length; ++i)
                {
                    // Each position coordinate missing from its table becomes NaN individually, so
                    // a point can be partly defined.
                    _positions[i] = new Point3D(
                        TableUtils.GetDouble(posArray[i], Point3D.X_NAME, double.NaN),
                        TableUtils.GetDouble(posArray[i], Point3D.Y_NAME, double.NaN),
                        TableUtils.GetDouble(posArray[i], Point3D.Z_NAME, double.NaN));
                }
            }
        }

    }

    /// <summary>
    /// Representing an entity entry in the 3DEntityData table.
    /// </summary>
    public class HeightEntityData : EntityData
    {
        private double _height;
        private Point3D _position;
        private double _std;

        /// <summary> Read only property representing the height from the entity to the surface in the measured set coordinate system. </summary>
        public double Height { get { return _height; } }
        /// <summary> Read only property representing the point in the measured set coordinate system. </summary>
        public Point3D Position { get { return _position; } }
        /// <summary> Read only property representing the standard deviation in the measured set coordinate system. </summary>
        public double Stdv { get { return _std; } }

        internal HeightEntityData(XmlNode data)
        {
            // Only std is tolerated empty; height and pos are parsed without an empty check, so
            // their format is whatever Parser accepts.
            XmlNode xml_std = data.SelectSingleNode("descendant::property[@id=\"std\"]");
            _std = xml_std.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_std);

            XmlNode xml_height = data.SelectSingleNode("descendant::property[@id=\"height\"]");
            _height = Parser.xml2Double(xml_height);

            XmlNode xml_pos = data.SelectSingleNode("descendant::property[@id=\"pos\"]");
            _position = new Point3D(Parser.xml2Table(xml_pos));
        }

    }

    /// <summary>
    /// Representing an entity entry in the 3DEntityData table.
    /// </summary>
    public class AreaEntityData : EntityData
    {
        private double _area;
        private List<Point2D> _posList;
        private double _width;
        private double _height;
        private double _std0;
        private double _std1;
        private double _z;

        /// <summary> Read only property representing the area in the measured set coordinate system. </summary>
        public double Area { get { return _area; } }
        /// <summary> Read only property representing the positions that define the area in the measured set coordinate system. </summary>
        public List<Point2D> PosList { get { return _posList; } }
        /// <summary> Read only property representing the width(x-dim) of the box containing the area in the measured set coordinate system. </summary>
        public double Width { get { return _width; } }
        /// <summary> Read only property representing the height(y-dim) of the box containing the area in the measured set coordinate system. </summary>
        public double Height { get { return _height; } }
        /// <summary> Read only property representing the standard deviation of the x-dim of the box containing the area in the measured set coordinate system. </summary>
        public double Stdv0 { get { return _std0; } }
        /// <summary> Read only property representing the standard deviation of the y-dim of the box containing the area in the measured set coordinate system. </summary>
        public double Stdv1 { get { return _std1; } }
        /// <summary> Read only property representing the z-value of every position defining the area in the measured set coordinate system. </summary>
        public double Z { get { return _z; } }

        internal AreaEntityData(XmlNode data)
        {
            XmlNode xml_width = data.SelectSingleNode("descendant::property[@id=\"width\"]");
            _width = Parser.xml2Double(xml_width);

            XmlNode xml_area = data.SelectSingleNode("descendant::property[@id=\"area\"]");
            _area = Parser.xml2Double(xml_area);

            XmlNode xml_std0 = data.SelectSingleNode("descendant::property[@id=\"std0\"]");
            // std0 must be present (InnerText is read unguarded) but std1 may be missing entirely;
            // both map an empty value to NaN.
            _std0 = xml_std0.InnerText.Equals("") ? double.NaN : Parser.xml2Double(xml_std0);

            XmlNode xml_std1 = data.SelectSingleNode("descendant::property[@id=\"std1\"]");
            _std1 = (xml_std1 == null || xml_std1.InnerText.Equals("")) ? double.NaN : Parser.xml2Double(xml_std1);

            XmlNode xml_height = data.SelectSingleNode("descendant::property[@id=\"height\"]");
            _height = Parser.xml2Double(xml_height);

            XmlNode xml_z = data.SelectSingleNode("descendant::property[@id=\"z\"]");
            _z = Parser.xml2Double(xml_z);

            XmlNode xml_pos = data.SelectSingleNode("descendant::property[@id=\"posArray\"]");
            // Positions are taken from the child nodes of the list element inside posArray; if
            // either node is missing, the indexer returns null and reading ChildNodes throws.
            XmlNodeList list = xml_pos[TN.LST].ChildNodes;
            _posList = new List<Point2D>();
            // An empty list gives an empty PosList, never null.
            for (int i = 0; i < list.Count; i++)
            {
                // Each point coordinate missing from its table becomes NaN.
                _posList.Add(new Point2D(Parser.xml2Table(list[i])));
            }
        }

    }

    /// <summary>
    /// Representing an entity entry in the 3DEntityData table.
    /// </summary>
    public class VolumeEntityData : EntityData
    {
        private List<Point2D> _posList;
        private double _perimeter;
        private double _area;
        private double _volume;
        private double _z;
        private double _height;

        /// <summary> Read only property representing the positions that define the volume in the measured set coordinate system. </summary>
        public List<Point2D> PosList { get { return _posList; } }
        /// <summary> Read only property representing the perimeter in the measured set coordinate systeme. </summary>
        public double Perimeter { get { return _perimeter; } }
        /// <summary> Read only property representing the area from the measured surface in the measured set coordinate system. </summary>
        public double Area { get { return _area; } }
        /// <summary> Read only property representing the volume from the measured surface to the zero level in the measured set coordinate system. </summary>
        public double Volume { get { return _volume; } }
        /// <summary> Read only property representing the z value of every position defining the volume in the measured set coordinate system. </summary>
        public double Z { get { return _z; } }
        /// <summary> Read only property representing the height from the measured surface to the zero level in the measured set coordinate system. </summary>
        public double Height { get { return _height; } }

        internal VolumeEntityData(XmlNode data)
        {
            // Unlike the other entity types, no field here has an empty-value fallback; each
            // property must be parseable by Parser.
            XmlNode xml_perimeter = data.SelectSingleNode("descendant::property[@id=\"perimeter\"]");
            _perimeter = Parser.xml2Double(xml_perimeter);

            XmlNode xml_area = data.SelectSingleNode("descendant::property[@id=\"area\"]");
            _area = Parser.xml2Double(xml_area);

            XmlNode xml_volume = data.SelectSingleNode("descendant::property[@id=\"volume\"]");
            _volume = Parser.xml2Double(xml_volume);

            XmlNode xml_height = data.SelectSingleNode("descendant::property[@id=\"height\"]");
            _height = Parser.xml2Double(xml_height);

            XmlNode xml_z = data.SelectSingleNode("descendant::property[@id=\"z\"]");
            _z = Parser.xml2Double(xml_z);

            XmlNode xml_pos = data.SelectSingleNode("descendant::property[@id=\"posArray\"]");
            // Same layout as the area entity: posArray must contain the list element or
            // construction fails.
            XmlNodeList list = xml_pos[TN.LST].ChildNodes;
            _posList = new List<Point2D>();
            for (int i = 0; i < list.Count; i++)
            {
                _posList.Add(new Point2D(Parser.xml2Table(list[i])));
            }

        }


    }
}
