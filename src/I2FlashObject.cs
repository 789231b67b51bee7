namespace GlobeSpotterAPI
{
    /// <summary>
    /// An object that is sent to the viewer as XML.
    /// </summary>
    public interface I2FlashObject
    {
        /// <summary> The object's XML, an &lt;object&gt; element. </summary>
        string ToXMLString();
    }
}
