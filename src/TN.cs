namespace GlobeSpotterAPI
{
    /// <summary>
    /// Type names of the values exchanged with the viewer; each is the element name its value is
    /// written in.
    /// </summary>
    internal static class TN
    {
        public const string STR = "string";
        public const string NUM = "number";
        /// <summary> Written as &lt;true/&gt; or &lt;false/&gt;. </summary>
        public const string BOOL = "boolean";
        /// <summary> The value is already an object's XML, e.g. from ToXMLString. </summary>
        public const string OBJ = "object";
        /// <summary> The value is a run of property elements. </summary>
        public const string LST = "array";
    }
}
