/*
 * Wraps a single default text value in an object of its own.
 */
namespace Spotter.Contracts
{
    public class TextDefaultValueContract
    {
        public string DefaultValue { get; set; }
    }
}
