using System.Xml;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Takes calls from the viewer movie.
    /// </summary>
    internal interface IFlashCallHandler
    {
        /// <summary>
        /// Handles one call; argList holds the element children of its arguments. Returns false
        /// when the call was not handled.
        /// </summary>
        bool HandleFlashCall(string command, XmlNodeList argList);
    }
}
