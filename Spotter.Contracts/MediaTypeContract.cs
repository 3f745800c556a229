/*
 * Names three media kinds; Photo is 0 and therefore the default.
 */
namespace Spotter.Contracts
{
    public enum MediaTypeContract
    {
        Photo,
        Video,
        Audio
    }
}
