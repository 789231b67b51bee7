namespace GlobeSpotterAPI
{
    /// <summary>
    /// Receives the warnings of the API, such as a call from the viewer that nothing handled.
    /// </summary>
    public interface IWarningHandler
    {
        void HandleWarning(string warning);
    }
}
