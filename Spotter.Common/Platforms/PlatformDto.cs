/*
 * A platform record holding only an id and a name.
 */
namespace Spotter.Common.Platforms
{
    public class PlatformDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
