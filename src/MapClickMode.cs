/*
 * Defines two click modes numbered from one; zero matches neither.
 */
namespace GlobeSpotterAPI
{
    public enum MapClickMode
    {
        WORLD_X_Y = 1,
        X_Y = 2
    }
}
