/*
 * Media kinds Photo, Video and Audio, numbered 0 to 2; Image aliases Photo.
 */
namespace Spotter.Common.Questions
{
    public enum MediaType
    {
        Photo,
        Video,
        Audio,
        Image = Photo
    }
}
