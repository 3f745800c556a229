/*
 * Three quality levels; Fast, Good and Best alias Medium, High and Original.
 */
namespace Spotter.Common.QuestionMedia
{
    public enum MediaQuality
    {
        Medium,
        High,
        Original,
        Fast = Medium,
        Good = High,
        Best = Original
    }
}
