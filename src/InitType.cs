namespace GlobeSpotterAPI
{
    /// <summary>
    /// Where the viewer movie is loaded from.
    /// </summary>
    public enum InitType
    {
        /// <summary> A movie file in the program's folder. </summary>
        TYPE_OCX,
        /// <summary> A movie loaded from a URL. </summary>
        TYPE_URL
    }
}
