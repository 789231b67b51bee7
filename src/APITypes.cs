/*
 * Enumerations for viewer clicks, viewer status, drawing, service URLs and window layout; a member
 * without its own value is one more than the member before it.
 */
namespace GlobeSpotterAPI
{
    public enum ViewerClickMode
    {
       X_Y = 1, H_V, VECTOR
    }

    public enum ViewerStatusType
    {
        /// <summary>
        /// Since ERROR is -1, LOADING is 0 and READY is 1.
        /// </summary>
        UNAVAILABLE = -2, ERROR = -1, LOADING, READY
    }

    // drawing modes
    public enum DrawingMode
    {
        POINT = 1, URL_IMAGE = 2, CROSS_HAIR = 3
    }
     
    public enum ServiceUrlType
    {
        URL_ADDRESS_SERVICE = 257,
        URL_PANORAMA_SERVICE = 258,
        URL_RECORDING_LOCATION_SERVICE = 259
    }

    public enum MDIWindowingMode
    {
        HORIZONTAL = 1, VERTICAL
    }

}
